/*
 * Backs a dialog for picking a duration with separate minute and second steppers. The constructor
 * takes a time string and a title, and TextHelper.TimeGetInt extracts two integers from that
 * string: index 0 feeds MinStepper and index 1 feeds SecStepper. The constructor also sets the
 * column width for the current orientation, the stepper upper limits from Const.Time, and
 * localised captions from Res. Each stepper setter rewrites its text twin, MinEntry or SecEntry,
 * through TextHelper.TimeAddZero, so the entry fields follow the steppers.
 */
using System.ComponentModel;
using BoxingTimerNew;
using Xamarin.Forms;
namespace BoxingTimerNew
{
    public class TimerPickerViewModel : INotifyPropertyChanged
    {
        public TimerPickerViewModel(string time, string title)
        {
            Title = title;
            // The extracted integers are assigned as they are, with no clamping here.
            // MinStepperMaximum and SecStepperMaximum only publish the limits for binding.
            MinStepper = TextHelper.TimeGetInt(time, 0);
            SecStepper = TextHelper.TimeGetInt(time, 1);
            // The width is chosen once from App.IsLandscapeOrientation; it does not follow a later
            // rotation unless ColWidth is reassigned.
            ColWidth = App.IsLandscapeOrientation ? SizerHelper.ColWidthTimePickerLandscape : SizerHelper.ColWidthTimePickerPort;
            MinStepperMaximum = Const.Time.MinMax;
            SecStepperMaximum = Const.Time.SecMax;
            MinLabelTitle = Res.MIN;
            SecLabelTitle = Res.SEC;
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
                if (_title!= value) 
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }


        private int _minStepperMaximum;
        public int MinStepperMaximum
        {
            get => _minStepperMaximum;
            set
            {
                if (_minStepperMaximum != value)
                {
                    _minStepperMaximum = value;
                    OnPropertyChanged("MinStepperMaximum");
                }
            }
        }


        private int _secStepperMaximum;

        public int SecStepperMaximum
        {
            get => _secStepperMaximum;
            set
            {
                if (_secStepperMaximum != value)
                {
                    _secStepperMaximum = value;
                    OnPropertyChanged("SecStepperMaximum");
                }
            }
        }

        private string _minLabelTitle;

        public string MinLabelTitle
        {
            get => _minLabelTitle;
            set
            {
                if (_minLabelTitle != value)
                {
                    _minLabelTitle = value;
                    OnPropertyChanged("MinLabelTitle");
                }
            }
        }


        private string _secLabelTitle;

        public string SecLabelTitle
        {
            get => _secLabelTitle;
            set
            {
                if (_secLabelTitle != value)
                {
                    _secLabelTitle = value;
                    OnPropertyChanged("SecLabelTitle");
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

        /// <summary>
        /// MinEntry and SecEntry are strings, unlike the integer steppers, and hold the text form
        /// that TextHelper.TimeAddZero produces from them.
        /// </summary>
        private string _minEntry;

        public string MinEntry
        {
            get => _minEntry;
            set
            {
                if (_minEntry != value)
                {
                    _minEntry = value;
                    OnPropertyChanged("MinEntry");
                }
            }
        }

        private string _secEntry;

        public string SecEntry
        {
            get => _secEntry;
            set
            {
                if (_secEntry != value)
                {
                    _secEntry = value;
                    OnPropertyChanged("SecEntry");
                }
            }
        }

        private int _minStepper;

        public int MinStepper
        {
            get => _minStepper;
            // Always raises MinStepper, even for the same value. It also refreshes MinEntry, which
            // raises its own event only if the formatted text differs.
            set
            {
                _minStepper = value;
                MinEntry = TextHelper.TimeAddZero(value);
                OnPropertyChanged("MinStepper");
            }
        }

        private int _secStepper;

        public int SecStepper
        {
            get => _secStepper;
            // Follows the same pattern as MinStepper: the second count drives SecEntry through
            // TextHelper.TimeAddZero, and SecStepper is raised on every assignment.
            set
            {
                _secStepper = value;
                SecEntry = TextHelper.TimeAddZero(value);
                OnPropertyChanged("SecStepper");
            }
        }


        private GridLength _colWidth;

        public GridLength ColWidth
        {
            get => _colWidth;
            set
            {
                // GridLength values are compared by their string forms, so an equal value and unit
                // mean no change and no event.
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
