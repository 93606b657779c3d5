// Stand-in for the Plugin.FilePicker package (not served here): the shared part that the app
// calls. The platform part (stubs/Android, FilePickerImplementation) hands in Current and lets
// the user pick a file or cancel.
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public byte[] DataArray { get; set; }
    }

    public interface IFilePicker
    {
        /// <summary>
        /// The picked file, or null when the user cancels.
        /// </summary>
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        /// <summary>
        /// The platform's implementation, set when the platform starts.
        /// </summary>
        public static IFilePicker Current { get; set; }
    }
}
