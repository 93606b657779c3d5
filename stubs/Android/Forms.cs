// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init and
// FormsAppCompatActivity, on top of the real Xamarin.Forms core. There are no renderers: Phone
// shows the pages as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Stubs;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PlatformServices(activity.GetType().Assembly);
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesDeserializer>();
        }

        private class PlatformServices : IPlatformServices
        {
            private readonly Assembly _appAssembly;

            public PlatformServices(Assembly appAssembly)
            {
                _appAssembly = appAssembly;
            }

            public bool IsInvokeRequired => !Phone.Current.IsMainThread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            public void BeginInvokeOnMainThread(Action action) => Phone.Current.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback) => Phone.Current.StartTimer(interval, callback);

            /// <summary>
            /// NoTicker never ticks, so animations driven by the Forms ticker do not advance here,
            /// while the Android platform ticks them with each frame.
            /// </summary>
            public Ticker CreateTicker() => new NoTicker();

            /// <summary>
            /// The loaded assemblies with the app's and Xamarin.Forms.Xaml (its resource loader
            /// reads the style sheets), for DependencyService.
            /// </summary>
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies()
                .Concat(new[] { _appAssembly, typeof(Xaml.Extensions).Assembly }).Distinct().ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            /// <summary>
            /// Every name gives Color.Default here; the Android platform looks the name up among
            /// Android's colours.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// These three throw here, where the Android platform downloads the URI, opens the
            /// app's isolated storage and opens the URI in another app.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            public void QuitApplication() => Phone.Current.Finish();

            /// <summary>
            /// Every view measures as 0 by 0 here, because nothing is drawn; on Android the
            /// renderer measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }

        private class NoTicker : Ticker
        {
            protected override void DisableTimer()
            {
            }

            protected override void EnableTimer()
            {
            }
        }

        private class PhoneDeviceInfo : DeviceInfo
        {
            private static Android.Util.DisplayMetrics Metrics => Phone.Current.Resources.DisplayMetrics;

            public override Size PixelScreenSize => new Size(Metrics.WidthPixels, Metrics.HeightPixels);

            public override Size ScaledScreenSize => new Size(Metrics.WidthPixels / Metrics.Density, Metrics.HeightPixels / Metrics.Density);

            public override double ScalingFactor => Metrics.Density;
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Keeps Application.Properties in a file of the app's private folder between runs.
        /// </summary>
        private class PropertiesDeserializer : IDeserializer
        {
            private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PropertyStore.forms");

            private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!File.Exists(FilePath))
                    return Task.FromResult<IDictionary<string, object>>(null);
                using (var stream = File.OpenRead(FilePath))
                    return Task.FromResult((IDictionary<string, object>)Serializer.ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                using (var stream = File.Create(FilePath))
                    Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application _application;

        protected void LoadApplication(Application application)
        {
            _application = application;
            Phone.Current.Show(application);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            _application.SendStart();
        }
    }
}
