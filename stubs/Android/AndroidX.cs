// Stand-in for the AndroidX libraries (AppCompat, Core, Fragment) (not the real framework)
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public string Title { get; set; }
        internal bool HomeAsUp;
        internal override string Describe() => $"\"{Title}\"" + (HomeAsUp ? " (up)" : "");
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        private readonly Toolbar toolbar;
        internal ActionBar(Toolbar toolbar) { this.toolbar = toolbar; }

        public string Title { get => toolbar.Title; set => toolbar.Title = value; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => toolbar.HomeAsUp = showHomeAsUp;
    }

    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar) { Title = Title };
        }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context) { }
            protected override AlertDialog NewDialog() => new AlertDialog(Context);
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context, string channelId = null) { notification.ChannelId = channelId; }

            private Builder Set(Action<Notification> set) { set(notification); return this; }
            public Builder SetContentTitle(string title) => Set(n => n.Title = title);
            public Builder SetContentText(string text) => Set(n => n.Text = text);
            public Builder SetChannelId(string channelId) => Set(n => n.ChannelId = channelId);
            public Builder SetOngoing(bool ongoing) => Set(n => n.Ongoing = ongoing);
            /// <summary>
            /// These four setters ignore their argument in this stub, so the built notification has
            /// no tap intent, icon, color or sound, unlike the AndroidX builder, which stores each
            /// one.
            /// </summary>
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetColor(int argb) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Notification Build() => notification.Copy();
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int CheckSelfPermission(Context context, string permission) => (int)context.CheckSelfPermission(permission);
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        private FragmentManager fragmentManager;
        public FragmentManager SupportFragmentManager => fragmentManager ??= new FragmentManager(this);
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly FragmentActivity Host;
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity host) { Host = host; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(Fragment fragment)
        {
            fragments.Add(fragment);
            fragment.Attach(this);
        }

        internal void Remove(Fragment fragment)
        {
            if (fragments.Remove(fragment)) fragment.Detach();
        }
    }

    // Commit runs the operations later on the UI thread, as Android does.
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        /// <summary>
        /// The tag is dropped in this stub, so a fragment added here cannot be found by tag later,
        /// unlike AndroidX, which records the tag on the fragment.
        /// </summary>
        public FragmentTransaction Add(Fragment fragment, string tag) { operations.Add(() => manager.Add(fragment)); return this; }
        /// <summary>
        /// Returns 0 in this stub, whereas AndroidX returns the back-stack entry id, or a negative
        /// number when the transaction was not added to the back stack. Neither this nor
        /// CommitAllowingStateLoss checks for saved state, so AndroidX's exception for committing
        /// after the state is saved never happens here.
        /// </summary>
        public int Commit() { manager.Host.D.Looper.Post(() => { if (!manager.Host.IsDestroyed) operations.ForEach(o => o()); }); return 0; }
        public int CommitAllowingStateLoss() => Commit();
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; private set; }
        public FragmentManager FragmentManager { get; private set; }
        public bool RetainInstance { get; set; }

        internal void Attach(FragmentManager manager)
        {
            FragmentManager = manager;
            Activity = manager.Host;
            Created();
        }

        internal virtual void Created() { }
        internal void Detach() => Activity = null;
    }

    public class DialogFragment : Fragment
    {
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        internal override void Created()
        {
            var dialog = OnCreateDialog(null);
            dialog.SetCancelable(Cancelable);
            dialog.Cancelled = () => OnCancel(dialog);
            dialog.Dismissed = () => FragmentManager.Remove(this);
            dialog.Show();
        }
    }
}
