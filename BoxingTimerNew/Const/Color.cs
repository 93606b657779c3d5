/*
 * Two colors given as #RRGGBB hex strings.
 */
namespace BoxingTimerNew.Const
{
    public static class Color
    {
        public const string PrepareColor = "#3192B3";

        public const string WhiteColor = "#FFFFFF";
    }
}
