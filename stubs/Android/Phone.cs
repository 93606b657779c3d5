// Stand-in for the Android device: it starts the activity as Android does (OnCreate, then
// OnStart), runs one main thread (input, posted actions, timers), shows the top page as text and
// takes one typed command a line. The launcher (stubs/Launcher) and the tests start it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content.Res;
using Android.Views;
using Plugin.FilePicker;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Activity = Android.App.Activity;
using Application = Xamarin.Forms.Application;
using View = Xamarin.Forms.View;
using Switch = Xamarin.Forms.Switch;

namespace Stubs
{
    public class Phone
    {
        private readonly object _lock = new object();
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly List<(TimeSpan due, TimeSpan interval, Func<bool> callback, long order)> _timers = new List<(TimeSpan, TimeSpan, Func<bool>, long)>();
        private readonly AutoResetEvent _signal = new AutoResetEvent(false);
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly TextWriter _out;
        private readonly bool _virtualClock;
        private readonly List<AlertArguments> _alerts = new List<AlertArguments>();
        private readonly HashSet<VisualElement> _focusable = new HashSet<VisualElement>();
        private List<VisualElement> _touchables = new List<VisualElement>();
        private TimeSpan _virtualNow;
        private long _timerOrder;
        private Thread _mainThread;
        private Application _application;
        private string _screen;
        private (string[] names, int code)? _permissionRequest;
        private FilePickerImplementation _filePicker;
        private Entry _focused;

        public Phone(string privateFolder, TextWriter output, bool virtualClock)
        {
            PrivateFolder = Path.GetFullPath(privateFolder);
            _out = output;
            _virtualClock = virtualClock;
            Resources.DisplayMetrics.WidthPixels = 1080;
            Resources.DisplayMetrics.HeightPixels = 1920;
            Resources.DisplayMetrics.Density = 3;
        }

        public static Phone Current { get; private set; }

        public string PrivateFolder { get; }

        public AssetManager Assets { get; } = new AssetManager(Path.Combine(AppContext.BaseDirectory, "Assets"));

        public Resources Resources { get; } = new Resources();

        public Android.Media.AudioManager Audio { get; } = new Android.Media.AudioManager();

        public Activity Activity { get; private set; }

        public bool Finished { get; private set; }

        public bool IsMainThread => Thread.CurrentThread == _mainThread;

        private TimeSpan Now => _virtualClock ? _virtualNow : _clock.Elapsed;

        /// <summary>
        /// Gives the app its private folder, then starts the activity on this thread, which becomes
        /// the main thread: OnCreate, then OnStart.
        /// </summary>
        public void Launch<TActivity>() where TActivity : Activity, new()
        {
            Current = this;
            Directory.CreateDirectory(PrivateFolder);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", PrivateFolder);
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            Plugin.Permissions.CrossPermissions.Current = Plugin.Permissions.PermissionsImplementation.Current;
            CrossFilePicker.Current = new FilePickerImplementation();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => _alerts.Add(alert));

            Activity = new TActivity();
            // Android follows OnStart with OnResume; here the activity gets only OnCreate and
            // OnStart.
            Activity.OnCreate(null);
            Pump();
            Activity.OnStart();
            Pump();
        }

