/*
 * Modal page that edits an Entry's number: it seeds a view model from the entry's text and bounds,
 * writes the chosen number back on OK, and closes on OK or Cancel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
#pragma warning disable SA1300 // ElementMustBeginWithUpperCaseLetter
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NumberPickerPage
    {
        public NumberPickerViewModel NumberPickerViewModel;
        private readonly Entry _entry;

        public NumberPickerPage(Entry entry, string title, int numberMin, int numberMax)
        {
            this._entry = entry;
            this.NumberPickerViewModel = new NumberPickerViewModel(this._entry.Text, title, numberMin, numberMax);
            // Set before InitializeComponent so the XAML bindings resolve against this view model.
            this.BindingContext = this.NumberPickerViewModel;
            this.InitializeComponent();
        }

        private void OkOnTapped(object sender, EventArgs e)
        {
            // Writes back only on OK; Cancel leaves the entry unchanged.
            this._entry.Text = this.NumberPickerViewModel.NumberEntry.ToString();
            this.CancelTapped();
        }

        private void CancelOnTapped(object sender, EventArgs e)
        {
            this.CancelTapped();
        }

        /// <summary>
        /// Clears the shared App pop-up flags before popping the modal; async void, so callers
        /// don't wait for the pop.
        /// </summary>
        public async void CancelTapped()
        {
            App.IsPopUp = false;
            App.NumPickerPage = null;
            await this.Navigation.PopModalAsync();
        }
    }
#pragma warning restore SA1300 // ElementMustBeginWithUpperCaseLetter
}
