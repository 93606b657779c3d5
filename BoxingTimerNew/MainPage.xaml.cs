/*
 * Hosts the timer screen: it wraps itself in either a landscape or a portrait content view and
 * creates a TimerHelper for itself. LoadOrientation can be run again after the orientation flag
 * changes; it swaps the content and resizes the open settings and time picker pages and the timer
 * panels to match.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    public partial class MainPage : ContentPage
    {
        public TimerViewModel TimerVm { get; set; }
        public TimerHelper TimerHelper { get; set; }
        public Picker SportType { get; set; }
        public bool IsTimerBegin { get; set; }

        public MainPage()
        {
            InitializeComponent();
            LoadOrientation();
            TimerHelper = new TimerHelper(this);
            TimerHelper.ResetTimerSetting();
        }

        public void LoadOrientation()
        {
            ContentView orientationContentView;
            if (App.IsLandscapeOrientation)
            {
                orientationContentView = new LandscapeContentView(this);

                // The null checks let this run before the settings or time picker page has been
                // opened, as on the call from the constructor.
                if (App.SetPage?.TimerSetViewModel != null)
                {
                    App.SetPage.TimerSetViewModel.RowTopHeight = Const.Size.RowTopHeightSettingLandscape;
                }

                if (App.TimerPicPage?.TimerPickerViewModel != null)
                {
                    App.TimerPicPage.TimerPickerViewModel.ColWidth = SizerHelper.ColWidthTimePickerLandscape;
                }
            }
            else
            {
                orientationContentView = new PortaitContentView(this);

                if (App.SetPage?.TimerSetViewModel != null)
                {
                    App.SetPage.TimerSetViewModel.RowTopHeight = Const.Size.RowTopHeightSettingPort;
                }

                if (App.TimerPicPage?.TimerPickerViewModel != null)
                {
                    App.TimerPicPage.TimerPickerViewModel.ColWidth = SizerHelper.ColWidthTimePickerPort;
                }
            }

            Content = orientationContentView;

            // Re-showing the panels reapplies the row, column and font sizes for the current
            // orientation; skipped while TimerVm is unset.
            TimerVm?.ShowPanels();

            App.SetPage?.LoadLeftPanelSettings();
            App.SetPage?.GotoElementTimer();
        }
    }
}
