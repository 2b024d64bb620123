// Stand-in for Android.App (not the real framework)
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public enum StartCommandResult { Sticky = 1, NotSticky = 2 }

    [Flags]
    public enum StartCommandFlags { }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public ForegroundService ForegroundServiceType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
    }

    public class Application : ContextWrapper
    {
        public static Context Context => Device.Current?.Application;
    }

    public class Activity : ContextWrapper
    {
        internal enum State { Created, Resumed, Paused, Destroyed }

        internal State Lifecycle;
        internal Activity Caller;
        internal int? RequestCode;
        internal View ContentView;
        internal Menu OptionsMenu;
        private LayoutInflater inflater;

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => Lifecycle == State.Destroyed;
        public LayoutInflater LayoutInflater => inflater ??= LayoutInflater.From(this);
        public MenuInflater MenuInflater => new MenuInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (D.Looper.IsCurrentThread) action(); else D.Looper.Post(action);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => D.StartActivity(this, intent, requestCode);
        public void RequestPermissions(string[] permissions, int requestCode) => D.Permissions.Request(this, permissions, requestCode);

        public void Finish()
        {
            IsFinishing = true;
            D.Looper.Post(() => D.Finished(this));
        }

        /// <summary>
        /// This stub always passes a null bundle, so an activity never gets saved state here,
        /// unlike Android, which passes the saved bundle when it recreates an activity.
        /// </summary>
        internal void Create() { Lifecycle = State.Created; OnCreate(null); }
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void Resume()
        {
            if (Lifecycle == State.Resumed || IsDestroyed) return;
            Lifecycle = State.Resumed;
            OnResume();
        }

        internal void Pause()
        {
            if (Lifecycle != State.Resumed) return;
            Lifecycle = State.Paused;
            OnPause();
        }

        internal void Destroy()
        {
            Pause();
            if (IsDestroyed) return;
            IsFinishing = true;
            Lifecycle = State.Destroyed;
            OnDestroy();
        }
    }

    public abstract class Service : ContextWrapper
    {
        private int foregroundId;

        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }
        public virtual void OnTaskRemoved(Intent rootIntent) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public void StartForeground(int id, Notification notification)
        {
            foregroundId = id;
            // The notification goes through the same channel and permission checks as Notify, so
            // with a missing channel it is only logged and dropped here. Android rejects a
            // startForeground notification with an invalid channel and crashes the app.
            D.Notifier.Notify(id, notification);
        }

        public void StopForeground(bool removeNotification)
        {
            if (removeNotification && foregroundId != 0) D.Notifier.Cancel(foregroundId);
            foregroundId = 0;
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal string TitleText;
        internal View ContentView;
        internal bool IsCancelable = true;
        internal Action Cancelled, Dismissed;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        internal bool IsShowing;

        public void SetTitle(string title) => TitleText = title;
        public void SetCancelable(bool flag) => IsCancelable = flag;

        public void Show()
        {
            if (IsShowing) return;
            Context.D.ShowDialog(this);
            IsShowing = true;
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Context.D.HideDialog(this);
            Dismissed?.Invoke();
        }

        public void Cancel()
        {
            if (!IsShowing) return;
            Cancelled?.Invoke();
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        internal string MessageText;
        internal readonly Button[] Buttons = new Button[3];
        internal string[] Items;
        internal EventHandler<DialogClickEventArgs> ItemsHandler;

        protected AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => MessageText = message;
        public void SetView(View view) => ContentView = view;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); };
            Buttons[-1 - whichButton] = button;
        }

        internal void PickItem(int position)
        {
            ItemsHandler?.Invoke(this, new DialogClickEventArgs(position));
            Dismiss();
        }

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context) { }
            protected override AlertDialog NewDialog() => new AlertDialog(Context);
        }
    }

    public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object
        where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : AlertDialog
    {
        private readonly List<Action<TDialog>> steps = new List<Action<TDialog>>();

        protected AlertDialogBuilder(Context context) { Context = context; }

        public Context Context { get; }
        protected abstract TDialog NewDialog();
        private TBuilder Step(Action<TDialog> step) { steps.Add(step); return (TBuilder)this; }

        public TBuilder SetTitle(string title) => Step(d => d.SetTitle(title));
        public TBuilder SetMessage(string message) => Step(d => d.SetMessage(message));
        public TBuilder SetView(View view) => Step(d => d.SetView(view));
        /// <summary>
        /// The icon id is ignored in this stub and adds no step, whereas Android shows the icon in
        /// the dialog title.
        /// </summary>
        public TBuilder SetIcon(int iconId) => (TBuilder)this;
        public TBuilder SetCancelable(bool cancelable) => Step(d => d.SetCancelable(cancelable));
        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Positive, text, handler));
        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Negative, text, handler));
        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton((int)DialogButtonType.Neutral, text, handler));
        public TBuilder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Step(d => { d.Items = items; d.ItemsHandler = handler; });

        public TDialog Create()
        {
            var dialog = NewDialog();
            steps.ForEach(s => s(dialog));
            return dialog;
        }

        public TDialog Show()
        {
            var dialog = Create();
            dialog.Show();
            return dialog;
        }
    }

    public enum NotificationImportance { Low = 2, Max = 5 }

    public enum NotificationVisibility { Public = 1 }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text, ChannelId;
        internal bool Ongoing;

        internal Notification Copy() => (Notification)MemberwiseClone();
        public override string ToString() => $"[{ChannelId}] {Title}" + (string.IsNullOrEmpty(Text) ? "" : ": " + Text) + (Ongoing ? " (ongoing)" : "");
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// Only the id is kept in this stub. The name and importance are dropped, and the vibration
        /// and sound setters below do nothing, while Android stores all of these on the channel.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }

        public string Id { get; }
        public Android.Graphics.Color LightColor { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public void SetVibrationPattern(long[] pattern) { }
        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes) { }
    }

    // Notifications as the device shows them; on API 26+ only in a created channel, on API 33+ only with POST_NOTIFICATIONS.
    public class NotificationManager : Java.Lang.Object
    {
        internal Device Dev;
        internal readonly Dictionary<int, Notification> Shown = new Dictionary<int, Notification>();
        private readonly HashSet<string> channels = new HashSet<string>();

        public void CreateNotificationChannel(NotificationChannel channel) { lock (Shown) channels.Add(channel.Id); }

        public void Notify(int id, Notification notification)
        {
            lock (Shown)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !channels.Contains(notification.ChannelId ?? ""))
                    Dev.Log($"notification {id} dropped: no channel '{notification.ChannelId}'");
                else if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu && !Dev.Permissions.Check("android.permission.POST_NOTIFICATIONS"))
                    Dev.Log($"notification {id} not shown: POST_NOTIFICATIONS not granted");
                else
                    Shown[id] = notification;
            }
        }

        public void Cancel(int id) { lock (Shown) Shown.Remove(id); }
        public void CancelAll() { lock (Shown) Shown.Clear(); }
    }

    [Flags]
    public enum PendingIntentFlags { Mutable = 0x2000000, Immutable = 0x4000000 }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent() { }

        /// <summary>
        /// Only the mutability-flag check is imitated. The context, request code and intent are
        /// ignored and the result holds nothing, while Android keeps the intent and matches pending
        /// intents by request code and intent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S && (flags & (PendingIntentFlags.Mutable | PendingIntentFlags.Immutable)) == 0)
                throw new ArgumentException("Targeting S+ requires FLAG_IMMUTABLE or FLAG_MUTABLE when creating a PendingIntent.");
            return new PendingIntent();
        }
    }
}
