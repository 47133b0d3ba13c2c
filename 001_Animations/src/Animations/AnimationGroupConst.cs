/*
 * Holds the string keys of the three text animation groups: enter, Strees and exit.
 */
namespace BelraRio.Animations
{
    class AnimationGroupConst
    {
        public static readonly string Enter = "Text.Enter";
        public static readonly string Strees = "Text.Strees";
        public static readonly string Exit = "Text.Exit";
    }
}
