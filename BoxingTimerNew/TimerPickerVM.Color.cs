using Xamarin.Forms;

namespace BoxingTimerNew
{
    public partial class TimerPickerVM
    {
        /// <summary>
        /// Backing field of BackgroundColor: the row's highlight in the timer list.
        /// </summary>
        private Color _backgroundColor;
    }
}
