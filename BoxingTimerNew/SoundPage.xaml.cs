/*
 * A modal page lets the user pick a sound name for the Entry it was opened with. It lists Audio
 * rows from the database as AudioVM items and marks the chosen one by swapping background colors.
 * Adding a sound loads a file through FileHelper, inserts it and appends it to the list. Deleting
 * asks for confirmation and then removes the list item, the database row and the file. OK writes
 * the chosen name back to the Entry and closes the page, while Cancel closes it without writing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BoxingTimerNew.Const;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace BoxingTimerNew  {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundPage {
        private readonly Entry _entry;
        private string _nameSound;
        private readonly Color _colorSelected;
        private readonly Color _colorNotSelected;

        private readonly AudioPageVM _audioPageVm;

        public SoundPage(Entry entry) {

            _colorSelected = (Color) Application.Current.Resources["Blue"];
            _colorNotSelected = Color.Transparent;

            _entry = entry;
            InitializeComponent();

            _audioPageVm =
                new AudioPageVM() {
                    Sounds = AutoMapperConfig.Mapper.Map<List<AudioVM>>(App.Database.Table<Audio>())
                };
            // The view model must exist before this call because SelectSound reads its Sounds;
            // passing false keeps the sound from playing when the page opens.
            SelectSound(_entry.Text, false);
            BindingContext = _audioPageVm;
            Title.Text = Res.SELECT_SOUND;
            ButOk.Text = Res.OK;
            ButCancel.Text = Res.CANCEL;

            VisibleButAdd();

            // The scroll waits 0.01 s so the repeater's rows can be built; GotoElement returns
            // false, so the timer fires only once.
            Device.StartTimer(TimeSpan.FromSeconds(0.01), GotoElement);
        }

        /// <summary>
        /// The selection is known only by background color: any highlighted item is cleared first.
        /// If no item has the given name, nothing is highlighted, but _nameSound still takes the
        /// name.
        /// </summary>
        private void SelectSound(string nameSound, bool isPlay = true) {

            _nameSound = nameSound;

            var select = _audioPageVm.Sounds.FirstOrDefault(p => p.BackgroundColor == _colorSelected);
            if(select != null)
                select.BackgroundColor = _colorNotSelected;

            var item = _audioPageVm.Sounds?.FirstOrDefault(p => p.Name == _nameSound);
            if(item != null) {
                item.BackgroundColor = _colorSelected;
            }

            if(item?.File != null && isPlay) {
                App.NativeHelper.PlayAudioFile(item.File);
            }
            
        }
        bool GotoElement() {
            // Each child of Repeator is cast to Grid, and the label whose text equals the selected
            // name is the one scrolled into view.
            var label = Repeator.Children.SelectMany(p => ((Grid)p).Children.OfType<Label>()).FirstOrDefault(l => l.Text == _nameSound);
            if(label != null) {
                ScrollSound.ScrollToAsync(label, ScrollToPosition.Center, true);
            }
            return false;
        }
        void Sound_OnTapped(object sender, EventArgs e) {
            SelectSound((string)((TappedEventArgs)e).Parameter);
        }

        async void ButAdd_OnTapped(object sender, EventArgs e) {
            await AddSound();
            VisibleButAdd();
        }

        void VisibleButAdd() {
            // The add button stays available only while there are fewer than CountMax sounds.
            _audioPageVm.IsAddable = _audioPageVm.Sounds.Count < Const.Audio.CountMax;
        }

        async Task AddSound() {
            var (name, file)  = await FileHelper.Load(Const.Path.Sound, Const.Audio.FileExtentions, _audioPageVm.Sounds.Select(p=>p.Name).ToArray(), true);

            if(!String.IsNullOrEmpty(name)) {
                var item = new Audio() { Name = name, File = file };
                App.Database.Insert(item);

                // A new list is built and assigned, not the existing one changed in place.
                List<AudioVM> items = new List<AudioVM>(_audioPageVm.Sounds) {
                    AutoMapperConfig.Mapper.Map<AudioVM>(item)
                };
                // If the list goes over CountMax, the first entry is dropped from the displayed
                // list.
                if(items.Count > Const.Audio.CountMax)
                    items.RemoveAt(0);
                _audioPageVm.Sounds = items;
                SelectSound(item.Name, false);

            }
        }

        async void Delete_OnTapped(object sender, EventArgs e) {
            if(await DisplayAlert(Res.CONFIRM, Res.MESSAGE_CONFIRM_DELETE, Res.YES, Res.NO)) {
                var name = (string)((TappedEventArgs)e).Parameter;

                var item = App.Database.Table<Audio>().FirstOrDefault(p => p.Name == name);
                List<AudioVM> items = new List<AudioVM>(_audioPageVm.Sounds);
                var select = items.FirstOrDefault(p => p.Name == name);
                if(item != null && select != null) {
                    App.Database.Delete(item);
                                        
                    items.Remove(select);
                    _audioPageVm.Sounds = items;
                    // When the deleted sound was the one selected, the selection falls back to the
                    // first non-deletable sound and plays it; First throws if there is no such
                    // sound.
                    if(name == _nameSound) SelectSound(items.First(p => !p.IsDeletable).Name);

                    // Errors from deleting the file are ignored; by this point the database row is
                    // already gone.
                    try {
                        System.IO.File.Delete(item.File);
                    } catch {
                    }
                    VisibleButAdd();
                }
            }
        }
        void Ok_OnTapped(object sender, EventArgs e) {
            _entry.Text = _nameSound;
            CancelTapped();
        }
        void Cancel_OnTapped(object sender, EventArgs e) {
            CancelTapped();
        }

        /// <summary>
        /// The App-level popup flags are cleared before the modal page is popped.
        /// </summary>
        public async void CancelTapped() {
            App.IsPopUp = false;
            App.SoundPage = null;
            await Navigation.PopModalAsync();
        }

    }
}
