/*
 * Backs the timer screen with bindable state: the configured times from the Timer, the running
 * clock text, round number and phase, and the grid sizes that show or collapse the panels and the
 * ad banner row. Setters raise PropertyChanged only on a real change, except the banner flag,
 * which raises it every time. Once the play icon turns to Pause, each TimeCurrent change counts
 * ShowTime down, and when it runs out the panels are hidden; ShowPanels brings them back and
 * restarts the count. Sizes follow App.IsLandscapeOrientation at the moment each method runs.
 */
using BoxingTimerNew.Const;
using System.ComponentModel;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class TimerViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Supplies the title, round count and the round, rest and preparation times; this class
        /// only reads it after the constructor.
        /// </summary>
        private Timer Timer { get; set; }

        private double _timeLabelSize;
        private GridLength _rowTopHeight;
        private GridLength _rowAdMobHeight;
        private GridLength _rowBotHeight;
        private GridLength _colRightWidth;
        private string _playIconSource;
        private string _timeCurrent;
        private int _numberRoundCurrent;
        private TimerType _timerType;
        private string _timeTypeColor;
        public bool IsPlay;
        private bool _isVisiblePanels;
        private bool _isAdMobBunnerVisible;
        public bool IsSettingPageVisible;

        public TimerViewModel(Timer timer)
        {
            Timer = timer;
            PlayIconSource = Icon.Play;
            TimeCurrent = timer.PreparationTime;
            NumberRoundCurrent = Time.NumberRoundStart;
            TimerType = TimerType.Preparation;
            TimeTypeColor = Const.Color.WhiteColor;

            // ShowPanels runs first so IsVisiblePanels is true when the banner flag is set below;
            // the ShowAdMob inside ShowPanels still sees the banner off and collapses its row, and
            // the setter then opens it if App reports a loaded banner.
            ShowPanels();

            IsAdMobBunnerVisible = App.IsAdMobBunnerLoaded;
        }

        public string Title => Timer.Title;

        public string RoundTime => Timer.RoundTime;

        public string RestTime => Timer.RestTime;

        public string RoundName => Res.ROUND + " ";

        public string RoundNameLabel => Res.ROUND;

        public int RoundCount => Timer.RoundCount;

        public string SportTypePickerTitle => Res.SPORT_TYPE_PICKER_TITLE;

        /// <summary>
        /// Number of TimeCurrent changes left before the panels auto-hide; 0 means no hide is
        /// pending.
        /// </summary>
        public int ShowTime { get; set; }

        public double TimeLabelFontSize
        {
            get => _timeLabelSize;
            set
            {
                if (_timeLabelSize.ToString() != value.ToString())
                {
                    _timeLabelSize = value;
                    OnPropertyChanged(nameof(TimeLabelFontSize));
                }
            }
        }

        public GridLength RowTopHeight
        {
            get => _rowTopHeight;
            set
            {
                // Values are compared through their string forms, so assigning a GridLength whose
                // text matches the current one raises no event.
                if (_rowTopHeight.ToString() != value.ToString())
                {
                    _rowTopHeight = value;
                    OnPropertyChanged(nameof(RowTopHeight));
                }
            }
        }

        public GridLength RowAdMobHeight
        {
            get => _rowAdMobHeight;
            set
            {
                if (_rowAdMobHeight.ToString() != value.ToString())
                {
                    _rowAdMobHeight = value;
                    OnPropertyChanged(nameof(RowAdMobHeight));
                }
            }
        }

        public GridLength RowBotHeight
        {
            get => _rowBotHeight;
            set
            {
                if (_rowBotHeight.ToString() != value.ToString())
                {
                    _rowBotHeight = value;
                    OnPropertyChanged(nameof(RowBotHeight));
                }
            }
        }

        public GridLength ColRightWidth
        {
            get => _colRightWidth;
            set
            {
                if (_colRightWidth.ToString() != value.ToString())
                {
                    _colRightWidth = value;
                    OnPropertyChanged(nameof(ColRightWidth));
                }
            }
        }

        public string PlayIconSource
        {
            get => _playIconSource;
            set
            {
                if (_playIconSource != value)
                {
                    _playIconSource = value;
                    // The screen is kept on for any icon other than Play and allowed to sleep
                    // again once Play is set back.
                    App.NativeHelper.KeepScreenOn(_playIconSource != Icon.Play);

                    // Switching to Pause restarts the hide countdown, so the panels stay up for
                    // the full wait after the switch.
                    if (_playIconSource == Icon.Pause)
                    {
                        ShowTime = Time.TimeWaitHidePanelButtons;
                    }

                    OnPropertyChanged(nameof(PlayIconSource));
                }
            }
        }

        public string TimeCurrent
        {
            get => _timeCurrent;
            set
            {
                if (_timeCurrent != value)
                {
                    _timeCurrent = value;

                    // Checked before the decrement: with a wait of 3, successive changes see
                    // ShowTime 3, 2, 1, so the third change hides the panels and leaves ShowTime
                    // at 0, where it stays until reset. If the icon is not Pause on that change,
                    // the count still reaches 0 and nothing is hidden.
                    if (ShowTime == 1 && PlayIconSource == Icon.Pause)
                        HidePanels();

                    if (ShowTime > 0)
                        ShowTime--;

                    OnPropertyChanged(nameof(TimeCurrent));
                }
            }
        }

        public int NumberRoundCurrent
        {
            get => _numberRoundCurrent;
            set
            {
                if (_numberRoundCurrent != value)
                {
                    _numberRoundCurrent = value;
                    OnPropertyChanged(nameof(NumberRoundCurrent));
                }
            }
        }

        public TimerType TimerType
        {
            get => _timerType;
            set
            {
                if (_timerType != value)
                {
                    _timerType = value;
                    // Rounds show white and every other phase the preparation colour; the change
                    // is announced as TimerTypeName, whose text depends on the phase.
                    TimeTypeColor = _timerType == TimerType.Round ? Const.Color.WhiteColor : Const.Color.PrepareColor;
                    OnPropertyChanged(nameof(TimerTypeName));
                }
            }
        }

        /// <summary>
        /// Phase name from the dictionary followed by that phase's configured time: the round time
        /// for rounds, the preparation time for preparation and the rest time for any other type.
        /// </summary>
        public string TimerTypeName => Dictionary.TimerTypeDic[_timerType] + " " +
            (_timerType == TimerType.Round ?
            Timer.RoundTime : _timerType == TimerType.Preparation ?
            Timer.PreparationTime : Timer.RestTime);

        public string TimeTypeColor
        {
            get => _timeTypeColor;
            set
            {
                if (_timeTypeColor != value)
                {
                    _timeTypeColor = value;
                    OnPropertyChanged(nameof(TimeTypeColor));
                }
            }
        }

        public bool IsVisiblePanels
        {
            get => _isVisiblePanels;
            set
            {
                if (_isVisiblePanels != value)
                {
                    _isVisiblePanels = value;
                    OnPropertyChanged(nameof(IsVisiblePanels));
                }
            }
        }

        public bool IsAdMobBunnerVisible
        {
            get => _isAdMobBunnerVisible;
            set
            {
                // The banner can be marked visible only while the panels are shown; a true request
                // with hidden panels stores false.
                if (value && IsVisiblePanels)
                {
                    _isAdMobBunnerVisible = true;
                    ShowAdMob();
                }
                else
                {
                    _isAdMobBunnerVisible = false;
                }

                OnPropertyChanged(nameof(IsAdMobBunnerVisible));
            }
        }

        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        public void ShowPanels()
        {
            // Restarts the auto-hide countdown and restores sizes; landscape sets the top row and
            // right column, portrait the top and bottom rows, leaving the other orientation's
            // extra cell as it was.
            ShowTime = Time.TimeWaitHidePanelButtons;
            IsVisiblePanels = true;

            if (App.IsLandscapeOrientation)
            {
                TimeLabelFontSize = SizerHelper.TimerLabelSizeLandscape;
                RowTopHeight = Const.Size.RowPanelTopHeightLandscape;
                ColRightWidth = Const.Size.ColRightWidhtLandscape;
            }
            else
            {
                TimeLabelFontSize = SizerHelper.TimerLabelSizePort;
                RowTopHeight = Const.Size.RowPanelHeightPort;
                RowBotHeight = Const.Size.RowPanelHeightPort;
            }

            ShowAdMob();
        }

        private void ShowAdMob()
        {
            if (App.IsLandscapeOrientation)
            {
                // The banner row gets its height only when the device is online and the banner
                // flag is set; otherwise it collapses to 0.
                RowAdMobHeight = App.NativeHelper.IsOnline() && IsAdMobBunnerVisible ?
                    Const.Size.RowAdMobHeightLandscape : new GridLength(0);
            }
            else
            {
                RowAdMobHeight = App.NativeHelper.IsOnline() && IsAdMobBunnerVisible ?
                    Const.Size.RowAdMobHeightPort : new GridLength(0);
            }
        }

        private void HidePanels()
        {
            // The banner flag is left set, so the next ShowPanels reopens the banner row through
            // ShowAdMob.
            IsVisiblePanels = false;
            RowTopHeight = new GridLength(0);
            RowAdMobHeight = new GridLength(0);

            if (App.IsLandscapeOrientation)
            {
                ColRightWidth = new GridLength(0);
                // In landscape the freed space goes to a larger time label; in portrait the font
                // size is left unchanged.
                TimeLabelFontSize = SizerHelper.TimerLabelBigSizeLandscape;
            }
            else
                RowBotHeight = new GridLength(0);
        }
    }
}
