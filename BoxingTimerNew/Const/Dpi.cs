/*
 * Five named integer values, which ascend by value rather than by name.
 */
namespace BoxingTimerNew.Const
{
    public static class Dpi
    {
        public const int DPI = 360;
        public const int XXHDPI = 391;
        public const int HDPI = 410;
        public const int XXXHDPI = 431;
        public const int XHDPI = 594;
    }
}
