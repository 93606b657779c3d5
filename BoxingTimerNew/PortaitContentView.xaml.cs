/*
 * Portrait layout that sets its four icon images and passes each tap to the owning MainPage's
 * TimerHelper or TimerVm, except close, which goes to the app's native helper. It keeps no timer
 * state; the start tap reads TimerVm.IsPlay to pick pause or start.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    /// <summary>
    /// Вертикальный экран
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PortaitContentView : ContentView
    {
        /// <summary>
        /// Page given at construction; all tap handlers but close go through it.
        /// </summary>
        private readonly MainPage _mainPage;
        public PortaitContentView(MainPage mainPage)
        {
            InitializeComponent();

            // Set after InitializeComponent, because the named icon elements exist only once it
            // has run.
            IconDown.Source = Const.Icon.Down;
            IconSettings.Source = Const.Icon.Settings;
            IconReset.Source = Const.Icon.Reset;
            IconExit.Source = Const.Icon.Exit;

            _mainPage = mainPage;
        }
        private void OnTappedStart(object sender, System.EventArgs e)
        {
            // One tap toggles: while playing it pauses and returns early, otherwise it starts.
            if (_mainPage.TimerVm.IsPlay)
            {
                _mainPage.TimerHelper.Pause();
                return;
            }
            _mainPage.TimerHelper.Start();
        }

        private void ResetOnTapped(object sender, System.EventArgs e)
        {
            _mainPage.TimerHelper.Reset();
        }

        private void CloseOnTapped(object sender, System.EventArgs e)
        {
            App.NativeHelper.CloseApp();
        }

        private void SportTypeOnTapped(object sender, System.EventArgs e)
        {
            _mainPage.TimerHelper.SportTypeClick();
        }

        private void ScreenOnTapped(object sender, System.EventArgs e)
        {
            _mainPage.TimerVm.ShowPanels();
        }

        private void SettingOnTapped(object sender, System.EventArgs e)
        {
            _mainPage.TimerHelper.SettingClick();
        }
    }
}
