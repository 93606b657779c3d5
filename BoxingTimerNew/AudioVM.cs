/*
 * Represents one sound entry for binding: a display name, a file string, a deletable flag and a
 * background colour. Each setter stores the value and raises PropertyChanged only when the value
 * really changes. BackgroundColor is checked with the Color inequality operator, so assigning an
 * equal colour raises no event.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public partial class AudioVM :INotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (_name!= value) 
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string _file;
        public string File
        {
            get => _file;
            set
            {
                if (_file!= value) 
                {
                    _file = value;
                    OnPropertyChanged("File");
                }
            }
        }

        private bool _isDeletable;
        public bool IsDeletable
        {
            get => _isDeletable;
            set
            {
                if (_isDeletable!= value) 
                {
                    _isDeletable = value;
                    OnPropertyChanged("IsDeletable");
                }
            }
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                if (_backgroundColor != value)
                {
                    _backgroundColor = value;
                    OnPropertyChanged("BackgroundColor");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name. The null-conditional invoke does
        /// nothing while no view has subscribed, so setting properties before binding is harmless.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

    }
}
