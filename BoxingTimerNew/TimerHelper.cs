/*
 * Runs the countdown for the main page and keeps the stored timers and sounds in step with the
 * built-in presets. The constructor seeds or refreshes both tables, then restores the current
 * timer from the app's saved properties. Start sets IsPlay and, unless a tick loop is already
 * running, starts a one-second Device timer. That callback counts TimeCurrent down, moves between
 * preparation, round and rest, and plays the configured sounds. The loop ends on the first tick
 * after IsPlay turns false. All run state lives in the page's TimerVm, which ResetTimerSetting
 * replaces with a new view model built from the current timer.
 */
using BoxingTimerNew.Const;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class TimerHelper
    {
        private readonly MainPage _mainPage;
        private Timer _currentTimer;
        public IEnumerable<Timer> TimersAll { get; set; }
        public IEnumerable<Audio> AudioAll { get; set; }
        /// <summary>
        /// A non-null value also saves its Id in Application.Current.Properties, so the choice is
        /// found again on the next start. Null leaves the saved Id unchanged.
        /// </summary>
        public Timer CurrentTimer
        {
            get => _currentTimer;
            set
            {
                _currentTimer = value;
                if (value != null)
                    Application.Current.Properties[Common.CurrentTimerId] = value.Id;
            }
        }


        public TimerHelper(MainPage mainPage)
        {
            _mainPage = mainPage;

            var tableTimer = App.Database.Table<Timer>();
            // With at least as many rows as presets, only titles are refreshed and every other
            // stored field stays as it is. An empty table skips nothing and receives all four
            // presets.
            if (tableTimer.Any() && tableTimer.Count() >= Dictionary.TimersDic.Count)
            {
                var timerAll = tableTimer.ToList();
                bool isChanged = false;
                for (int i = 0; i < Dictionary.TimersDic.Count; i++)
                {
                    // Rows are paired with presets by position in the row list, not by Id.
                    if (timerAll[i].Title != Dictionary.TimersDic[i].Title)
                    {
                        isChanged = true;
                        timerAll[i].Title = Dictionary.TimersDic[i].Title;
                    }
                }
                if (isChanged)
                {
                    App.Database.UpdateAll(timerAll);
                }
            }
            else
            {
                // Presets past the stored rows are added, e.g. those a newer version brings.
                App.Database.InsertAll(Dictionary.TimersDic.Skip(tableTimer.Count()));
            }

            // The query runs on each enumeration, so later counts, such as in AddNewTimer, see
            // rows added since.
            TimersAll = App.Database.Table<Timer>();

            var tableAudio = App.Database.Table<Audio>();
            if (tableAudio.Any())
            {
                foreach (var itemDic in Dictionary.AudioDic)
                {
                    // Existing sound rows get only their File refreshed. Presets missing from a
                    // non-empty table are not added here.
                    var itemAudio = tableAudio.FirstOrDefault(p => p.Name == itemDic.Name);
                    if (itemAudio != null && itemDic.File != itemAudio.File)
                    {
                        itemAudio.File = itemDic.File;
                        App.Database.Update(itemAudio);
                    }
                }
            }
            else
            {
                App.Database.InsertAll(Dictionary.AudioDic);
            }

            // AudioAll is the table query itself, so the lookups in PlaySignal read the current
            // rows, including any inserted just above.
            AudioAll = tableAudio;

            // On the first launch the saved Id is 1.
            if (!Application.Current.Properties.ContainsKey(Common.CurrentTimerId))
            {
                Application.Current.Properties[Common.CurrentTimerId] = 1;
            }
            
            // If no row has the saved Id, the first timer in the table is taken instead.
            CurrentTimer = TimersAll?.FirstOrDefault(p => p.Id == (int)Application.Current.Properties[Common.CurrentTimerId]) ??
                TimersAll?.FirstOrDefault();
        }

        /// <summary>
        /// Any progress, round number or phase is lost, and rebinding makes the page show the new
        /// view model.
        /// </summary>
        public void ResetTimerSetting()
        {
            _mainPage.TimerVm = new TimerViewModel(CurrentTimer);
            _mainPage.BindingContext = _mainPage.TimerVm;
        }

        /// <summary>
        /// Device.StartTimer calls this every second for as long as it returns true. IsTimerBegin
        /// marks a live loop so that Start does not open a second one, and it is cleared when the
        /// loop ends after a pause.
        /// </summary>
        private bool OnTimerTick()
        {
            _mainPage.IsTimerBegin = true;

            if (_mainPage.TimerVm.IsPlay)
            {
                // The order matters: signals are checked against the time just set. When a rest
                // ends, TimeCurrent becomes the full RoundTime, so the start sound plays on that
                // same tick.
                ChangeTimerType();
                PlaySignal();
                return true;
            }
            else
            {
                _mainPage.IsTimerBegin = false;
                return false;
            }
        }

        /// <summary>
        /// Plays nothing during preparation. The start sound plays on the tick a round begins, at
        /// its full RoundTime, and the stop sound on the tick a rest begins. The warning plays in
        /// either phase at Time.TimeBeforeStopRound, unless the start or stop sound already
        /// matched.
        /// </summary>
        public void PlaySignal()
        {
            if (_mainPage.TimerVm.TimerType == TimerType.Round)
            {
                if (CurrentTimer.IsStartRoundAudio && _mainPage.TimerVm.TimeCurrent == _mainPage.TimerVm.RoundTime)
                {
                    App.NativeHelper.PlayAudioFile(AudioAll.FirstOrDefault(p => p.Name == CurrentTimer.StartRoundAudioName)?.File);
                }
                else if (CurrentTimer.IsBeforeStopRoundAudio && 
                    !string.IsNullOrEmpty(CurrentTimer.BeforeStopRoundAudioName) &&
                    _mainPage.TimerVm.TimeCurrent == Time.TimeBeforeStopRound)
                {
                    App.NativeHelper.PlayAudioFile(AudioAll.FirstOrDefault(p => p.Name == CurrentTimer.BeforeStopRoundAudioName)?.File);
                }
            }
            else if (_mainPage.TimerVm.TimerType == TimerType.Rest)
            {
                // Tying the stop sound to the start of rest covers every round but the last;
                // ChangeTimerType plays the sound for the last round.
                if (CurrentTimer.IsStopRoundAudio && _mainPage.TimerVm.TimeCurrent == _mainPage.TimerVm.RestTime)
                {
                    App.NativeHelper.PlayAudioFile(AudioAll.FirstOrDefault(p => p.Name == CurrentTimer.StopRoundAudioName)?.File);
                }
                else if (CurrentTimer.IsBeforeStopRoundAudio && 
                    !string.IsNullOrEmpty(CurrentTimer.BeforeStopRoundAudioName) &&
                    _mainPage.TimerVm.TimeCurrent == Time.TimeBeforeStopRound)
                {
                    App.NativeHelper.PlayAudioFile(AudioAll.FirstOrDefault(p => p.Name == CurrentTimer.BeforeStopRoundAudioName)?.File);
                }
            }
        }

        /// <summary>
        /// Takes one second off TimeCurrent, then switches phase once the result reaches 00:00.
        /// Preparation leads to a round, rest leads to the next round with a higher round number,
        /// and a round leads to rest unless it was the last, in which case the run pauses.
        /// </summary>
        public void ChangeTimerType()
        {
            int minuteCurrent = 0;
            int secondsCurrent = 0;

            // "00" trims to empty and counts as 0 minutes.
            var minuteString = _mainPage.TimerVm.TimeCurrent.Split(':')[0].TrimStart('0');
            if (!string.IsNullOrEmpty(minuteString))
            {
                minuteCurrent = int.Parse(minuteString);
            }

            var secondString = _mainPage.TimerVm.TimeCurrent.Split(':')[1];
            if (secondString != Time.ZeroSeconds)
            {
                secondsCurrent = int.Parse(secondString);
            }

            // Borrows a minute when the seconds are zero: "02:00" becomes "01:59". At "00:00"
            // nothing is subtracted, so the time never goes below zero.
            if (minuteCurrent > 0 || secondsCurrent > 0)
            {
                if (secondsCurrent == 0)
                {
                    secondsCurrent = 60;
                    minuteCurrent--;
                }
                secondsCurrent--;
            }

            // Written before the switch, so a phase change below overwrites it on the same tick.
            _mainPage.TimerVm.TimeCurrent = TextHelper.TimeAddZero(minuteCurrent) + ":" + TextHelper.TimeAddZero(secondsCurrent);

            switch (_mainPage.TimerVm.TimerType)
            {
                case TimerType.Round:
                    if (minuteCurrent == 0 && secondsCurrent == 0)
                    {
                        // With RoundCount 12, reaching 00:00 in round 12 skips rest and ends the
                        // run.
                        if (_mainPage.TimerVm.NumberRoundCurrent < _mainPage.TimerVm.RoundCount)
                        {
                            _mainPage.TimerVm.TimeCurrent = _mainPage.TimerVm.RestTime;
                            _mainPage.TimerVm.TimerType = TimerType.Rest;
                        }
                        else
                        {
                            // No rest follows the last round, so the end sound, if switched on, is
                            // played here and the display stays at "00:00".
                            if (CurrentTimer.IsStopRoundAudio)
                                App.NativeHelper.PlayAudioFile(AudioAll.FirstOrDefault(p => p.Name == CurrentTimer.StopRoundAudioName)?.File);
                            Pause();
                            _mainPage.TimerVm.ShowPanels();
                        }
                    }
                    break;
                case TimerType.Rest:
                    if (minuteCurrent == 0 && secondsCurrent == 0)
                    {
                        _mainPage.TimerVm.TimeCurrent = _mainPage.TimerVm.RoundTime;
                        _mainPage.TimerVm.TimerType = TimerType.Round;
                        // The round number rises only here, so the round that follows preparation
                        // keeps the starting number.
                        _mainPage.TimerVm.NumberRoundCurrent++;
                    }
                    break;
                case TimerType.Preparation:
                    if (minuteCurrent == 0 && secondsCurrent == 0)
                    {
                        // Preparation leads straight into a round without changing the round
                        // number.
                        _mainPage.TimerVm.TimeCurrent = _mainPage.TimerVm.RoundTime;
                        _mainPage.TimerVm.TimerType = TimerType.Round;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only clears IsPlay and swaps the icon. The running loop sees this on its next tick and
        /// stops.
        /// </summary>
        public void Pause()
        {
            _mainPage.TimerVm.IsPlay = false;
            _mainPage.TimerVm.PlayIconSource = Icon.Play;
        }

        /// <summary>
        /// Stops the run and rebuilds the view model from CurrentTimer.
        /// </summary>
        public void Reset()
        {
            _mainPage.TimerVm.IsPlay = false;
            ResetTimerSetting();
        }

        /// <summary>
        /// Sets IsPlay and the pause icon, rebuilds a finished run first, and starts the tick loop
        /// only when none is running.
        /// </summary>
        public void Start()
        {
            _mainPage.TimerVm.IsPlay = true;            
            _mainPage.TimerVm.PlayIconSource = Icon.Pause;

            // A run that finished at 00:00 in the last round is rebuilt first. The new view model
            // needs IsPlay and the icon set again.
            if (_mainPage.TimerVm.TimeCurrent == Time.ZeroTime && _mainPage.TimerVm.RoundCount == _mainPage.TimerVm.NumberRoundCurrent)
            {
                ResetTimerSetting();
                _mainPage.TimerVm.IsPlay = true;
                _mainPage.TimerVm.PlayIconSource = Icon.Pause;
            }

            if (_mainPage.TimerVm.TimerType == TimerType.Preparation)
            {
                _mainPage.TimerVm.TimeTypeColor = Const.Color.PrepareColor;
            }

            // Pressing Start again during a pause, before the next tick, finds IsTimerBegin still
            // true. In that case the existing loop simply keeps ticking.
            if (!_mainPage.IsTimerBegin)
                Device.StartTimer(TimeSpan.FromSeconds(1), OnTimerTick);
        }

        /// <summary>
        /// Opens the setting page in new-timer mode only while fewer than Const.Size.TimerCountMax
        /// timers exist and no setting page is shown. Reset runs once the push call completes.
        /// </summary>
        public async void AddNewTimer()
        {
            if (TimersAll.Count() < Const.Size.TimerCountMax)
            {
                if (!_mainPage.TimerVm.IsSettingPageVisible)
                {
                    _mainPage.TimerVm.IsSettingPageVisible = true;
                    await _mainPage.Navigation.PushModalAsync(new SettingPage(true), true);
                    Reset();
                }
            }
            else
                await _mainPage.DisplayAlert(Res.MESSAGE, string.Format(Res.MESSAGE_TIMER_COUNT_MAX, Const.Size.TimerCountMax), Res.OK);
        }

        public async void SettingClick()
        {
            if (!_mainPage.TimerVm.IsSettingPageVisible)
            {
                // Unlike AddNewTimer, this resets before the page opens.
                Reset();
                _mainPage.TimerVm.IsSettingPageVisible = true;
                await _mainPage.Navigation.PushModalAsync(new SettingPage(false), true);
            }
        }

        public async void SportTypeClick()
        {
            // App.SportTypePickerPage being set acts as the open flag, and the timer is paused
            // before the picker is shown.
            if (App.SportTypePickerPage == null)
            {
                Pause();
                App.SportTypePickerPage = new SportTypePickerPage(_mainPage);
                await _mainPage.Navigation.PushModalAsync(App.SportTypePickerPage, true);
            }
        }
    }
}
