/*
 * Drives the timer settings screen: a left panel lists every saved timer as a tappable button, and
 * the right panel edits the current timer through a bound TimerSettingsViewModel. Adding,
 * switching, leaving and deleting all first write the view model back into the database row whose
 * Id matches _mainPage.TimerHelper.CurrentTimer, and only then move CurrentTimer. That order
 * matters, because the view model is rebuilt from _mainPage after every switch and unsaved edits
 * would otherwise be dropped. Picker and sound pages are opened modally, guarded by App.IsPopUp
 * and by _mesTask, which holds the last validation alert.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BoxingTimerNew.Const;
using Xamarin.Forms;
using SQLite;
using Color = Xamarin.Forms.Color;

namespace BoxingTimerNew
{
    public partial class SettingPage
    {
        /// <summary>
        /// The whole view model is replaced on every switch, add or delete, so BindingContext must
        /// be reassigned each time or the page keeps showing the old instance.
        /// </summary>
        public TimerSettingsViewModel TimerSetViewModel;
        /// <summary>
        /// Static, so the entry last sent to the sound page is shared by every instance of this
        /// page.
        /// </summary>
        private static Entry _entrySoundCurrent;
        /// <summary>
        /// Holds the alert shown by name validation; while that alert's task is still
        /// WaitingForActivation (not yet answered), the tap and focus handlers ignore input.
        /// </summary>
        private Task _mesTask;

        /// <summary>
        /// The highlighted button of the current timer; ChangeTimer clears its style before moving
        /// the highlight.
        /// </summary>
        public StackLayout StackLayoutCurrent;

        /// <summary>
        /// Captured once at construction; the cast throws if the application's main page is not a
        /// MainPage.
        /// </summary>
        private readonly MainPage _mainPage = (MainPage)(Application.Current.MainPage);

        /// <summary>
        /// AddTimer runs before the view model is built, so when isAdd is true the new view model
        /// and the highlighted button belong to the freshly inserted timer.
        /// </summary>
        public SettingPage(bool isAdd = false)
        {
            App.SetPage = this;
            InitializeComponent();

            if (isAdd)
                AddTimer();

            TimerSetViewModel = new TimerSettingsViewModel(_mainPage);
            LoadTimers();
            LoadLeftPanelSettings();

            BindingContext = TimerSetViewModel;

            GotoElementTimer();
        }

        #region -------------- Selection timer ---------------
        /// <summary>
        /// Rebuilds the list: child 0 is always the "add new" button, with no id label, and each
        /// timer button follows in TimersAll order. FindPreviousStackLayout relies on this layout.
        /// </summary>
        private void LoadTimers()
        {
            LeftButs.Children.Clear();

            AddButton();

            foreach (var timer in _mainPage.TimerHelper.TimersAll)
                AddButton(timer);
        }

        /// <summary>
        /// A null timer builds the red "add new" button, wired to AddTimer_Tapped; any other timer
        /// builds a selection button wired to ChangeTimer_Tapped.
        /// </summary>
        private void AddButton(Timer timer = null)
        {
            var stackLayout = new StackLayout();

            var gr = new TapGestureRecognizer();
            if (timer != null)
                gr.Tapped += ChangeTimer_Tapped;
            else
                gr.Tapped += AddTimer_Tapped;

            stackLayout.GestureRecognizers.Add(gr);

            var labelName = new Label
            {
                Style = (Style)Resources["NameSport"],
                Text = timer != null ? timer.Title : Res.ADD_NEW_TIMER
            };
            if (timer == null)
                labelName.TextColor = (Color)Application.Current.Resources["Red"];

            var boxView = new BoxView
            {
                Style = (Style)Resources["LineWhite"]
            };

            // Marks the button whose timer Id matches CurrentTimer; if none matches,
            // StackLayoutCurrent keeps its previous value.
            if (timer != null && _mainPage.TimerHelper.CurrentTimer.Id == timer.Id)
            {
                StackLayoutCurrent = stackLayout;
                stackLayout.Style = (Style)Resources["ButIn"];
            }

            stackLayout.Children.Add(labelName);

            if (timer != null)
            {
                // The invisible label carries the Id, which ChangeTimer and
                // FindPreviousStackLayout read back by searching for the child with IsVisible
                // false.
                var labelId = new Label
                {
                    Text = timer.Id.ToString(),
                    IsVisible = false
                };
                stackLayout.Children.Add(labelId);
            }

            stackLayout.Children.Add(boxView);

            LeftButs.Children.Add(stackLayout);
        }

        /// <summary>
        /// Does nothing until the view model exists; the panel is shown on big screens or in
        /// landscape, and otherwise its column width is collapsed to 0.
        /// </summary>
        public void LoadLeftPanelSettings()
        {
            if (TimerSetViewModel != null)
            {
                if (SizerHelper.IsBigScreen || App.IsLandscapeOrientation)
                {
                    TimerSetViewModel.ColWidthLeftPanel = Const.Size.ColWidthLeftPanelSetting;
                    TimerSetViewModel.LeftPanelVisible = true;
                }
                else
                {
                    TimerSetViewModel.ColWidthLeftPanel = 0;
                    TimerSetViewModel.LeftPanelVisible = false;
                }
            }
        }

        public void GotoElementTimer()
        {
            // Schedules GotoElement once after a 10 ms delay, so the scroll runs after the caller
            // that rebuilt the buttons has returned.
            Device.StartTimer(TimeSpan.FromSeconds(0.01), GotoElement);
        }

        private bool GotoElement()
        {
            // Returning false stops Device.StartTimer from repeating the callback.
            LeftPanel.ScrollToAsync(StackLayoutCurrent, ScrollToPosition.Center, true);

            return false;
        }

        private void ChangeTimer_Tapped(object sender, EventArgs e)
        {
            ChangeTimer((StackLayout)sender);
        }

        private void AddTimer_Tapped(object sender, EventArgs e)
        {
            // The open timer is saved first, under the same duplicate-title rule as ChangeTimer.
            if (TimerSetViewModel.TimerTitle != _mainPage.TimerHelper.CurrentTimer.Title &&
                _mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Title == TimerSetViewModel.TimerTitle) != null)
                return;
            SaveTimerChanges();
            AddTimer();
            TimerSetViewModel = new TimerSettingsViewModel(_mainPage);
            LoadLeftPanelSettings();
            BindingContext = TimerSetViewModel;
            LoadTimers();
            GotoElementTimer();
            GotoRightPanelStart();
        }

        /// <summary>
        /// Switches only if the edited title is unchanged or not used by any timer. For example,
        /// with the current timer titled "A" and "B" existing, typing "B" makes the tap do nothing,
        /// with no message.
        /// </summary>
        private void ChangeTimer(StackLayout stackLayout)
        {
            if (TimerSetViewModel.TimerTitle == _mainPage.TimerHelper.CurrentTimer.Title ||
                _mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Title == TimerSetViewModel.TimerTitle) == null)
            {
                SaveTimerChanges();

                // StackLayoutCurrent must already be set by AddButton; the old highlight is
                // removed before the tapped button takes it.
                StackLayoutCurrent.Style = null;
                stackLayout.Style = (Style)Resources["ButIn"];
                StackLayoutCurrent = stackLayout;


                var labelId = (Label)stackLayout.Children.First(p => p.IsVisible == false);

                // Looks up the Id from the hidden label; if no timer has that Id, CurrentTimer
                // becomes null.
                var timer = _mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Id == int.Parse(labelId.Text));

                _mainPage.TimerHelper.CurrentTimer = timer;
                // Gives the main page a fresh TimerViewModel for the new current timer, so the
                // main screen follows the switch.
                _mainPage.TimerVm = new TimerViewModel(_mainPage.TimerHelper.CurrentTimer);
                _mainPage.BindingContext = _mainPage.TimerVm;

                TimerSetViewModel = new TimerSettingsViewModel(_mainPage);
                LoadLeftPanelSettings();
                BindingContext = TimerSetViewModel;
                GotoRightPanelStart();
            }
        }

        private void GotoRightPanelStart()
        {
            // Scrolls the editor back to its first child after the bound timer changes.
            RightPanel.ScrollToAsync(RightPanelContent.Children.First(), ScrollToPosition.Start, true);
        }

        #endregion

        #region -------------- Add timer ---------------
        private void AddTimer()
        {
            // A new timer copies its times, round count and audio settings from the first preset
            // in Dictionary.TimersDic.
            var initTimer = Dictionary.TimersDic.FirstOrDefault();

            var timer = new Timer
            {
                Title = GetNewTimerName(),
                RoundTime = initTimer.RoundTime,
                RestTime = initTimer.RestTime,
                PreparationTime = initTimer.PreparationTime,
                RoundCount = initTimer.RoundCount,

                IsStartRoundAudio = initTimer.IsStartRoundAudio,
                StartRoundAudioName = initTimer.StartRoundAudioName,
                IsStopRoundAudio = initTimer.IsStopRoundAudio,
                StopRoundAudioName = initTimer.StopRoundAudioName,
                IsBeforeStopRoundAudio = initTimer.IsBeforeStopRoundAudio,
                BeforeStopRoundAudioName = initTimer.BeforeStopRoundAudioName,
            };

            // Later lookups by CurrentTimer.Id, such as in SaveTimerChanges, depend on Insert
            // having given this object its Id.
            App.Database.Insert(timer);
            _mainPage.TimerHelper.CurrentTimer = timer;
            _mainPage.TimerHelper.TimersAll = App.Database.Table<Timer>();
        }

        /// <summary>
        /// Picks the lowest free number; with "&lt;name&gt; 1" and "&lt;name&gt; 3" taken it
        /// returns "&lt;name&gt; 2". It reads TimersAll as it was before the insert in AddTimer.
        /// </summary>
        private string GetNewTimerName()
        {
            int i = 1;
            var newName = $"{Res.TITLE_MY_TIMER} {i}";
            while (_mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Title == newName) != null)
            {
                i++;
                newName = $"{Res.TITLE_MY_TIMER} {i}";
            }

            return newName;
        }
        #endregion

        #region -------------- Buttons ---------------
        /// <summary>
        /// Uses the same duplicate-title rule as ChangeTimer; if the title clashes, the page stays
        /// open and nothing is saved.
        /// </summary>
        public async void BackButtonTapped()
        {
            if (TimerSetViewModel.TimerTitle == _mainPage.TimerHelper.CurrentTimer.Title ||
                _mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Title == TimerSetViewModel.TimerTitle) == null)
            {
                SaveTimerChanges();

                _mainPage.TimerHelper.ResetTimerSetting();

                _mainPage.TimerVm.IsSettingPageVisible = false;
                await Navigation.PopModalAsync();
            }
        }

        private void BackOnTapped(object sender, EventArgs e)
        {
            BackButtonTapped();
        }

        /// <summary>
        /// Only rewrites view model values, not the title. They reach the database later, when
        /// SaveTimerChanges runs on switch, add or back.
        /// </summary>
        private async void ResetOnTapped(object sender, EventArgs e)
        {
            if (_mesTask == null || _mesTask.Status != TaskStatus.WaitingForActivation)
            {
                bool answer = await DisplayAlert(Res.CONFIRM, Res.MESSAGE_CONFIRM_RESET, Res.YES, Res.NO);
                if (answer)
                {
                    // Prefers the preset whose title equals the current timer's title, and falls
                    // back to the first preset for user-named timers.
                    var initTimer = Dictionary.TimersDic.FirstOrDefault(p => p.Title == _mainPage.TimerHelper.CurrentTimer.Title) ??
                                    Dictionary.TimersDic.FirstOrDefault();
                    
                    TimerSetViewModel.RoundTime = initTimer.RoundTime;
                    TimerSetViewModel.RestTime = initTimer.RestTime;
                    TimerSetViewModel.PreparationTime = initTimer.PreparationTime;
                    TimerSetViewModel.RoundCount = initTimer.RoundCount;

                    TimerSetViewModel.StartRoundAudioName = initTimer.StartRoundAudioName;
                    TimerSetViewModel.IsStartRoundAudio = initTimer.IsStartRoundAudio;
                    TimerSetViewModel.StopRoundAudioName = initTimer.StopRoundAudioName;
                    TimerSetViewModel.IsStopRoundAudio = initTimer.IsStopRoundAudio;
                    TimerSetViewModel.BeforeStopRoundAudioName = initTimer.BeforeStopRoundAudioName;
                    TimerSetViewModel.IsBeforeStopRoundAudio = initTimer.IsBeforeStopRoundAudio;
                }
            }
        }

        /// <summary>
        /// Copies every edited value from the view model onto a freshly read database row for
        /// CurrentTimer's Id and updates it.
        /// </summary>
        private void SaveTimerChanges()
        {
            var timer = App.Database.Table<Timer>().FirstOrDefault(p => p.Id == _mainPage.TimerHelper.CurrentTimer.Id);
            timer.Title = TimerSetViewModel.TimerTitle;
            timer.RoundTime = TimerSetViewModel.RoundTime;
            timer.RestTime = TimerSetViewModel.RestTime;
            timer.PreparationTime = TimerSetViewModel.PreparationTime;
            timer.RoundCount = TimerSetViewModel.RoundCount;

            timer.StartRoundAudioName = TimerSetViewModel.StartRoundAudioName;
            timer.IsStartRoundAudio = TimerSetViewModel.IsStartRoundAudio;
            timer.StopRoundAudioName = TimerSetViewModel.StopRoundAudioName;
            timer.IsStopRoundAudio = TimerSetViewModel.IsStopRoundAudio;
            timer.BeforeStopRoundAudioName = TimerSetViewModel.BeforeStopRoundAudioName;
            timer.IsBeforeStopRoundAudio = TimerSetViewModel.IsBeforeStopRoundAudio;

            App.Database.Update(timer);
            // Replaces CurrentTimer with the updated row and re-reads TimersAll, so title checks
            // see the saved title.
            _mainPage.TimerHelper.CurrentTimer = timer;
            _mainPage.TimerHelper.TimersAll = App.Database.Table<Timer>();
        }

        private async void EntryTimeOnTapped(object sender, EventArgs e)
        {
            var currentEntry = (Entry)sender;

            // Unfocusing keeps the keyboard from editing the value directly; the picker page sets
            // it instead.
            currentEntry.Unfocus();

            if (_mesTask == null || _mesTask.Status != TaskStatus.WaitingForActivation)
            {
                if (!App.IsPopUp)
                {
                    App.IsPopUp = true;

                    // The picker title is the first Label beside the entry in its StackLayout
                    // parent; if none is found, null is passed.
                    var labelTitle = (Label)((StackLayout)currentEntry.Parent)?.Children.FirstOrDefault(p => p.GetType() == typeof(Label));


                    App.TimerPicPage = new TimerPickerPage(currentEntry, labelTitle?.Text);

                    await Navigation.PushModalAsync(App.TimerPicPage, true);
                }
            }
        }

        private async void EntryRoundCountOnTapped(object sender, EventArgs e)
        {
            var currentEntry = (Entry)sender;

            currentEntry.Unfocus();

            if (_mesTask == null || _mesTask.Status != TaskStatus.WaitingForActivation)
            {
                if (!App.IsPopUp)
                {
                    // Set before the push so a second tap cannot open another picker while this
                    // one is opening.
                    App.IsPopUp = true;

                    App.NumPickerPage = new NumberPickerPage(currentEntry, Res.ROUND_COUNT, Const.Size.RoundCountMin, Const.Size.RoundCountMax);

                    await Navigation.PushModalAsync(App.NumPickerPage, true);
                }
            }
        }

        private void TimerNameEntry_Unfocused(object sender, FocusEventArgs e)
        {
            var entry = (Entry)sender;

            // An empty or blank name is never kept: it reverts to the current timer's saved title.
            if (!string.IsNullOrWhiteSpace(entry.Text))
            {
                // Works on the trimmed text; the length test below also uses the trimmed text, not
                // the cut title.
                entry.Text = entry.Text?.Trim();
                var title = entry.Text.Length > Const.Size.TimerNameMaxLength ? entry.Text.Substring(0, Const.Size.TimerNameMaxLength) : entry.Text;

                // A name taken by another timer, also once cut, is rejected and reverts; names longer
                // than 16 characters are cut, so "Very Long Timer Name" becomes "Very Long Timer ".
                if (title != _mainPage.TimerHelper.CurrentTimer.Title &&
                    _mainPage.TimerHelper.TimersAll.FirstOrDefault(p => p.Title == title) != null)
                {
                    // Storing the alert task in _mesTask makes the other handlers ignore taps
                    // until the alert is dismissed.
                    _mesTask = DisplayAlert(Res.MESSAGE, string.Format(Res.MESSAGE_NAME_TIMER_FOUND, title), Res.OK);
                    entry.Text = _mainPage.TimerHelper.CurrentTimer.Title;
                }
                else
                    if (entry.Text.Length > Const.Size.TimerNameMaxLength)
                    {
                        entry.Text = title;
                        _mesTask = DisplayAlert(Res.MESSAGE, string.Format(Res.MESSAGE_MAX_LENGTH_TIMER_NAME, Const.Size.TimerNameMaxLength), Res.OK);
                    }
            }
            else
            {
                entry.Text = _mainPage.TimerHelper.CurrentTimer.Title;
            }


        }

        /// <summary>
        /// Uses the focus event as a tap: the entry is remembered, unfocused, and handed to the
        /// sound page, which picks the file name.
        /// </summary>
        private async void Entry_Sound_Focused(object sender, FocusEventArgs e)
        {
            _entrySoundCurrent = (Entry)sender;

            _entrySoundCurrent.Unfocus();

            if (_mesTask == null || _mesTask.Status != TaskStatus.WaitingForActivation)
            {
                if (!App.IsPopUp)
                {
                    App.IsPopUp = true;

                    App.SoundPage = new SoundPage(_entrySoundCurrent);

                    await Navigation.PushModalAsync(App.SoundPage, true);
                }
            }
        }
        #endregion

        #region -------------- Del timer ---------------
        /// <summary>
        /// After a confirmed delete, a visible left panel reloads and selects the timer before the
        /// deleted one; otherwise the page closes without saving edits.
        /// </summary>
        private async void DelOnTapped(object sender, EventArgs e)
        {
            if (_mesTask == null || _mesTask.Status != TaskStatus.WaitingForActivation)
            {
                bool answer = await DisplayAlert(Res.CONFIRM, string.Format(Res.MESSAGE_CONFIRM_DELETE_TIMER, _mainPage.TimerHelper.CurrentTimer.Title), Res.YES, Res.NO);
                if (answer)
                {
                    // A table query is evaluated when it is enumerated, so the neighbour search
                    // runs before the delete and FirstOrDefault after the delete sees the
                    // remaining rows.
                    var allTimers = App.Database.Table<Timer>();

                    var thisTimer = allTimers.FirstOrDefault(p => p.Id == _mainPage.TimerHelper.CurrentTimer.Id);
                    // Takes the timer listed just before the one being deleted, in table order; if
                    // the deleted timer is first, this is null and the first row left is opened.
                    var previousTimer = allTimers.TakeWhile(x => x.Id != thisTimer.Id).LastOrDefault();

                    App.Database.Delete(thisTimer);
                    // CurrentTimer briefly points at the first remaining row, so the rebuilt view
                    // model and ChangeTimer's save act on a row that still exists.
                    _mainPage.TimerHelper.CurrentTimer = allTimers.FirstOrDefault();


                    if (TimerSetViewModel.LeftPanelVisible)
                    {
                        TimerSetViewModel = new TimerSettingsViewModel(_mainPage);

                        LoadTimers();

                        // Passes 0 when the deleted timer had no predecessor.
                        var stackLayout = FindPreviousStackLayout(previousTimer?.Id ?? 0);
                        ChangeTimer(stackLayout);

                        GotoElementTimer();
                    }
                    else
                    {
                        _mainPage.TimerHelper.ResetTimerSetting();
                        _mainPage.TimerVm.IsSettingPageVisible = false;
                        await Navigation.PopModalAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Walks timer buttons from index 1, skipping the "add new" button, and matches the Id in
        /// each hidden label. If it runs past the last button without a match, it returns the first
        /// timer button, LeftButs.Children[1].
        /// </summary>
        private StackLayout FindPreviousStackLayout(int idPreviousTimer)
        {
            StackLayout previousStackLayout = null;

            int i = 0;
            while (previousStackLayout == null)
            {
                i++;

                var stackLayout = (StackLayout)LeftButs.Children.Skip(i).FirstOrDefault();

                if (stackLayout == null) //если не нашло, то выбрать первый stackLayout
                {
                    previousStackLayout = (StackLayout)LeftButs.Children[1];
                    continue;
                }
                
                var label = (Label)stackLayout.Children.FirstOrDefault(p => p.IsVisible == false);
                if (label != null && int.Parse(label.Text) == idPreviousTimer)
                    previousStackLayout = stackLayout;
            }

            return previousStackLayout;
        }
        #endregion
    }
}
