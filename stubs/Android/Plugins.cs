// Stand-in for the Android parts of the plug-ins Plugin.Permissions, Plugin.FilePicker and
// Plugin.CurrentActivity: the user answers on the device (Phone).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Plugin.FilePicker.Abstractions;
using Plugin.Permissions.Abstractions;
using Stubs;

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; private set; }

        public void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
        }
    }
}

namespace Plugin.Permissions
{
    /// <summary>
    /// Asks through the activity, as Android does; the answer comes back through the activity's
    /// OnRequestPermissionsResult. What is granted stays granted while the program runs.
    /// </summary>
    public class PermissionsImplementation : IPermissions
    {
        private const int RequestCode = 24;
        private const string StorageName = "android.permission.WRITE_EXTERNAL_STORAGE";

        private readonly HashSet<Permission> _granted = new HashSet<Permission>();
        private TaskCompletionSource<Dictionary<Permission, PermissionStatus>> _request;

        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
            Task.FromResult(_granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);

        /// <summary>
        /// The permissions argument is ignored here, and only the storage permission is requested
        /// and reported. The real plug-in requests each permission passed to it.
        /// </summary>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            _request = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
            CurrentActivity.CrossCurrentActivity.Current.Activity.RequestPermissions(new[] { StorageName }, RequestCode);
            return _request.Task;
        }

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode != RequestCode || _request == null)
                return;
            var status = grantResults.All(p => p == Android.Content.PM.Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied;
            if (status == PermissionStatus.Granted)
                _granted.Add(Permission.Storage);
            var request = _request;
            _request = null;
            request.SetResult(new Dictionary<Permission, PermissionStatus> { { Permission.Storage, status } });
        }
    }
}

namespace Plugin.FilePicker
{
    /// <summary>
    /// Opens the device's file picker: the user types a path or cancels.
    /// </summary>
    public class FilePickerImplementation : IFilePicker
    {
        private TaskCompletionSource<FileData> _pick;

        public Task<FileData> PickFile()
        {
            _pick = new TaskCompletionSource<FileData>();
            Phone.Current.OpenFilePicker(this);
            return _pick.Task;
        }

        internal void Answer(string path)
        {
            var pick = _pick;
            _pick = null;
            pick.SetResult(path == null ? null : new FileData
            {
                FilePath = path,
                FileName = Path.GetFileName(path),
                DataArray = File.ReadAllBytes(path)
            });
        }
    }
}
