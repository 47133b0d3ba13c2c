/*
 * Builds the orientation choice control for "Blinds" and "ExitBlinds" animations as a key-value
 * list with one entry per orientation key and its localized label.
 */
namespace BelraRio.Animations
{
    using BelraRio.Framework;

    [AddIn]
    class BlindPropertyControlCreator : IAnimPropertyControlCreator
    {
        /// <summary>
        /// These arrays run in parallel: index i pairs the key stored in the parameters with the
        /// resource name of its label. "Horz" is the key that the blinds core tests for.
        /// </summary>
        private static readonly string[] Orientation = { "Horz", "Ver" };
        private static readonly string[] OrientationText = { "Text.Horizontal", "Text.Vertical" }; 

        #region IAnimPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return string.Compare(type, "Blinds") == 0 ||
                   string.Compare(type, "ExitBlinds") == 0;
        }

        public IAnimPropertyControl Create(string type)
        {
            IAnimPropertyControl control = new KeyValuePairPropertyControl();
            for (int i = 0; i < Orientation.Length; i++)
            {
                control.Add(Orientation[i], SR.Get(OrientationText[i]));
            }
            return control;
        }

        #endregion
    }
}
