/*
 * Three timer phases with explicit integer values 0, 1 and 2.
 */
namespace BoxingTimerNew
{
    public enum TimerType
    {
        Preparation = 0,
        Round = 1,
        Rest = 2
    }
}
