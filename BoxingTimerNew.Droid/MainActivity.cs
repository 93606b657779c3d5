/*
 * The app's Android activity starts Xamarin.Forms, sets full-screen mode, loads App and publishes
 * itself and the billing connection in static fields for the dependency services. It sets the
 * orientation flag and screen sizing, and connects to Google Play to restore ad removal. It also
 * routes volume and Back keys and forwards activity and permission results to their libraries.
 */
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

using Android.Media;
using Xamarin.Forms;
using BoxingTimerNew.Droid;
using Android.Content;
using Android.Util;
using Plugin.Permissions;
using Xamarin.InAppBilling;
using BoxingTimerNew;

namespace BoxingTimerNew.Droid
{
	[Activity(Label = "BoxingTimeNew", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
		/// <summary>
		/// Assigned after LoadApplication, so code that runs during App construction cannot use it
		/// yet.
		/// </summary>
		public static MainActivity MainActivityDroid = null;
		DisplayMetrics _displayMetrics;
		public static InAppBillingServiceConnection GoogleBiling;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			global::Xamarin.Forms.Forms.Init(this, bundle);

			SetFullScreen();
			LoadApplication(new App());

			MainActivityDroid = this;

			_displayMetrics = Resources.DisplayMetrics;

			// The narrower side always goes first, for example 1920x1080 in landscape gives
			// SizeSetting(1080, 1920, density), and 1080x1920 in portrait gives the same call.
			App.IsLandscapeOrientation = _displayMetrics.WidthPixels > _displayMetrics.HeightPixels;
			if (App.IsLandscapeOrientation)
				BoxingTimerNew.SizerHelper.SizeSetting(_displayMetrics.HeightPixels , _displayMetrics.WidthPixels , Resources.DisplayMetrics.Density);
			else
				BoxingTimerNew.SizerHelper.SizeSetting(_displayMetrics.WidthPixels , _displayMetrics.HeightPixels , Resources.DisplayMetrics.Density);

			GoogleBiling = new InAppBillingServiceConnection(this, "YOUR_GOOGLE_PLAY_LICENSE_KEY");
			GoogleBiling.OnConnected += GoogleBiling_OnConnected;
			GoogleBiling.Connect();

			Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, bundle);
		}

		public void SetFullScreen()
		{
			// The flags are ORed onto the current visibility, and ImmersiveSticky brings the
			// system bars back only briefly after a swipe.
			var uiOptions = (int)Window.DecorView.SystemUiVisibility;
			uiOptions |= (int)SystemUiFlags.LowProfile;
			uiOptions |= (int)SystemUiFlags.Fullscreen;
			uiOptions |= (int)SystemUiFlags.HideNavigation;
			uiOptions |= (int)SystemUiFlags.ImmersiveSticky;

			Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
		}

		private void GoogleBiling_OnConnected()
		{
			//проверяем, была ли куплена remove.admob
			var purchases = GoogleBiling.BillingHandler?.GetPurchases("inapp");
			// Each connection re-checks past purchases, so ad removal bought earlier is applied
			// again, and the null checks skip it when no handler or list exists.
			var purchase = purchases?.FirstOrDefault(p => p.ProductId == "remove.admob");
			if(purchase != null)
			{
				//если была уже куплена, то отключим
				App.RemoveAdv();
			}
		}

		/// <summary>
		/// The ConfigChanges in the attribute keep the activity alive on rotation, so this method
		/// handles it in place of a restart.
		/// </summary>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			SetFullScreen();
			//Устанавливаем признак текущей ориентации
			App.IsLandscapeOrientation = newConfig.Orientation == Android.Content.Res.Orientation.Landscape;

			(Xamarin.Forms.Application.Current.MainPage as MainPage)?.LoadOrientation();

			base.OnConfigurationChanged(newConfig);
		}

		public override bool OnKeyDown(Android.Views.Keycode keyCode, KeyEvent e)
		{
			// Volume keys step the music stream by one, kept within 0 to max, for example VolumeUp
			// at max sets the same level but still shows the volume bar.
			if (keyCode == Keycode.VolumeUp || keyCode == Keycode.VolumeDown)
			{
				AudioManager audio = (AudioManager)GetSystemService(Context.AudioService);

				int level = audio.GetStreamVolume(Stream.Music);
				if (keyCode == Keycode.VolumeUp && level != audio.GetStreamMaxVolume(Stream.Music))
				{
					level++;
				}
				else if (keyCode == Keycode.VolumeDown && level != 0)
				{
					level--;
				}

				audio.SetStreamVolume(Stream.Music, level, VolumeNotificationFlags.ShowUi);
			}
			else if (keyCode == Keycode.Back)
			{
				//Нажата экранная кнопка Back
				App.BackButtonTapped();
			}
			// Returning true consumes every key, so the system's default Back handling never
			// closes the activity and App.BackButtonTapped decides instead.
			return true;
		}




		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// The purchase result from the billing flow has to be forwarded to the billing
			// handler, which reports the purchase to the handler subscribed here.
			GoogleBiling.BillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;
			GoogleBiling.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
		}

		private void BillingHandler_OnProductPurchased(int response, Purchase purchase, string purchaseData, string purchaseSignature)
		{
			//Отключить рекламу
			if (purchase.ProductId == "remove.admob")
			{
				App.RemoveAdv();
			}
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			// Lets Plugin.Permissions complete its pending permission requests.
			PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}


	}

}
