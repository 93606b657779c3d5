/*
 * Holds the state for choosing a timer: a list of TimerPickerVM entries and an IsAddable flag,
 * both exposed with change notification for bindings. Timers is compared by reference, so adding
 * or removing items inside the same list raises no event. Assign a new list to make bound views
 * refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class SportTypePickerVM :INotifyPropertyChanged
    {
        private List<TimerPickerVM> _timers;
        public List<TimerPickerVM> Timers
        {
            get => _timers;
            set
            {
                if (_timers!= value) 
                {
                    _timers = value;
                    OnPropertyChanged("Timers");
                }
            }
        }

        private bool _isAddable;
        public bool IsAddable
        {
            get => _isAddable;
            set
            {
                if (_isAddable!= value) 
                {
                    _isAddable = value;
                    OnPropertyChanged("IsAddable");
                }
            }
        }

        #region Event
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
        #endregion

    }
}
