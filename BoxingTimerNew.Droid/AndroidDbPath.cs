/*
 * Android implementations of the shared service interfaces, registered with the Xamarin.Forms
 * DependencyService by the assembly attributes above. They cover the storage folder, Google Play
 * purchases, the SQLite file path with a first-run copy from the APK assets, and native helpers
 * for closing the app, playing sounds, keeping the screen awake and reading the culture. Pay and
 * KeepScreenOn go through static fields of MainActivity, so they work only after
 * MainActivity.OnCreate has set them.
 */
using System;
using BoxingTimerNew.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidDbPath))]
[assembly: Xamarin.Forms.Dependency(typeof(InAppBilling))]
[assembly: Xamarin.Forms.Dependency(typeof(SQLiteDroid))]
[assembly: Xamarin.Forms.Dependency(typeof(NativeHelper))]

namespace BoxingTimerNew.Droid
{
	public class AndroidDbPath : IPath
	{
		/// <summary>
		/// The Personal special folder maps to the app's private files directory on Android.
		/// </summary>
		public string GetCommonPath => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

	}


	public class InAppBilling : IInAppBilling
	{
		public void Pay(string productId)
		{
			// "inapp" requests a one-time product, and a fresh GUID is the payload for each
			// purchase.
			MainActivity.GoogleBiling.BillingHandler.BuyProduct(productId, "inapp", Guid.NewGuid().ToString());
		}
	}

	public class SQLiteDroid : ISQLite
	{
		public string GetDatabasePath(string sqliteFilename)
		{
			string libraryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			string path = System.IO.Path.Combine(libraryPath, sqliteFilename);

			// The copy runs before the path is returned, so the caller opens a file that already
			// holds the bundled database.
			ExistDb(path, sqliteFilename);

			return path;

		}

		void ExistDb(string path, string sqliteFilename)
		{
			// Only a missing file triggers the install date and the copy of the asset with the
			// same name, so an existing database is never overwritten.
			if (!System.IO.File.Exists(path))
			{
				App.SetDateInstall();
				//copy from asset
				var s = Xamarin.Forms.Forms.Context.Assets.Open(sqliteFilename);
				System.IO.FileStream writeStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate);
				var buffer = new byte[1024];
				int read;
				// Copies in 1024-byte chunks until Read returns 0 at the end of the asset.
				while ((read = s.Read(buffer, 0, buffer.Length)) > 0)
				{
					writeStream.Write(buffer, 0, read);
				}
				writeStream.Flush();
				writeStream.Close();
				s.Close();
			}
		}
	}



	public class NativeHelper : INativeHelper
	{
		/// <summary>
		/// One player is shared by all calls, and Reset before each new source lets a new sound
		/// replace one that is still playing.
		/// </summary>
		Android.Media.MediaPlayer _player = new Android.Media.MediaPlayer();
		public void CloseApp()
		{
			(Xamarin.Forms.Forms.Context as Android.App.Activity)?.Finish();
		}

		public bool PlayAudioFile(string fileName)
		{
			try
			{
				if(!String.IsNullOrEmpty(fileName))
				{
					// A bare name such as "bell.mp3" is opened from the APK assets through a file
					// descriptor, while a name with a folder, such as "/sdcard/x.mp3", is treated
					// as a file path.
					if(string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(fileName)))
					{
						var afd = Android.App.Application.Context.Assets.OpenFd(fileName);
						_player.Reset();
						_player.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
						afd.Close();
					}
					else
					{
						_player.Reset();
						_player.SetDataSource(fileName);
					}
					// Prepare blocks until the source is ready, so Start can follow at once.
					_player.Prepare();
					_player.Start();
					return true;
				}
			}
			catch 
			{
			}
			// Reached for a null or empty name, or when any step above throws.
			return false;
		}

		public void KeepScreenOn(bool isKeep)
		{
			if (isKeep)
				MainActivity.MainActivityDroid.Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);
			else
				MainActivity.MainActivityDroid.Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
		}

		public System.Globalization.CultureInfo GetCurrentCultureInfo()
		{
			// The Java locale's BCP 47 tag (en-US, sr-Latn-RS), the form CultureInfo expects.
			return new System.Globalization.CultureInfo(Java.Util.Locale.Default.ToLanguageTag());
		}

		public bool IsOnline()
		{
			return false;
		}


	}
}
