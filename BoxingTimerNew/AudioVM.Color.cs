using Xamarin.Forms;

namespace BoxingTimerNew
{
    public partial class AudioVM
    {
        /// <summary>
        /// Backing field of BackgroundColor: the row's highlight in the sound list.
        /// </summary>
        private Color _backgroundColor;
    }
}
