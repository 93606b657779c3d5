/*
 * Holds the state for a page listing sounds: a list of AudioVM items and an IsAddable flag, both
 * raising PropertyChanged so bound views refresh. A setter notifies only when the new value
 * differs. Sounds is compared by reference, so editing the existing list in place raises nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public class AudioPageVM :INotifyPropertyChanged
    {
        private List<AudioVM> _sounds;
        public List<AudioVM> Sounds
        {
            get => _sounds;
            set
            {
                if (_sounds!= value) 
                {
                    _sounds = value;
                    OnPropertyChanged("Sounds");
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

    }
}
