/*
 * Supplies the property editor for the "Rotate" type, a key-value control filled with a fixed list
 * of rotation angles.
 */
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class RotatePropertyControlCreator : IAnimPropertyControlCreator
    {
        #region IAnimPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return string.Compare(type, "Rotate") == 0;
        }

        public IAnimPropertyControl Create(string type)
        {
            IAnimPropertyControl control = new KeyValuePairPropertyControl();

            for (int i = 0; i < RotateAngle.Length; i++)
            {
                // Each angle string is passed as both arguments, so key and value are identical.
                control.Add(RotateAngle[i], RotateAngle[i]);
            }
            return control;
        }

        #endregion

        /// <summary>
        /// The ten entries run from a full positive turn down to a full negative turn, as strings.
        /// </summary>
        private static readonly string[] RotateAngle = { "360", "180", "90", "45", "30", "-30", "-45", "-90", "-180", "-360" };
    }
}
