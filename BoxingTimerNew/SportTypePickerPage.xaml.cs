/*
 * Shows a modal list of every saved timer so the user can switch the main page's current timer or
 * start adding a new one. The constructor loads all timers from the database, binds them as view
 * models, highlights the current one and schedules a single scroll to it. Each way off the page
 * goes through Cancel, which clears the app's pop-up state before popping the modal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BoxingTimerNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SportTypePickerPage : ContentPage
    {
        private readonly MainPage _mainPage;
        private readonly SportTypePickerVM _sportTypePickerVm;
        private readonly List<Timer> _allTimers;
        private readonly Color _colorSelected;

        public SportTypePickerPage(MainPage mainPage)
        {
            _colorSelected = (Color)Application.Current.Resources["Blue"];

            InitializeComponent();

            // The raw rows are kept so a selection can hand the main page a Timer entity rather
            // than a view model.
            _allTimers = App.Database.Table<Timer>().ToList();
            _sportTypePickerVm = new SportTypePickerVM
            {
                Timers = AutoMapperConfig.Mapper.Map<List<TimerPickerVM>>(_allTimers)
            };
            BindingContext = _sportTypePickerVm;

            Title.Text = Res.SPORT_TYPE_PICKER_TITLE;
            ButOk.Text = Res.ADD;
            ButCancel.Text = Res.CANCEL;

            VisibleButAdd();

            // Must be set before the highlight below, which reads the main page's current timer;
            // First throws if that timer's id is not in the loaded list.
            _mainPage = mainPage;

            _sportTypePickerVm.Timers.First(p => p.Id == _mainPage.TimerHelper.CurrentTimer.Id).BackgroundColor = _colorSelected;

            // The short delay lets the list render before scrolling.
            Device.StartTimer(TimeSpan.FromSeconds(0.01), GotoElement);
        }

        private void SelectTimer(int timerId)
        {
            // The id comes from the tapped row's gesture parameter and must exist in the list
            // loaded at construction.
            _mainPage.TimerHelper.CurrentTimer = _allTimers.First(p => p.Id == timerId);
            _mainPage.TimerHelper.Reset();

            Cancel();
        }

        private bool GotoElement()
        {
            // Every child of Repeator is cast to Grid, so any other child type throws; rows are
            // matched by title, so with duplicate titles the first wins.
            var find = Repeator.Children
                .SelectMany(p => ((Grid)p).Children.OfType<Label>())
                .FirstOrDefault(l => l.Text == _mainPage.TimerHelper.CurrentTimer.Title);

            if (find != null)
            {
                ScrollSound.ScrollToAsync(find, ScrollToPosition.Center, true);
            }

            // Returning false stops Device.StartTimer from repeating, so this runs once.
            return false;
        }

        private void Timer_OnTapped(object sender, EventArgs e)
        {
            SelectTimer((int)((TappedEventArgs)e).Parameter);
        }

        private void ButAdd_OnTapped(object sender, EventArgs e)
        {
            Cancel();
            _mainPage.TimerHelper.AddNewTimer();
        }

        private void VisibleButAdd()
        {
            // With the maximum at 10, nine timers allow adding and ten hide the button.
            _sportTypePickerVm.IsAddable = _sportTypePickerVm.Timers.Count < Const.Size.TimerCountMax;
        }

        private void Cancel_OnTapped(object sender, EventArgs e)
        {
            CancelTapped();
        }

        public void CancelTapped()
        {
            Cancel();
        }

        private async void Cancel()
        {
            App.IsPopUp = false;
            App.SportTypePickerPage = null;

            await Navigation.PopModalAsync();
        }
    }
}
