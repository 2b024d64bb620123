using System;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Widget;
using AndroidX.AppCompat.App;
using CytaRix.GIS.GPS;
using FenreTor.Apps.PlatformHandler.Android;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Uri = Android.Net.Uri;

namespace FenreTor.Apps.PlatformHandler
{
	/// <summary>
	/// The app's access to the device: its config (shared preferences), folders and identity, and
	/// the message boxes, quick messages and progress dialog shown on the active activity.
	/// </summary>
	public class PlatformHandler
	{
		private readonly string configName;
		private readonly string appName;
		private AlertDialog progressDialog;

		/// <summary>
		/// The activity in front, where dialogs are shown; each activity sets itself when resumed.
		/// </summary>
		public AppCompatActivity ActiveActivity { get; set; }

		public PlatformHandler(AppCompatActivity activity, string configName, string appName)
		{
			ActiveActivity = activity;
			this.configName = configName;
			this.appName = appName;
		}

		#region Config

		private ISharedPreferences Config
		{
			get { return Application.Context.GetSharedPreferences(configName, FileCreationMode.Private); }
		}

		public string GetStringConfig(string key, string defaultValue)
		{
			return Config.GetString(key, defaultValue);
		}

		public void SetStringConfig(string key, string value)
		{
			Config.Edit().PutString(key, value).Commit();
		}

		public bool GetBoolConfig(string key, bool defaultValue)
		{
			return Config.GetBoolean(key, defaultValue);
		}

		public void SetBoolConfig(string key, bool value)
		{
			Config.Edit().PutBoolean(key, value).Commit();
		}

		public int GetIntConfig(string key, int defaultValue)
		{
			return Config.GetInt(key, defaultValue);
		}

		public void SetIntConfig(string key, int value)
		{
			Config.Edit().PutInt(key, value).Commit();
		}

		#endregion

		#region Device

		public string GetDataDirectory(bool bExternal)
		{
			return bExternal ? Application.Context.GetExternalFilesDir(null).AbsolutePath : Application.Context.FilesDir.AbsolutePath;
		}

		public string GetDeviceName()
		{
			return Build.Manufacturer + " " + Build.Model;
		}

		public string GetOSVersion()
		{
			return Build.VERSION.Release;
		}

		/// <summary>
		/// The device's Android id, as a Guid.
		/// </summary>
		public Guid GetDeviceIdentifier()
		{
			string androidId = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
			using (MD5 md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(androidId ?? "")));
			}
		}

		public GPSReceiver CreateGPSReceiver(bool bUseNetwork)
		{
			return GPSReceiverFactory.CreateGPSReceiver(bUseNetwork ? GPSType.ANDROID_GPS_AND_NETWORK : GPSType.ANDROID_GPS, Application.Context);
		}

		/// <summary>
		/// Asks the system to install the downloaded package.
		/// </summary>
		public void RunUpdateProcedure(string strUpdateFilePath)
		{
			Intent intent = new Intent(Intent.ActionView);
			intent.SetDataAndType(Uri.Parse("file://" + strUpdateFilePath), "application/vnd.android.package-archive");
			intent.SetFlags(ActivityFlags.NewTask);
			ActiveActivity.StartActivity(intent);
		}

		#endregion

		#region Messages

		/// <summary>
		/// Shows a message box with up to three buttons (null leaves one out) and returns at once;
		/// the answer, Button1..3 or Cancelled, comes through onResponse. A null title shows the app name.
		/// </summary>
		public void ShowMessageNonBlocking(string title, string message, string button1, string button2, string button3, bool bCancelable, eDialogIcons icon, Action<eDialogResponse> onResponse)
		{
			int iconResId = icon == eDialogIcons.MessageboxError ? MobiWinLoco.Resource.Drawable.error
				: icon == eDialogIcons.MessageboxExclamation ? MobiWinLoco.Resource.Drawable.ic_warning_sign : -1;
			AppCompatActivity activity = ActiveActivity;
			activity.RunOnUiThread(() => AlertDialogFragment.ShowMessageBox(activity, title ?? appName, message, button1, button2, button3, bCancelable, iconResId, onResponse));
		}

		public void ShowQuickMessageNonBlocking(string message)
		{
			AppCompatActivity activity = ActiveActivity;
			activity.RunOnUiThread(() => Toast.MakeText(activity, message, ToastLength.Long).Show());
		}

		public void ShowProgressBarDialog(string title, DialogTheme theme)
		{
			AppCompatActivity activity = ActiveActivity;
			activity.RunOnUiThread(() =>
			{
				progressDialog = new AlertDialog.Builder(activity).Create();
				progressDialog.SetTitle(title);
				progressDialog.SetMessage("0 %");
				progressDialog.SetCancelable(false);
				progressDialog.Show();
			});
		}

		public void UpdateProgressBarDialog(int iPercentCompleted)
		{
			ActiveActivity.RunOnUiThread(() => progressDialog?.SetMessage(iPercentCompleted + " %"));
		}

		public void CloseProgressBarDialog()
		{
			ActiveActivity.RunOnUiThread(() =>
			{
				progressDialog?.Dismiss();
				progressDialog = null;
			});
		}

		#endregion
	}
}
