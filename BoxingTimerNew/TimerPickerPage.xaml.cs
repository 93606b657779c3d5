using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimerPickerPage : ContentPage
    {
        public TimerPickerViewModel TimerPickerViewModel;
        private readonly Entry _entry;

        /// <summary>
        /// The entry supplies the picker's starting text and receives the result when OK is tapped.
        /// </summary>
        public TimerPickerPage(Entry entry, string title)
        {
            this._entry = entry;
            TimerPickerViewModel = new TimerPickerViewModel(_entry.Text, title);
            BindingContext = TimerPickerViewModel;
            InitializeComponent();
        }
        private void OkOnTapped(object sender, EventArgs e)
        {
            // Zero minutes and zero seconds are not allowed, so seconds are raised to one.
            if (TimerPickerViewModel.SecStepper == 0 && TimerPickerViewModel.MinStepper == 0)
            {
                TimerPickerViewModel.SecStepper = 1;
            }

            // Minutes and seconds are written back joined by a colon, so "3" and "05" give "3:05".
            _entry.Text = TimerPickerViewModel.MinEntry + ":" + TimerPickerViewModel.SecEntry;
            CancelTapped();
        }
        private void CancelOnTapped(object sender, EventArgs e)
        {
            CancelTapped();
        }

        public async void CancelTapped()
        {
            // Clears the app-wide pop-up flag and page reference before the modal page is popped.
            App.IsPopUp = false;
            App.TimerPicPage = null;
            await Navigation.PopModalAsync();
        }
    }
}
