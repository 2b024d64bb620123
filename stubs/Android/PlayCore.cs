// Stand-in for Google Play Core in-app updates (not the real library): "no update" unless a test calls Device.SetPlayStoreUpdate,
// and a failed check where a test calls Device.RemovePlayStore
using Android.App;
using Android.Content;
using Com.Google.Android.Play.Core.Tasks;

namespace Com.Google.Android.Play.Core.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }

    public class Task : Java.Lang.Object
    {
        private readonly global::Android.Device device;
        private readonly Java.Lang.Object result;
        private readonly Java.Lang.Exception error;

        internal Task(global::Android.Device device, Java.Lang.Object result, Java.Lang.Exception error = null) { this.device = device; this.result = result; this.error = error; }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            if (error == null) device.Looper.Post(() => listener.OnSuccess(result));
            return this;
        }

        public Task AddOnFailureListener(IOnFailureListener listener)
        {
            if (error != null) device.Looper.Post(() => listener.OnFailure(error));
            return this;
        }
    }
}

namespace Com.Google.Android.Play.Core.Appupdate
{
    public static class AppUpdateType
    {
        public const int Immediate = 1;
    }

    public static class UpdateAvailability
    {
        public const int Unknown = 0;
        public const int UpdateNotAvailable = 1;
        public const int UpdateAvailable = 2;
        public const int DeveloperTriggeredUpdateInProgress = 3;
    }

    public class AppUpdateInfo : Java.Lang.Object
    {
        private readonly int availableVersionCode, installedVersionCode;

        internal AppUpdateInfo(int availableVersionCode, int installedVersionCode)
        {
            this.availableVersionCode = availableVersionCode;
            this.installedVersionCode = installedVersionCode;
        }

        public int AvailableVersionCode() => availableVersionCode;
        /// <summary>
        /// Only two of the four values come back: a store version code of 5 over an installed 4
        /// gives UpdateAvailable, an equal or lower one UpdateNotAvailable.
        /// </summary>
        public int UpdateAvailability() => availableVersionCode > installedVersionCode ? Appupdate.UpdateAvailability.UpdateAvailable : Appupdate.UpdateAvailability.UpdateNotAvailable;
        /// <summary>
        /// The type is ignored here, so every type counts as allowed exactly when an update is
        /// available; Play Core answers per update type.
        /// </summary>
        public bool IsUpdateTypeAllowed(int appUpdateType) => UpdateAvailability() == Appupdate.UpdateAvailability.UpdateAvailable;
    }

    public interface IAppUpdateManager
    {
        Task AppUpdateInfo { get; }
        bool StartUpdateFlowForResult(AppUpdateInfo appUpdateInfo, int appUpdateType, Activity activity, int requestCode);
        Task CompleteUpdate();
    }

    public static class AppUpdateManagerFactory
    {
        public static IAppUpdateManager Create(Context context) => new Manager(context.D);

        private class Manager : IAppUpdateManager
        {
            private readonly global::Android.Device device;
            public Manager(global::Android.Device device) { this.device = device; }

            public Task AppUpdateInfo => device.PlayStoreMissing ? new Task(device, null, new Java.Lang.Exception("The Play Store app is not installed"))
                : new Task(device, new AppUpdateInfo(device.PlayStoreVersionCode, device.Packages.GetPackageInfo(device.Manifest.Package, 0).VersionCode));

            // The store's update screen is another app: recorded by the device, it comes back as Result.Canceled.
            public bool StartUpdateFlowForResult(AppUpdateInfo appUpdateInfo, int appUpdateType, Activity activity, int requestCode)
            {
                activity.StartActivityForResult(new Intent("com.google.android.play.core.UPDATE", global::Android.Net.Uri.Parse("market://details?id=" + activity.PackageName))
                    .PutExtra("versionCode", appUpdateInfo.AvailableVersionCode()).PutExtra("updateType", appUpdateType), requestCode);
                return true;
            }

            /// <summary>
            /// Succeeds at once with a null result and installs nothing.
            /// </summary>
            public Task CompleteUpdate() => new Task(device, null);
        }
    }
}
