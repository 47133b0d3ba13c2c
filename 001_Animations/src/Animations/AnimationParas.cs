/*
 * Keeps animation parameters as one string of name-value pairs, with pairs split by ";;" and each
 * name split from its value by "::", and reads or rewrites single values by splitting and
 * replacing text. The static GetValues lists the values of such a string without needing an
 * instance. An instance holds its string in one field that GetValue reads, SetValue rewrites in
 * place and ToString returns.
 */
namespace BelraRio.Animations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 动画参数帮助类
    /// </summary>
    /// <remarks>
    /// Name::Property1;;Name::Property2
    /// </remarks>
    sealed class AnimationParas
    {
        private const string ValueSeparator = "::";
        private const string AttributeSeparator = ";;";

        private string paras;

        /// <summary>
        /// 在自动动画列表中显示的属性
        /// </summary>
        public static IEnumerable<string> GetValues(string paras)
        {
            // A null string yields null rather than an empty sequence. Empty entries from doubled
            // or trailing separators are dropped, so "a::1;;b::2;;" yields "1" and "2". A piece
            // without "::", or with an empty name or value, splits into one part and is skipped.
            if (paras != null)
            {
                string[] values = paras.Split(new string[] { AttributeSeparator }, StringSplitOptions.RemoveEmptyEntries);
                List<string> result = new List<string>();
                foreach (string value in values)
                {
                    string[] s = value.Split(new string[] {ValueSeparator}, StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length > 1)
                    {
                        result.Add(s[1]);
                    }
                }

                return result.ToArray();
            }
            return null;
        }

        public AnimationParas(string paras)
        {
            this.paras = paras;
        }

        public string GetValue(string name)
        {
            // Putting the separator in front lets the first pair match the same ";;name::" pattern
            // as the others, and keeps a name from matching the end of a longer one. For
            // "a::1;;ba::2" and name "a", the split gives "" and "1;;ba::2", and the text before
            // the next ";;" is "1".
            string[] values = (AttributeSeparator + paras).Split(new string[] { AttributeSeparator + name + ValueSeparator }, StringSplitOptions.None);
            if (values.Length > 1)
            {
                string[] rightValues = values[1].Split(new string[] {AttributeSeparator},
                                                       StringSplitOptions.RemoveEmptyEntries);
                return rightValues[0];
            }
            // An absent name gives an empty string, which SetValue takes to mean that the name is
            // not stored yet.
            return string.Empty;
        }

        public void SetValue(string name, string value)
        {
            // A null or empty name or value leaves the string unchanged.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
            {
                paras = string.IsNullOrEmpty(paras) ? string.Empty : paras;
                string v = GetValue(name);
                // Any "name::" text is removed from the value, so a value already written as a
                // pair is not prefixed twice: for name "orientation" and value
                // "orientation::Horz", the pair stays "orientation::Horz".
                string newPair = string.Format("{0}{1}{2}", name, ValueSeparator,
                                               value.Replace(string.Format("{0}{1}", name, ValueSeparator),
                                                             string.Empty));
                // A new name is appended with a trailing ";;", and a leading ";;" only when the
                // string is not empty. Starting empty, "blindsHeight::25;;" and then
                // "blindsHeight::25;;;;orientation::Horz;;" result, and both readers pass over the
                // empty entry.
                if (string.IsNullOrEmpty(v))
                {
                    paras += string.Format("{0}{1}{2}", string.IsNullOrEmpty(paras) ? string.Empty : AttributeSeparator,
                                           newPair, AttributeSeparator);
                }
                else
                {
                    v = string.Format("{0}{1}{2}", name, ValueSeparator, v);
                    // An existing pair is found as ";;name::old" in the prefixed string and
                    // swapped for the new pair, and then the prefix is cut off again. Replace
                    // changes every occurrence of that text.
                    paras = (AttributeSeparator + paras).Replace(AttributeSeparator + v, AttributeSeparator + newPair).Substring(AttributeSeparator.Length);
                }
            }
        }

        public override string ToString()
        {
            return paras;
        }
    }
}
