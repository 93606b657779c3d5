/*
 * Backs a dialog that lets the user choose a whole number with a stepper between a minimum and a
 * maximum. The constructor parses the starting text and clamps it into range. It then picks a
 * column width for the current orientation and loads localised OK and Cancel captions from Res.
 * NumberStepper is the driving value: each assignment mirrors it into NumberEntry, so the two
 * bound fields stay equal. Every property raises PropertyChanged for bindings.
 */
using System;
using System.ComponentModel;
using BoxingTimerNew;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BoxingTimerNew
{
    public class NumberPickerViewModel : INotifyPropertyChanged
    {
        public NumberPickerViewModel(string number, string title, int numberMin, int numberMax)
        {
            Title = title;
            // Int32.Parse throws FormatException on non-numeric text and OverflowException for
            // values outside the int range, so the caller must pass a valid integer string.
            NumberStepper = Int32.Parse(number);
            // Clamping uses the parameters, not the limit properties set below. For example, with
            // a range of 1..12 the text "15" becomes 12 and "0" becomes 1; "7" is kept.
            if (NumberStepper > numberMax)
                NumberStepper = numberMax;
            else if (NumberStepper < numberMin)
                NumberStepper = numberMin;
            // The width is chosen once from App.IsLandscapeOrientation; a later rotation has no
            // effect unless ColWidth is reassigned.
            ColWidth = App.IsLandscapeOrientation ? SizerHelper.ColWidthTimePickerLandscape : SizerHelper.ColWidthTimePickerPort;
            NumberStepperMinimum = numberMin;
            NumberStepperMaximum = numberMax;
            OkLabelTitle = Res.OK;
            CancelLabelTitle = Res.CANCEL;
        }

        #region Property      
        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }


        private int _numberStepperMinimum;

        public int NumberStepperMinimum
        {
            get => _numberStepperMinimum;
            set
            {
                if (_numberStepperMinimum != value)
                {
                    _numberStepperMinimum = value;
                    OnPropertyChanged("NumberStepperMinimum");
                }
            }
        }


        private int _numberStepperMaximum;

        public int NumberStepperMaximum
        {
            get => _numberStepperMaximum;
            set
            {
                if (_numberStepperMaximum != value)
                {
                    _numberStepperMaximum = value;
                    OnPropertyChanged("NumberStepperMaximum");
                }
            }
        }


        private string _okLabelTitle;

        public string OkLabelTitle
        {
            get => _okLabelTitle;
            set
            {
                if (_okLabelTitle != value)
                {
                    _okLabelTitle = value;
                    OnPropertyChanged("OkLabelTitle");
                }
            }
        }


        private string _cancelLabelTitle;

        public string CancelLabelTitle
        {
            get => _cancelLabelTitle;
            set
            {
                if (_cancelLabelTitle != value)
                {
                    _cancelLabelTitle = value;
                    OnPropertyChanged("CancelLabelTitle");
                }
            }
        }

        private int _numberEntry;

        public int NumberEntry
        {
            get => _numberEntry;
            set
            {
                if (_numberEntry != value)
                {
                    _numberEntry = value;
                    OnPropertyChanged("NumberEntry");
                }
            }
        }

        private int _numberStepper;

        public int NumberStepper
        {
            get => _numberStepper;
            // There is no equality guard, so every assignment raises NumberStepper. NumberEntry
            // raises its own event only when its value actually changes.
            set
            {
                _numberStepper = value;
                NumberEntry = value;
                OnPropertyChanged("NumberStepper");
            }
        }


        private GridLength _colWidth;

        public GridLength ColWidth
        {
            get => _colWidth;
            set
            {
                // GridLength values are compared through their string forms, so an equal value and
                // unit count as no change and raise no event.
                if (_colWidth.ToString() != value.ToString())
                {
                    _colWidth = value;
                    OnPropertyChanged("ColWidth");
                }
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
