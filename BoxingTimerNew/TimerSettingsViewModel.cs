/*
 * Backs the settings page for the timer that MainPage currently has selected. The constructor
 * copies a snapshot of MainPage.TimerHelper.CurrentTimer into bindable properties: its title,
 * round, rest and preparation times, round count, and the three sound choices with their on/off
 * flags. It then fills layout values from the orientation, ad banner visibility, localised
 * captions from Res and icon sources from Icon. A timer whose title matches an entry in
 * Dictionary.TimersDic is treated as predefined: its name cannot be edited and the delete icon is
 * hidden. The setters here only store values and notify; nothing in this class writes them back to
 * the timer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BoxingTimerNew;
using BoxingTimerNew.Const;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class TimerSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the page whose TimerHelper supplied the timer being edited.
        /// </summary>
        MainPage _mainPage;        

        /// <summary>
        /// mainPage, its TimerHelper and CurrentTimer must all be non-null, because each is
        /// dereferenced immediately.
        /// </summary>
        public TimerSettingsViewModel(MainPage mainPage)
        {
            _mainPage = mainPage;
            var timer = mainPage.TimerHelper.CurrentTimer;
            // TimerTitle is assigned first. Its setter also pushes the title into the settings
            // page's first label whenever App.SetPage already exists.
            TimerTitle = timer.Title;
            RoundTime = timer.RoundTime;
            RestTime = timer.RestTime;
            PreparationTime = timer.PreparationTime;
            // RoundCount is the only integer among the copied timer values; the three times are
            // kept as the strings the timer holds.
            RoundCount = timer.RoundCount;
            StartRoundAudioName = timer.StartRoundAudioName;
            IsStartRoundAudio = timer.IsStartRoundAudio;
            StopRoundAudioName = timer.StopRoundAudioName;
            IsStopRoundAudio = timer.IsStopRoundAudio;
            BeforeStopRoundAudioName = timer.BeforeStopRoundAudioName;
            IsBeforeStopRoundAudio = timer.IsBeforeStopRoundAudio;
            // The top row height is chosen once by orientation; RowTopHeight must be reassigned to
            // follow a rotation.
            RowTopHeight = App.IsLandscapeOrientation ? Const.Size.RowTopHeightSettingLandscape : Const.Size.RowTopHeightSettingPort;
            // The value goes through the IsAdMobBunnerVisible setter, which also requires the
            // device to be online, so a loaded banner stays hidden when offline.
            IsAdMobBunnerVisible = App.IsAdMobBunnerLoaded;
            PageTitle = Res.SETTINGS;
            TimerNameLabel = Res.TIMER_NAME;
            RoundTimeLabel = Res.ROUND_TIME;
            RestTimeLabel = Res.REST_TIME;
            RoundCountLabel = Res.ROUND_COUNT;
            PreparationTimeLabel = Res.PREPARATION_TIME;
            SoundPickerTitle = Res.SELECT_SOUND;
            SoundTitleLabel = Res.SOUND;
            StartRoundSoundLabel = Res.SOUND_START_ROUND;
            StopRoundSoundLabel = Res.SOUND_STOP_ROUND;
            // The SOUND_BEFORE_STOP_ROUND text carries a {0} placeholder. string.Format fills it
            // with Time.TimeBeforeStopRoundInt, so the label shows the seconds count that the
            // constant holds.
            BeforeStopRoundSoundLabel = string.Format(Res.SOUND_BEFORE_STOP_ROUND, Time.TimeBeforeStopRoundInt);        
            IconBackSource = Icon.Back;
            IconResetSource = Icon.Reset;
            IconDelSource = Icon.Del;
            // Matching uses == on Title, which is case-sensitive, so only an exact title match
            // marks the timer as predefined. FirstOrDefault returns null when nothing matches.
            var defaultDic = Dictionary.TimersDic.FirstOrDefault(p=> p.Title == mainPage.TimerHelper.CurrentTimer.Title);
            // If a match is found, the timer is predefined, so renaming is disabled and the delete
            // icon is hidden. If the lookup returns null, it is a user timer and both are allowed.
            if(defaultDic!=null)
            {
                TimerNameIsEnabled = false;
                DelIsVisible = false;
            }
            else
            {
                TimerNameIsEnabled = true;
                DelIsVisible = true;
            }
        }

        /// <summary>
        /// Stores the combined result of the requested value and the online check, not the raw
        /// request.
        /// </summary>
        private bool _isAdMobBunnerVisible;

        public bool IsAdMobBunnerVisible
        {
            get => _isAdMobBunnerVisible;
            // There is no equality guard, so every assignment calls App.NativeHelper.IsOnline()
            // again and raises the event. The stored value is not refreshed when connectivity
            // changes later; it reflects the moment of the last assignment. For example, assigning
            // true while offline stores false.
            set
            {
                _isAdMobBunnerVisible = (App.NativeHelper.IsOnline() && value);
                OnPropertyChanged("IsAdMobBunnerVisible");
            }
        }

        private string _timerTitle;

        public string TimerTitle
        {
            get => _timerTitle;
            set
            {
                if (_timerTitle != value)
                {
                    _timerTitle = value;
                    // The null-conditional chain yields null when SetPage, StackLayoutCurrent or
                    // Children is null, or when Children is empty; in that case the label update
                    // is skipped. The first child must be a Label, otherwise the cast throws
                    // InvalidCastException.
                    var titleLabel = (Label)App.SetPage?.StackLayoutCurrent?.Children?.FirstOrDefault();
                    if (titleLabel != null)
                        titleLabel.Text = value;
                    OnPropertyChanged("TimerTitle");
                }
            }
        }

        private GridLength _rowTopHeight;

        public GridLength RowTopHeight
        {
            get => _rowTopHeight;
            set
            {
                // Like the other guarded GridLength properties, this compares string forms, so
                // only a different value or unit raises RowTopHeight.
                if (_rowTopHeight.ToString() != value.ToString())
                {
                    _rowTopHeight = value;
                    OnPropertyChanged("RowTopHeight");
                }
            }
        }


        private string _roundTime;

        public string RoundTime
        {
            get => _roundTime;
            set
            {
                if (_roundTime != value)
                {
                    _roundTime = value;
                    OnPropertyChanged("RoundTime");
                }
            }
        }

        private string _restTime;

        public string RestTime
        {
            get => _restTime;
            set
            {
                if (_restTime != value)
                {
                    _restTime = value;
                    OnPropertyChanged("RestTime");
                }
            }
        }

        private string _preparationTime;

        public string PreparationTime
        {
            get => _preparationTime;
            set
            {
                if (_preparationTime != value)
                {
                    _preparationTime = value;
                    OnPropertyChanged("PreparationTime");
                }
            }
        }

        private int _roundCount;

        public int RoundCount
        {
            get => _roundCount;
            set
            {
                if (_roundCount != value)
                {
                    _roundCount = value;
                    OnPropertyChanged("RoundCount");
                }
            }
        }

        /// <summary>
        /// Each of the three sounds has a pair of properties, an on/off flag and an audio name.
        /// They are set independently, so a name is kept even while its flag is false.
        /// </summary>
        private bool _isStartRoundAudio;

        public bool IsStartRoundAudio
        {
            get => _isStartRoundAudio;
            set
            {
                if (_isStartRoundAudio != value)
                {
                    _isStartRoundAudio = value;
                    OnPropertyChanged("IsStartRoundAudio");
                }
            }
        }

        private string _startRoundAudioName;

        public string StartRoundAudioName
        {
            get => _startRoundAudioName;
            set
            {
                if (_startRoundAudioName != value)
                {
                    _startRoundAudioName = value;
                    OnPropertyChanged("StartRoundAudioName");
                }
            }
        }

        private bool _isStopRoundAudio;

        public bool IsStopRoundAudio
        {
            get => _isStopRoundAudio;
            set
            {
                if (_isStopRoundAudio!= value) 
                {
                    _isStopRoundAudio = value;
                    OnPropertyChanged("IsStopRoundAudio");
                }
            }
        }

        private string _stopRoundAudioName;

        public string StopRoundAudioName
        {
            get => _stopRoundAudioName;
            set
            {
                if (_stopRoundAudioName != value)
                {
                    _stopRoundAudioName = value;
                    OnPropertyChanged("StopRoundAudioName");
                }
            }
        }

        private bool _isBeforeStopRoundAudio;

        public bool IsBeforeStopRoundAudio
        {
            get => _isBeforeStopRoundAudio;
            set
            {
                if (_isBeforeStopRoundAudio != value)
                {
                    _isBeforeStopRoundAudio = value;
                    OnPropertyChanged("IsBeforeStopRoundAudio");
                }
            }
        }

        private string _beforeStopRoundAudioName;

        public string BeforeStopRoundAudioName
        {
            get => _beforeStopRoundAudioName;
            set
            {
                if (_beforeStopRoundAudioName != value)
                {
                    _beforeStopRoundAudioName = value;
                    OnPropertyChanged("BeforeStopRoundAudioName");
                }
            }
        }

        /// <summary>
        /// The icon sources are plain strings set once from the Icon constants in the constructor.
        /// </summary>
        private string _iconBackSource;

        public string IconBackSource
        {
            get => _iconBackSource;
            set
            {
                if (_iconBackSource != value)
                {
                    _iconBackSource = value;
                    OnPropertyChanged("IconBackSource");
                }
            }
        }


        private string _iconResetSource;

        public string IconResetSource
        {
            get => _iconResetSource;
            set
            {
                if (_iconResetSource != value)
                {
                    _iconResetSource = value;
                    OnPropertyChanged("IconResetSource");
                }
            }
        }

        private string _iconDelSource;

        public string IconDelSource
        {
            get => _iconDelSource;
            set
            {
                if (_iconDelSource != value)
                {
                    _iconDelSource = value;
                    OnPropertyChanged("IconDelSource");
                }
            }
        }

        /// <summary>
        /// The constructor gives DelIsVisible and TimerNameIsEnabled the same value from the
        /// predefined-timer lookup: false for a predefined timer and true for a user timer.
        /// </summary>
        private bool _delIsVisible;

        public bool DelIsVisible
        {
            get => _delIsVisible;
            set
            {
                if (_delIsVisible != value)
                {
                    _delIsVisible = value;
                    OnPropertyChanged("DelIsVisible");
                }
            }
        }

        private bool _timerNameIsEnabled;

        public bool TimerNameIsEnabled
        {
            get => _timerNameIsEnabled;
            set
            {
                if (_timerNameIsEnabled != value)
                {
                    _timerNameIsEnabled = value;
                    OnPropertyChanged("TimerNameIsEnabled");
                }
            }
        }

        private string _pageTitle;

        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                if (_pageTitle != value)
                {
                    _pageTitle = value;
                    OnPropertyChanged("PageTitle");
                }
            }
        }

        /// <summary>
        /// The caption properties from here on are resolved from Res once, in the constructor, so a
        /// later change of UI culture does not update them until a new view model is built.
        /// </summary>
        private string _timerNameLabel;
        public string TimerNameLabel
        {
            get => _timerNameLabel;
            set
            {
                if (_timerNameLabel != value)
                {
                    _timerNameLabel = value;
                    OnPropertyChanged("TimerNameLabel");
                }
            }
        }

        private string _roundTimeLabel;
        public string RoundTimeLabel
        {
            get => _roundTimeLabel;
            set
            {
                if (_roundTimeLabel != value)
                {
                    _roundTimeLabel = value;
                    OnPropertyChanged("RoundTimeLabel");
                }
            }
        }

        private string _restTimeLabel;
        public string RestTimeLabel
        {
            get => _restTimeLabel;
            set
            {
                if (_restTimeLabel != value)
                {
                    _restTimeLabel = value;
                    OnPropertyChanged("RestTimeLabel");
                }
            }
        }

        private string _roundCountLabel;
        public string RoundCountLabel
        {
            get => _roundCountLabel;
            set
            {
                if (_roundCountLabel != value)
                {
                    _roundCountLabel = value;
                    OnPropertyChanged("RoundCountLabel");
                }
            }
        }

        private string _preparationTimeLabel;
        public string PreparationTimeLabel
        {
            get => _preparationTimeLabel;
            set
            {
                if (_preparationTimeLabel != value)
                {
                    _preparationTimeLabel = value;
                    OnPropertyChanged("PreparationTimeLabel");
                }
            }
        }

        private string _soundPickerTitle;
        public string SoundPickerTitle
        {
            get => _soundPickerTitle;
            set
            {
                if (_soundPickerTitle != value)
                {
                    _soundPickerTitle = value;
                    OnPropertyChanged("SoundPickerTitle");
                }
            }
        }

        private string _soundTitleLabel;
        public string SoundTitleLabel
        {
            get => _soundTitleLabel;
            set
            {
                if (_soundTitleLabel != value)
                {
                    _soundTitleLabel = value;
                    OnPropertyChanged("SoundTitleLabel");
                }
            }
        }

        private string _startRoundSoundLabel;
        public string StartRoundSoundLabel
        {
            get => _startRoundSoundLabel;
            set
            {
                if (_startRoundSoundLabel != value)
                {
                    _startRoundSoundLabel = value;
                    OnPropertyChanged("StartRoundSoundLabel");
                }
            }
        }

        private string _stopRoundSoundLabel;
        public string StopRoundSoundLabel
        {
            get => _stopRoundSoundLabel;
            set
            {
                if (_stopRoundSoundLabel != value)
                {
                    _stopRoundSoundLabel = value;
                    OnPropertyChanged("StopRoundSoundLabel");
                }
            }
        }

        private string _beforeStopRoundSoundLabel;
        public string BeforeStopRoundSoundLabel
        {
            get => _beforeStopRoundSoundLabel;
            set
            {
                if (_beforeStopRoundSoundLabel != value)
                {
                    _beforeStopRoundSoundLabel = value;
                    OnPropertyChanged("BeforeStopRoundSoundLabel");
                }
            }
        }

        /// <summary>
        /// LeftPanelVisible and ColWidthLeftPanel are not set by the constructor. They keep their
        /// default values, false and a default GridLength, until something assigns them.
        /// </summary>
        private bool _leftPanelVisible;
        public bool LeftPanelVisible
        {
            get => _leftPanelVisible;
            set
            {
                if (_leftPanelVisible != value)
                {
                    _leftPanelVisible = value;
                    OnPropertyChanged("LeftPanelVisible");
                }
            }
        }

        private GridLength _colWidthLeftPanel;
        public GridLength ColWidthLeftPanel
        {
            get => _colWidthLeftPanel;
            set
            {
                // Unlike the other GridLength properties here, there is no equality guard, so
                // every assignment raises ColWidthLeftPanel.
                _colWidthLeftPanel = value;
                OnPropertyChanged("ColWidthLeftPanel");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in the class funnels through this method. With no subscriber, the
        /// null-conditional invoke does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
