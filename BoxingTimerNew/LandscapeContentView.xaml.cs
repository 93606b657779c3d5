/*
 * Landscape layout whose tap handlers forward user input to the owning page's timer helper and
 * view model, or to the native helper to close the app. The page is stored at construction and
 * read by every handler.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    public partial class LandscapeContentView : ContentView
    {
        private readonly MainPage _mainPage;

        public LandscapeContentView(MainPage mainPage)
        {
            InitializeComponent();
            // The named icon elements exist only after InitializeComponent, so the image sources
            // are set here.
            IconDown.Source = Const.Icon.Down;
            IconSettings.Source = Const.Icon.Settings;
            IconReset.Source = Const.Icon.Reset;
            IconExit.Source = Const.Icon.Exit;

            _mainPage = mainPage;
        }

        private void OnTappedStart(object sender, EventArgs e)
        {
            // One tap target toggles the timer: the view model's IsPlay flag chooses between
            // pausing and starting.
            if (_mainPage.TimerVm.IsPlay) { _mainPage.TimerHelper.Pause(); } else { _mainPage.TimerHelper.Start(); }
        }

        private void ResetOnTapped(object sender, EventArgs e)
        {
            _mainPage.TimerHelper.Reset();
        }

        private void CloseOnTapped(object sender, EventArgs e)
        {
            App.NativeHelper.CloseApp();
        }

        private void SportTypeOnTapped(object sender, EventArgs e)
        {
            _mainPage.TimerHelper.SportTypeClick();
        }

        private void ScreenOnTapped(object sender, EventArgs e)
        {
            // A tap anywhere on the screen brings the panels back into view.
            _mainPage.TimerVm.ShowPanels();
        }

        private void SettingOnTapped(object sender, EventArgs e)
        {
            _mainPage.TimerHelper.SettingClick();
        }

    }
}
