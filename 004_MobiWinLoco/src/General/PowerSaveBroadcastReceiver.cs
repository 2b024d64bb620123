using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using AndroidX.Core.App;
using CytaRix.Logging;
using MobiWinLoco.GUI;
using Timer = System.Timers.Timer;

namespace MobiWinLoco.General
{
	[BroadcastReceiver]
    public class PowerSaveBroadcastReceiver : BroadcastReceiver
	{
		#region Private Constants

		/// <summary>
		/// Period of time in milliseconds to wait before re checking if the device is still in idle mode
		/// </summary>
		private const int RecheckIdleModeTimeMs = (int)(60 * 1000) * 5;
		#endregion

		#region Protected Properties

		private PowerManager powerManager;
		private Context context;
		private Timer checkIdleModeTimer;

		#endregion

		#region Constructors

		/// <summary>
		/// It is required for the OS to make a default constructor for BroadcastReceivers.
		/// The framework will fail silently when it tries to instantiate the receiver
		/// when we registered it in code (ComponentActivity.RegisterReceiver).
		/// </summary>
		public PowerSaveBroadcastReceiver()
		{
		}

		/// <summary>
		/// Both states are logged at once so the current state is recorded without waiting for a
		/// broadcast, but only after the session is set up.
		/// </summary>
		public PowerSaveBroadcastReceiver(Context context)
		{
			this.context = context;
			powerManager = context.GetSystemService(Context.PowerService) as PowerManager;
			if (AppSession.Initialized)
			{
				LogPowerStatus(PowerManager.ActionDeviceIdleModeChanged);
				LogPowerStatus(PowerManager.ActionPowerSaveModeChanged);
			}
		}

		/// <summary>
		/// Get the intent filter for the device idle mode and power save mode changes. Must be used when registering this receiver.
		/// </summary>
		/// <returns></returns>
		public static IntentFilter GetIntentFilter()
		{
			IntentFilter filter = new IntentFilter();
			filter.AddAction(PowerManager.ActionDeviceIdleModeChanged);
			filter.AddAction(PowerManager.ActionPowerSaveModeChanged);
			return filter;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Only this instance's own powerManager and context are used; an instance made by the
		/// parameterless constructor has neither.
		/// </summary>
		public override void OnReceive(Context context, Intent intent)
		{
			// Broadcasts that arrive before the session is initialized are ignored, because
			// logging needs AppSession.Logger.
			if (AppSession.Initialized)
			{
				switch (intent.Action)
				{
					case PowerManager.ActionDeviceIdleModeChanged:
						LogPowerStatus(PowerManager.ActionDeviceIdleModeChanged);
						break;

					case PowerManager.ActionPowerSaveModeChanged:
						LogPowerStatus(PowerManager.ActionPowerSaveModeChanged);
		
						break;
				}
			}
		}

		#endregion

		#region Protected Methods

		private void LogPowerStatus(string action)
		{
			switch (action)
			{
				case PowerManager.ActionDeviceIdleModeChanged:
					if (powerManager.IsDeviceIdleMode)
					{
						AppSession.Logger.LogMessage(LogSeverity.Warning, "Device is in idle mode! GPS functionality might be limited. Notifying user...");
						ShowIdleWarningNotification();
					}
					else
					{
						AppSession.Logger.LogMessage(LogSeverity.Info, "Device is not in idle mode");
					}
					break;
				case PowerManager.ActionPowerSaveModeChanged:
					if (powerManager.IsPowerSaveMode)
					{
						AppSession.Logger.LogMessage(LogSeverity.Warning, "Device is in power save mode! GPS functionality might be limited");
					}
					else
					{
						AppSession.Logger.LogMessage(LogSeverity.Info, "Device is not in power save mode");
					}
					break;
			}
		}

		/// <summary>
		/// Shows an intent warning notification to the user telling them that their phone is in
		/// Doze mode (Idle mode) which could be stopping looper sending postions. The broadcast and
		/// the recheck timer call it on different threads, so one call runs at a time and one timer
		/// is kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void ShowIdleWarningNotification()
		{
			//Stop checking, we are in idle mode, we shouldnt have to check again until the notification goes away.
			if (checkIdleModeTimer != null)
			{
				checkIdleModeTimer.Stop();
				checkIdleModeTimer.Elapsed -= CheckIdleModeTimer_Elapsed;
				checkIdleModeTimer = null;
			}

			//Not logged in, no need to notify.
			if (AppSession.LoggedIn == false)
			{
				// The timer was already stopped above, so if not logged in there are no more
				// rechecks until the next idle broadcast.
				return;
			}

			//Build the main activity intent
			Intent resultIntent = new Intent(context, typeof(ActivityMain));
			resultIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
			resultIntent.PutExtra("bFromNotification", true);
			// A fixed id makes each repeat replace the earlier notification instead of adding a
			// new one.
			const int loginNotificationId = 4;
			// On newer Android versions a PendingIntent must declare mutability; Immutable meets
			// this rule.
			PendingIntent resultPendingIntent = PendingIntent.GetActivity(context, 0, resultIntent, PendingIntentFlags.Immutable);

			//Sound to play
			Android.Net.Uri alert = Android.Net.Uri.Parse("android.resource://" + AppSession.ApplicationPackageName + "/" + Resource.Raw.BSSoundEffect);

			NotificationCompat.Builder notificationBuilder = new NotificationCompat.Builder(context);
			notificationBuilder.SetContentIntent(resultPendingIntent)
					 .SetContentTitle(Strings.IdleWarningNotification)
					 .SetSmallIcon(Resource.Drawable.notification)
					 .SetSound(alert);

			//Android channel, needed for Oreo or above
			if ((int)Build.VERSION.SdkInt >= 26)
			{
				// From API 26 a notification without a channel is not shown; the channel itself
				// must be created elsewhere.
				notificationBuilder.SetChannelId("LocoIdleNotificationChannel");
			}

			Notification notification = notificationBuilder.Build();

			// Display it
			NotificationManager notificationManager =
			   context.GetSystemService(Context.NotificationService) as NotificationManager;
			notificationManager.Notify(loginNotificationId, notification);

			//Been showed,  periodically check every 5 minutes and show notification again if idle mode still on
			checkIdleModeTimer = new Timer(RecheckIdleModeTimeMs);
			checkIdleModeTimer.Elapsed += CheckIdleModeTimer_Elapsed;
			checkIdleModeTimer.Start();
		}

		/// <summary>
		/// System.Timers raises Elapsed on a thread-pool thread, not the UI thread.
		/// </summary>
		private void CheckIdleModeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// While still idle, the call below stops this timer and starts a new one, so the
			// warning repeats every five minutes.
			if (powerManager.IsDeviceIdleMode)
			{
				//Still in idle mode, boo, notify again
				ShowIdleWarningNotification();
				return;
			}

			//Stop checking, we aren't in idle mode, so the user must have removed the device from idle mode.
			if (checkIdleModeTimer != null)
			{
				checkIdleModeTimer.Stop();
				checkIdleModeTimer.Elapsed -= CheckIdleModeTimer_Elapsed;
				checkIdleModeTimer = null;
			}
		}
		#endregion
	}
}
