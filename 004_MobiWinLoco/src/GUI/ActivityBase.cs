/*
 * Base activity that connects every screen to the shared session. It reports foreground and
 * background transitions to General.AppSession, installs handlers that log uncaught Java and
 * managed exceptions, and finishes the screen when the session raises ForceLogOut. OnCreate
 * subscribes and OnDestroy unsubscribes, so subclasses must call both base methods.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using CytaRix.Logging;
using Java.Lang;
using Thread = Java.Lang.Thread;

namespace MobiWinLoco.GUI
{
    public class ActivityBase : AppCompatActivity
    {
        /// <summary>
        /// Kept in a field so OnDestroy removes the exact delegate that OnCreate added.
        /// </summary>
        private EventHandler<RaiseThrowableEventArgs> eventUnhandledExceptionRaiser;

        public bool IsVisible { get; set; }

        protected override void OnPause()
        {
            this.IsVisible = false;
            // A paused screen starts the session's background timer, and the next OnResume of any
            // activity stops it again.
            General.AppSession.StartBackgroundTimer();
            base.OnPause();
        }

        protected override void OnResume()
        {
            this.IsVisible = true;
            // Sets this activity as the platform handler's ActiveActivity on every resume, so the
            // value follows the screen that came to the front last.
            if (General.AppSession.PlatformHandler != null)
            {
                ((FenreTor.Apps.PlatformHandler.PlatformHandler)General.AppSession.PlatformHandler).ActiveActivity = this;
            }
            General.AppSession.StopBackgroundTimer();
            General.AppSession.InBackground = false;
            base.OnResume();
        }

        protected override void OnCreate(Bundle bundle)
        {
            General.AppSession.ActiveAppTask = true;
            base.OnCreate(bundle);

            // Register global exception handler for catching threaded exceptions.
            Thread.DefaultUncaughtExceptionHandler = new UnhandledExceptionHandler();

            // Each created activity replaces the process-wide Java handler and adds its own
            // managed handler. With several activities alive, one managed exception is therefore
            // logged once per live activity.
            this.eventUnhandledExceptionRaiser = this.AndroidEnvironment_UnhandledExceptionRaiser;
            AndroidEnvironment.UnhandledExceptionRaiser += this.eventUnhandledExceptionRaiser;

            // The login screen does not subscribe, because a forced logout navigates to it.
            if (!(this is ActivityLogin))
                General.AppSession.ForceLogOut += this.Session_ForceLogOut;
        }

        void Session_ForceLogOut(object sender, EventArgs e)
        {
            // ATTN: Only finish the activity if it's visible. Other activities may be running.
            if (this.IsVisible)
            {
                Intent loginIntent = new Intent();
                loginIntent.SetClass(this, typeof(ActivityLogin));
                // NewTask with ClearTask drops the existing back stack, and the forcedLoggedOut
                // extra is set for the login screen to read.
                loginIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                loginIntent.PutExtra("forcedLoggedOut", true);
                this.StartActivity(loginIntent);
            }
            // Every subscribed activity finishes, visible or not, but only the visible one starts
            // the login screen.
            this.Finish();
        }

        protected override void OnDestroy()
        {
            if (!(this is ActivityLogin))
                General.AppSession.ForceLogOut -= this.Session_ForceLogOut;
            AndroidEnvironment.UnhandledExceptionRaiser -= this.eventUnhandledExceptionRaiser;
            base.OnDestroy();
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            General.AppSession.Logger.LogException(LogSeverity.Critical, "AndroidEnvironment_UnhandledExceptionRaiser", e.Exception);
            General.AppSession.CrashLogger.LogUnhandledException(e.Exception);
        }
    }

    public class UnhandledExceptionHandler : Java.Lang.Object, Thread.IUncaughtExceptionHandler
    {
        public void UncaughtException(Thread thread, Throwable ex)
        {
            // The Java Throwable is wrapped in a System.Exception that carries only its message
            // and inner exception, and is then passed to both loggers.
            General.AppSession.Logger.LogException(LogSeverity.Critical, "Java, UncaughtException", new System.Exception(ex.Message, ex.InnerException));
            General.AppSession.CrashLogger.LogUnhandledException(new System.Exception(ex.Message, ex.InnerException));
        }
    }
}
