/*
 * Imports a user-picked file into a folder under the common path and hands back a display name and
 * the stored path. Load asks for storage permission, opens the picker and checks the extension. It
 * then copies the bytes under a file name not yet taken and, for sounds, test-plays the copy. The
 * private helpers build the unique file and display names. Every failed step returns (null, null).
 */
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Permissions.Abstractions;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BoxingTimerNew
{
    public static class FileHelper
    {
        /// <summary>
        /// Returns (null, null) when permission is denied, the picker is cancelled, the extension
        /// is not allowed, or a sound fails to play. Otherwise it returns the display name, made
        /// unique against names, and the full path of the copy.
        /// </summary>
        public static async Task<(string name, string path)> Load(string folderName, string[] fileExtentions = null, string[] names = null, bool isSound = false)
        {
            if (await PermissionHelper.Get(Permission.Storage))
            {
                var fileData = await CrossFilePicker.Current.PickFile();
                if (fileData != null)
                {
                    var fileExtention = GetExtension(fileData);
                    // Extensions are compared lowercase and without the dot, so the allowed list
                    // must be written as e.g. "mp3". An empty or null list accepts any file.
                    if (fileExtentions?.Length > 0 && !fileExtentions.Contains(fileExtention))
                    {
                        await App.SetPage.DisplayAlert(Res.MESSAGE, string.Format(Res.FILE_EXTENTION, string.Join(",", fileExtentions)), Res.OK);
                        return (null, null);
                    }

                    folderName = Path.Combine(Config.CommonPath, folderName);

                    Directory.CreateDirectory(folderName);
                    var uniqueFileName = GetFileName(folderName, $"{Path.GetFileNameWithoutExtension(fileData.FilePath)}.{fileExtention}");
                    SaveByteArrayToFile(uniqueFileName, fileData.DataArray);

                    // The test playback runs only when isSound is set and an extension list is
                    // given. A failure removes the copy and shows the same extension message.
                    if (isSound && fileExtentions?.Length > 0 && !App.NativeHelper.PlayAudioFile(uniqueFileName))
                    {
                        File.Delete(uniqueFileName);
                        await App.SetPage.DisplayAlert(Res.MESSAGE, string.Format(Res.FILE_EXTENTION, string.Join(",", fileExtentions)), Res.OK);
                        return (null, null);
                    }

                    return (GetName(fileData.FileName, names: names), uniqueFileName);
                }
            }
            return (null, null);
        }

        private static string GetExtension(FileData fileData)
        {
            // Falls back to the picker's FileName when the path has no extension.
            var ext = Path.GetExtension(fileData.FilePath)?.Trim('.').ToLower();
            if (string.IsNullOrEmpty(ext))
                ext = Path.GetExtension(fileData.FileName)?.Trim('.').ToLower();
            return ext;
        }

        /// <summary>
        /// Appends 1, 2, … until the name is not in names, e.g. "Gong" with "Gong" taken gives
        /// "Gong1", and "Gong1" taken as well gives "Gong2".
        /// </summary>
        private static string GetName(string name, string[] names = null)
        {
            name = Path.GetFileNameWithoutExtension(name);

            var uniqueName = Path.GetFileNameWithoutExtension(name);
            if (names != null)
            {
                int num = 0;
                while (names.Contains(uniqueName))
                {
                    num++;
                    uniqueName = $"{name}{num}";
                }
            }

            return uniqueName;
        }

        private static void SaveByteArrayToFile(string fileName, byte[] byteArray)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                stream.Write(byteArray, 0, byteArray.Length);
            }
        }       

        /// <summary>
        /// Works the same way against existing files, keeping a lowercased extension: with
        /// "bell.mp3" present, "Bell.MP3" becomes "Bell1.mp3".
        /// </summary>
        private static string GetFileName(string folder, string file)
        {
            var ext = Path.GetExtension(file)?.ToLower();
            var name = Path.GetFileNameWithoutExtension(file);
            var nameNew = Path.GetFileNameWithoutExtension(file);
            int num = 0;
            while (File.Exists(Path.Combine(Config.CommonPath, folder, $"{nameNew}{ext}")))
            {
                num++;
                nameNew = $"{name}{num}";
            }
            return Path.Combine(Config.CommonPath, folder, $"{nameNew}{ext}");
        }

        public static void Delete(string path)
        {            
            // A null or empty path is ignored.
            if (!string.IsNullOrEmpty(path))
            {                
                File.Delete(path);
            }
        }
    }
}
