/*
 * Timing constants. The warning time is stored twice, as "00:10" text and as the integer 10, so
 * the two must be kept equal.
 */
namespace BoxingTimerNew.Const
{
    public static class Time
    {
        public const string TimeBeforeStopRound = "00:10";
        public const int TimeBeforeStopRoundInt = 10;
        public const string ZeroSeconds = "00";
        public const string ZeroTime = "00:00";
        public const int NumberRoundStart = 1;
        public const int MinMax = 30;
        public const int SecMax = 59;
        public const int TimeWaitHidePanelButtons = 5; 
    }
}
