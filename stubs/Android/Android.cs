// Stand-in for the Android SDK (Mono.Android): only the types and members that the Droid head
// calls. The device behind them is Phone (Phone.cs).
using System;
using System.IO;
using Stubs;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Content
{
    using Android.Content.Res;

    public class Context
    {
        public const string AudioService = "audio";

        public AssetManager Assets => Phone.Current.Assets;

        public Resources Resources => Phone.Current.Resources;

        /// <summary>
        /// Every name but AudioService gives null here, and the audio service is the device's
        /// single AudioManager; Android also returns its other system services for their names.
        /// </summary>
        public object GetSystemService(string name) => name == AudioService ? Phone.Current.Audio : null;
    }

    public class Intent
    {
        internal string ProductId { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration
    {
        public Orientation Orientation { get; set; }
    }

    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }

    public class AssetFileDescriptor
    {
        public Java.IO.FileDescriptor FileDescriptor { get; internal set; }
        public long StartOffset { get; internal set; }
        public long Length { get; internal set; }

        /// <summary>
        /// Does nothing here; Android's Close closes the descriptor it holds.
        /// </summary>
        public void Close()
        {
        }
    }

    /// <summary>
    /// Reads the app's assets: the files that the Droid project copies into Assets/ beside the
    /// program.
    /// </summary>
    public class AssetManager
    {
        private readonly string _folder;

        internal AssetManager(string folder)
        {
            _folder = folder;
        }

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(_folder, fileName));

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var file = new FileInfo(Path.Combine(_folder, fileName));
            if (!file.Exists)
                throw new FileNotFoundException(fileName);
            // Each asset is a plain file here, so the offset is always 0 and the length is the
            // whole file, while on Android they locate the asset inside the app's package.
            return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor(file.FullName), StartOffset = 0, Length = file.Length };
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.Content.Res;
    using Android.OS;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    /// <summary>
    /// Android calls the lifecycle methods; here Phone does.
    /// </summary>
    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public void Finish() => Phone.Current.Finish();

        public void RequestPermissions(string[] permissions, int requestCode) => Phone.Current.RequestPermissions(permissions, requestCode);
    }
}

namespace Android.Views
{
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        ImmersiveSticky = 4096
    }

    public enum StatusBarVisibility
    {
        Visible = 0
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    public enum Keycode
    {
        Back = 4,
        VolumeUp = 24,
        VolumeDown = 25
    }

    public class KeyEvent
    {
        public KeyEvent(Keycode keyCode)
        {
            KeyCode = keyCode;
        }

        public Keycode KeyCode { get; }
    }

    public class View
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class Window
    {
        public View DecorView { get; } = new View();

        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }
}

namespace Android.Media
{
    using Stubs;

    public enum Stream
    {
        Music = 3
    }

    [Flags]
    public enum VolumeNotificationFlags
    {
        ShowUi = 1
    }

    public class AudioManager
    {
        private int _music = 8;

        /// <summary>
        /// Every stream shares one level here, starting at 8 with a fixed maximum of 15; Android
        /// keeps a level per stream, and its maximum depends on the device and the stream.
        /// </summary>
        public int GetStreamVolume(Stream stream) => _music;

        public int GetStreamMaxVolume(Stream stream) => 15;

        public void SetStreamVolume(Stream stream, int index, VolumeNotificationFlags flags)
        {
            _music = Math.Max(0, Math.Min(index, GetStreamMaxVolume(stream)));
            if (flags.HasFlag(VolumeNotificationFlags.ShowUi))
                Phone.Current.Event($"volume {_music}/{GetStreamMaxVolume(stream)}");
        }
    }

    /// <summary>
    /// Plays what exists and looks like audio (WAV or MP3); anything else fails in Prepare, as
    /// Android's player does. Playing is shown on the device's screen.
    /// </summary>
    public class MediaPlayer
    {
        private string _path;
        private long _offset;
        private bool _prepared;

        public void Reset()
        {
            _path = null;
            _prepared = false;
        }

        /// <summary>
        /// Only the path and offset are kept; the length is ignored here, while Android plays only
        /// the given range.
        /// </summary>
        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
            _path = fd.Path;
            _offset = offset;
        }

        public void SetDataSource(string path)
        {
            if (!File.Exists(path))
                throw new IOException("setDataSource failed.");
            _path = path;
            _offset = 0;
        }

        public void Prepare()
        {
            var head = new byte[12];
            using (var stream = File.OpenRead(_path))
            {
                stream.Position = _offset;
                stream.Read(head, 0, head.Length);
            }
            bool wav = head[0] == 'R' && head[1] == 'I' && head[2] == 'F' && head[3] == 'F' && head[8] == 'W' && head[9] == 'A' && head[10] == 'V' && head[11] == 'E';
            bool mp3 = (head[0] == 'I' && head[1] == 'D' && head[2] == '3') || (head[0] == 0xFF && (head[1] & 0xE0) == 0xE0);
            if (!wav && !mp3)
                throw new IOException("Prepare failed.: status=0x1");
            _prepared = true;
        }

        public void Start()
        {
            if (!_prepared)
                throw new InvalidOperationException("start called in state 1");
            Phone.Current.Play(Path.GetFileName(_path));
        }
    }
}

namespace Java.IO
{
    public class FileDescriptor
    {
        internal FileDescriptor(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }
}

namespace Java.Util
{
    public class Locale
    {
        private readonly string _name;

        private Locale(string name)
        {
            _name = name;
        }

        /// <summary>
        /// The device's language, from the culture the program runs in, e.g. "ru-RU".
        /// </summary>
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentUICulture.Name);

        /// <summary>
        /// Java's form: language, region, then the script after "#", e.g. "ru_RU" or "sr_RS_#Latn".
        /// </summary>
        public override string ToString()
        {
            var parts = _name.Split('-');
            string script = null, region = null;
            foreach (var part in parts[1..])
                if (part.Length == 4) script = part; else region ??= part;
            return parts[0] + (region != null || script != null ? "_" + region : "") + (script != null ? "_#" + script : "");
        }

        /// <summary>
        /// The BCP 47 tag, e.g. "sr-Latn-RS"; "und" when no language is set.
        /// </summary>
        public string ToLanguageTag() => _name.Length == 0 ? "und" : _name;
    }
}
