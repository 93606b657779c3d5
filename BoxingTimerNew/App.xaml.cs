/*
 * Holds app-wide state shared by the pages: the database connection, the native helper, the
 * orientation flag, the open settings and picker pages, ad banner state and an install date kept
 * in Application.Properties. A LoadPage is shown until OnStart replaces it with the MainPage.
 * Banner changes are pushed from here into the view models, and the back button goes to the open
 * picker or else to the settings page.
 */
using BoxingTimerNew.Const;
using SQLite;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    public partial class App : Application
    {
        public static SQLiteConnection Database = Repository.Database;
        public static readonly INativeHelper NativeHelper = DependencyService.Get<INativeHelper>();
        private static bool _isAdMobBunnerLoaded;
        private static DateTime? _dateInstall;

        public static bool IsLandscapeOrientation { get; set; }

        public static SettingPage SetPage { get; set; }
        public static TimerPickerPage TimerPicPage { get; set; }
        public static NumberPickerPage NumPickerPage { get; set; }
        public static SoundPage SoundPage { get; set; }
        public static SportTypePickerPage SportTypePickerPage { get; set; }

        public static bool IsAdMobBunnerLoaded
        {
            // IsNoAdv is fixed at true, so this getter returns false whatever the stored field
            // holds.
            get { return !IsNoAdv && _isAdMobBunnerLoaded; }
            set
            {
                // The new value is pushed into both view models that show a banner before it is
                // stored; each one is skipped when its page or view model is not present.
                if (Current.MainPage is MainPage mp && mp.TimerVm != null)
                    mp.TimerVm.IsAdMobBunnerVisible = value;

                if (SetPage?.TimerSetViewModel != null)
                    SetPage.TimerSetViewModel.IsAdMobBunnerVisible = value;

                _isAdMobBunnerLoaded = value;
            }
        }

        public static bool IsNoAdv => true;

        public static DateTime DateInstall
        {
            get
            {
                // The first read stores a date: the one recorded by SetDateInstall if it ran,
                // otherwise seven days before now. Once the key exists, later SetDateInstall calls
                // no longer change the result.
                if (!Current.Properties.ContainsKey("DateInstall"))
                {
                    if (_dateInstall.HasValue)
                    {
                        Current.Properties["DateInstall"] = _dateInstall;
                    }
                    else
                    {
                        Current.Properties["DateInstall"] = DateTime.Now.AddDays(-7);
                    }
                }

                return DateTime.Parse(Current.Properties["DateInstall"].ToString());
            }
        }

        public static bool IsPopUp { get; set; }

        public App()
        {
            AutoMapperConfig.Register();
            // The culture is set before InitializeComponent so Res strings read while the XAML is
            // built come out in that culture.
            Res.Culture = NativeHelper.GetCurrentCultureInfo();
            InitializeComponent();
            MainPage = new LoadPage();
        }

        protected override void OnStart()
        {
            MainPage = new MainPage();
        }

        public static void RemoveAdv()
        {
            Current.Properties["IsNoAdv"] = true;
            // Going through the setter also hides the banner in whichever view models are present.
            IsAdMobBunnerLoaded = false;
        }

        public static void SetDateInstall()
        {
            _dateInstall = DateTime.Now;
        }

        public static void BackButtonTapped()
        {
            // While a picker page is open, back cancels the picker instead of leaving the settings
            // page. Every cancel is tried.
            if (NumPickerPage == null && TimerPicPage == null && SoundPage == null && SportTypePickerPage == null)
            {
                SetPage?.BackButtonTapped();
            }
            else
            {
                NumPickerPage?.CancelTapped();
                TimerPicPage?.CancelTapped();
                SoundPage?.CancelTapped();
                SportTypePickerPage?.CancelTapped();
            }
        }
    }
}