        /// <summary>
        /// The start command: reads commands from input until "quit" or its end, and runs the main
        /// thread in real time meanwhile. Returns the exit code.
        /// </summary>
        public int Run<TActivity>(TextReader input) where TActivity : Activity, new()
        {
            _out.WriteLine($"private folder: {PrivateFolder}");
            Launch<TActivity>();
            var reader = new Thread(() =>
            {
                string line;
                while (!Finished && (line = input.ReadLine()) != null)
                {
                    var parts = line.Trim().Split(' ');
                    if (!_virtualClock && parts[0] == "wait" && parts.Length > 1)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(parts[1], CultureInfo.InvariantCulture)));
                        continue;
                    }
                    var done = new ManualResetEventSlim();
                    Post(() => { try { Execute(line); } finally { done.Set(); } });
                    done.Wait();
                }
                Post(() => { if (!Finished) Finish(); });
            }) { IsBackground = true };
            reader.Start();

            while (!Finished)
            {
                if (RunOne())
                    continue;
                Redraw(false);
                var next = NextTimerDue();
                var wait = next.HasValue ? next.Value - Now : TimeSpan.FromSeconds(1);
                _signal.WaitOne(TimeSpan.FromTicks(Math.Clamp(wait.Ticks, 0, TimeSpan.TicksPerSecond)));
            }
            return 0;
        }

        public void Post(Action action)
        {
            lock (_lock)
                _queue.Enqueue(action);
            _signal.Set();
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            StartTimerAt(Now + interval, interval, callback);
            _signal.Set();
        }

        private TimeSpan? NextTimerDue()
        {
            lock (_lock)
                return _timers.Count == 0 ? (TimeSpan?)null : _timers.Min(t => t.due);
        }

        /// <summary>
        /// Runs one timer that is due, else one posted action. False when there was nothing to run.
        /// </summary>
        private bool RunOne()
        {
            Action action = null;
            (TimeSpan due, TimeSpan interval, Func<bool> callback, long order) timer = default;
            lock (_lock)
            {
                var now = Now;
                var due = _timers.Where(t => t.due <= now).OrderBy(t => t.due).ThenBy(t => t.order).ToList();
                if (due.Count > 0)
                {
                    timer = due[0];
                    _timers.Remove(timer);
                }
                else if (_queue.Count > 0)
                    action = _queue.Dequeue();
                else
                    return false;
            }
            if (action != null)
                action();
            else if (timer.callback())
                StartTimerAt(timer.due + timer.interval, timer.interval, timer.callback);
            return true;
        }

        private void StartTimerAt(TimeSpan due, TimeSpan interval, Func<bool> callback)
        {
            lock (_lock)
                _timers.Add((due, interval, callback, _timerOrder++));
        }

        /// <summary>
        /// Runs all that is posted or due, then shows the screen if it changed.
        /// </summary>
        public void Pump()
        {
            while (!Finished && RunOne())
            {
            }
            if (!Finished)
                Redraw(false);
        }

        /// <summary>
        /// With the device's own clock: moves it on by the given seconds, running each timer when
        /// it falls due.
        /// </summary>
        private void Advance(double seconds)
        {
            var end = _virtualNow + TimeSpan.FromSeconds(seconds);
            while (!Finished)
            {
                Pump();
                var next = NextTimerDue();
                if (!next.HasValue || next.Value > end)
                    break;
                _virtualNow = next.Value > _virtualNow ? next.Value : _virtualNow;
            }
            _virtualNow = end;
            Pump();
        }

        public void Event(string line) => _out.WriteLine(line);

        public void Play(string file) => Event($"♪ playing {file}");

        /// <summary>
        /// The activity finishes: the app goes to sleep (its Properties are saved) and the program
        /// ends.
        /// </summary>
        public void Finish()
        {
            if (Finished)
                return;
            // Here finishing only puts the app to sleep and stops the loop: the activity gets none
            // of the OnPause, OnStop or OnDestroy calls that Android makes.
            _application?.SendSleep();
            Finished = true;
            Event("(the app has finished)");
            _signal.Set();
        }

        internal void Show(Application application)
        {
            _application = application;
            EnablePage(application.MainPage);
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    EnablePage(application.MainPage);
            };
            application.ModalPushed += (sender, e) => EnablePage(e.Modal);
        }

        private static void EnablePage(Page page)
        {
            if (page != null)
                page.IsPlatformEnabled = true;
        }

        internal void RequestPermissions(string[] names, int requestCode) => _permissionRequest = (names, requestCode);

        internal void OpenFilePicker(FilePickerImplementation picker) => _filePicker = picker;

        #region Commands

        /// <summary>
        /// Runs one typed command on the main thread, then all that follows from it.
        /// </summary>
        public void Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            var arg = parts.Length > 1 ? line.Trim().Substring(parts[0].Length).Trim() : null;
            try
            {
                switch (parts[0])
                {
                    case "show": Redraw(true); break;
                    // Only removes the focus: the Entry's Completed event, which Android raises
                    // when the keyboard's Done is pressed, is not raised here.
                    case "done": _focused?.Unfocus(); break;
                    case "quit": Finish(); break;
                    case "wait": Advance(double.Parse(arg, CultureInfo.InvariantCulture)); break;
                    case "yes": Answer(true); break;
                    case "no": Answer(false); break;
                    case "pick": PickFile(arg); break;
                    case "cancel": PickFile(null); break;
                    case "back": Key(Keycode.Back); break;
                    case "vol+": Key(Keycode.VolumeUp); break;
                    case "vol-": Key(Keycode.VolumeDown); break;
                    case "rotate": Rotate(); break;
                    case "tap": Tap(Find(arg)); break;
                    case "type": Type(Find(parts[1]), parts.Length > 2 ? parts[2] : string.Empty); break;
                    case "up": Step(Find(arg), 1); break;
                    case "down": Step(Find(arg), -1); break;
                    default: Event($"? unknown command: {parts[0]}"); break;
                }
            }
            catch (InvalidOperationException e) when (e.Source == nameof(Stubs))
            {
                Event($"? {e.Message}");
            }
            Pump();
        }

        private static Exception Refuse(string message) => new InvalidOperationException(message) { Source = nameof(Stubs) };

        private void CheckNothingOnTop()
        {
            if (_alerts.Count > 0 || _permissionRequest != null || _filePicker != null)
                throw Refuse("answer what is on top first");
        }

        /// <summary>
        /// An element by its number on the screen, or the first touchable whose line holds the text.
        /// </summary>
        private VisualElement Find(string what)
        {
            CheckNothingOnTop();
            if (string.IsNullOrEmpty(what))
                throw Refuse("which one?");
            if (int.TryParse(what, out var number))
                return number >= 1 && number <= _touchables.Count ? _touchables[number - 1] : throw Refuse($"no element {number}");
            var lines = _screen?.Split('\n') ?? new string[0];
            foreach (var l in lines)
            {
                var start = l.TrimStart();
                if (start.StartsWith("[") && start.IndexOf(']') > 0 && l.Contains(what) &&
                    int.TryParse(start.Substring(1, start.IndexOf(']') - 1), out number))
                    return _touchables[number - 1];
            }
            throw Refuse($"nothing to touch shows \"{what}\"");
        }

        /// <summary>
        /// A tap on a text field gives it the focus (taking it from the one that had it); a tap
        /// elsewhere leaves the focus where it is, as on Android.
        /// </summary>
        private void Tap(VisualElement element)
        {
            switch (element)
            {
                case Entry entry:
                    _focused?.Unfocus();
                    Focus(entry);
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case View view:
                    // Each tap recognizer fires on a single tap here, whatever its
                    // NumberOfTapsRequired, while on Android one that requires two taps fires on a
                    // double tap.
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    break;
            }
        }

        private void Focus(Entry entry)
        {
            if (_focusable.Add(entry))
                entry.FocusChangeRequested += (sender, e) =>
                {
                    if (!e.Focus && _focused == entry)
                        _focused = null;
                    ((IElementController)entry).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
                    e.Result = true;
                };
            _focused = entry;
            ((IElementController)entry).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        /// <summary>
        /// Types into a text field, which gets the focus and keeps it until the keyboard's Done
        /// ("done") or a tap on another text field.
        /// </summary>
        private void Type(VisualElement element, string text)
        {
            if (!(element is Entry entry))
                throw Refuse("that is not a text field");
            if (_focused != entry)
                Tap(entry);
            // The whole text replaces the old one at once, so TextChanged fires once here, where
            // typing on Android changes the text a character at a time.
            if (entry.IsFocused)
                entry.Text = text;
        }

        private static void Step(VisualElement element, int direction)
        {
            if (!(element is Stepper stepper))
                throw Refuse("that is not a stepper");
            stepper.Value = Math.Max(stepper.Minimum, Math.Min(stepper.Maximum, stepper.Value + direction * stepper.Increment));
        }

        private void Answer(bool yes)
        {
            if (_alerts.Count > 0)
            {
                var alert = _alerts[0];
                _alerts.RemoveAt(0);
                alert.SetResult(yes && alert.Accept != null);
            }
            else if (_permissionRequest.HasValue)
            {
                var (names, code) = _permissionRequest.Value;
                _permissionRequest = null;
                var result = yes ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
                // One answer grants or denies every requested name together; Android's dialog asks
                // about each permission group in turn, so some can be granted and others denied.
                Activity.OnRequestPermissionsResult(code, names, names.Select(n => result).ToArray());
            }
            else
                throw Refuse("there is nothing to answer");
        }

        private void PickFile(string path)
        {
            if (_filePicker == null)
                throw Refuse("the file picker is not open");
            if (path != null && !File.Exists(path))
                throw Refuse($"no such file: {path}");
            var picker = _filePicker;
            _filePicker = null;
            picker.Answer(path == null ? null : Path.GetFullPath(path));
        }

        private void Key(Keycode key)
        {
            CheckNothingOnTop();
            // The return value is ignored, so a key the activity does not handle does nothing
            // here; on Android an unhandled Back finishes the activity and unhandled volume keys
            // change the volume.
            Activity.OnKeyDown(key, new KeyEvent(key));
        }

        private void Rotate()
        {
            var metrics = Resources.DisplayMetrics;
            (metrics.WidthPixels, metrics.HeightPixels) = (metrics.HeightPixels, metrics.WidthPixels);
            // Android would recreate the activity on a rotation unless its ConfigurationChanges
            // list orientation and screen size; here the activity always gets
            // OnConfigurationChanged, with only the width and height swapped and the density
            // unchanged.
            Activity.OnConfigurationChanged(new Configuration
            {
                Orientation = metrics.WidthPixels > metrics.HeightPixels ? Orientation.Landscape : Orientation.Portrait
            });
        }

        #endregion

        #region Screen

        private Page TopPage =>
            _application?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _application?.MainPage;

        public string Screen => _screen;

        /// <summary>
        /// Shows the top page when it differs from what was shown last, or always when asked.
        /// </summary>
        private void Redraw(bool always)
        {
            var touchables = new List<VisualElement>();
            var page = TopPage;
            var text = new StringBuilder();
            text.Append($"== {page?.GetType().Name} ==");
            if (Activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn))
                text.Append(" (screen kept on)");
            text.Append('\n');
            if (page != null)
                foreach (var line in Lines(page, touchables))
                    text.Append(line).Append('\n');
            foreach (var alert in _alerts.Take(1))
                text.Append($"!! {alert.Title}: {alert.Message} — " +
                    (alert.Accept != null ? $"yes: {alert.Accept} · no: {alert.Cancel}" : $"yes/no: {alert.Cancel}") + '\n');
            if (_permissionRequest.HasValue)
                text.Append($"!! allow {string.Join(", ", _permissionRequest.Value.names)}? — yes · no\n");
            if (_filePicker != null)
                text.Append("!! choose a file — pick PATH · cancel\n");
            var screen = text.ToString();
            _touchables = touchables;
            if (always || screen != _screen)
                _out.Write(screen);
            _screen = screen;
        }

        private static bool IsTouchable(Element element) =>
            element is View view && view.IsEnabled &&
            (view is Entry || view is Switch || view is Stepper || view.GestureRecognizers.OfType<TapGestureRecognizer>().Any());

        /// <summary>
        /// Each visible element in tree order, a touchable one with its number (and its background
        /// colour, if it has one); a horizontal row is shown on one line.
        /// </summary>
        private static List<string> Lines(Element element, List<VisualElement> touchables)
        {
            var lines = new List<string>();
            if (element is VisualElement visual && !visual.IsVisible)
                return lines;

            var touchable = IsTouchable(element);
            if (touchable)
                touchables.Add((VisualElement)element);
            var before = touchables.Count;

            string leaf;
            switch (element)
            {
                case Label label: leaf = label.Text ?? label.FormattedText?.ToString() ?? string.Empty; break;
                case Entry entry: leaf = $"[{entry.Text}]" + (entry.IsEnabled ? string.Empty : " (disabled)"); break;
                case Switch toggle: leaf = toggle.IsToggled ? "on" : "off"; break;
                case Stepper stepper: leaf = $"- {stepper.Value} +"; break;
                case Image image: leaf = (image.Source as FileImageSource)?.File ?? string.Empty; break;
                case ActivityIndicator spinner: leaf = spinner.IsRunning ? "(loading…)" : string.Empty; break;
                default: leaf = null; break;
            }
            if (leaf != null)
            {
                if (leaf.Length > 0)
                    lines.Add(leaf);
            }
            else
            {
                IEnumerable<Element> children =
                    element is ContentPage page ? new Element[] { page.Content } :
                    element is ContentView view ? new Element[] { view.Content } :
                    element is ScrollView scroll ? new Element[] { scroll.Content } :
                    element is Layout<View> layout ? layout.Children : Enumerable.Empty<Element>();
                foreach (var child in children.Where(c => c != null))
                    lines.AddRange(Lines(child, touchables));
            }

            var row = element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal;
            if (row && lines.Count > 1 && touchables.Count == before)
                lines = new List<string> { string.Join(" ", lines) };
            if (touchable)
            {
                var number = $"[{before}]";
                if (lines.Count != 1)
                    lines = new[] { "·" }.Concat(lines.Select(l => "  " + l)).ToList();
                lines[0] = $"{number} {lines[0]}";
                var background = ((VisualElement)element).BackgroundColor;
                if (background != Color.Default && background.A > 0)
                    lines[0] += $" {{{background.ToHex()}}}";
            }
            return lines;
        }

        #endregion

        private class MainThreadContext : SynchronizationContext
        {
            private readonly Phone _phone;

            public MainThreadContext(Phone phone)
            {
                _phone = phone;
            }

            public override void Post(SendOrPostCallback d, object state) => _phone.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_phone.IsMainThread)
                    d(state);
                else
                {
                    var done = new ManualResetEventSlim();
                    _phone.Post(() => { d(state); done.Set(); });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
