/*
 * Checks Google Play for an app update when the launcher activity starts, then moves on to the
 * login activity. OnCreate asks the Play app-update manager for update info asynchronously. A
 * failed query goes straight to login through OnFailure, while a successful one reaches
 * AppUpdateSuccessListener, which either offers an immediate update in a dialog or starts the
 * splash's own launch intent for result with code 600. Results come back through OnActivityResult,
 * and a cancelled update, a first-user update result or any code-600 result leads to
 * StartActivityLogin. The static activityStarted flag, set there, makes later creations of the
 * splash skip the check and open login directly.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Com.Google.Android.Play.Core.Appupdate;
using Java.Lang;
using Android.Runtime;
using Com.Google.Android.Play.Core.Tasks;
using Exception = System.Exception;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace MobiWinCombo.Droid.GUI {

    [Activity(Label = "Loco"
        , Icon = "@drawable/ic_launcher", MainLauncher = true, Name = "se.cytarix.mobiwinposition.android.ActivitySplash"
        , Theme = "@style/Splash")]
    public class ActivitySplash : AppCompatActivity, IOnFailureListener {
        /// <summary>
        /// Static, so it lasts for the whole process and is shared by every splash instance; only
        /// StartActivityLogin sets it.
        /// </summary>
        private static bool activityStarted;
        /// <summary>
        /// Request code handed to StartUpdateFlowForResult and matched in OnActivityResult to
        /// recognise the Play update flow's result.
        /// </summary>
        private const int RequestUpdate = 4711;
        /// <summary>
        /// Only immediate (blocking) updates are offered; the listener checks this type with
        /// IsUpdateTypeAllowed before showing the dialog.
        /// </summary>
        private const int AppUpdateTypeSupported = (int)AppUpdateType.Immediate;

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            // Once login has been reached in this process, a recreated splash goes straight to
            // login without querying Play again.
            if (activityStarted) {
                this.StartActivity(new Intent(this, typeof(MobiWinLoco.GUI.ActivityLogin)));
                Finish();
                return;
            }
            IAppUpdateManager appUpdateManager = AppUpdateManagerFactory.Create(this);
            // The update check is asynchronous. After a check, navigation happens inside
            // AppUpdateSuccessListener; a failed check goes on to login from OnFailure.
            appUpdateManager.AppUpdateInfo.AddOnSuccessListener(new AppUpdateSuccessListener(appUpdateManager, this, RequestUpdate, this.Intent, AppUpdateTypeSupported))
                .AddOnFailureListener(this);
        }
        public void OnFailure(Java.Lang.Exception e) {
            StartActivityLogin();
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == RequestUpdate) {
                switch (resultCode) {
                    case Result.Ok: {
                            break;
                        }
                    case Result.Canceled: {
                            StartActivityLogin();
                            break;
                        }
                    // Result.FirstUser has value 1, which the update flow returns when the update
                    // fails; like a cancel, it continues to login.
                    case Result.FirstUser: {
                            StartActivityLogin();
                            break;
                        }
                    default: break;
                }
            }
            // Code 600 is what AppUpdateSuccessListener uses whenever no update is started, so its
            // result always continues to login.
            if (requestCode == 600) {
                StartActivityLogin();
            }

        }
        /// <summary>
        /// The splash is finished here rather than kept out of history, so that the update flow's
        /// result still reaches OnActivityResult.
        /// </summary>
        private void StartActivityLogin() {
            activityStarted = true;
            this.StartActivity(new Intent(this, typeof(MobiWinLoco.GUI.ActivityLogin)));
            Finish();
        }
    }
    /// <summary>
    /// Receives the result of the update-info query and decides between offering the update and
    /// relaunching the stored intent for result with code 600.
    /// </summary>
    public class AppUpdateSuccessListener : Java.Lang.Object, IOnSuccessListener {
        readonly IAppUpdateManager appUpdateManager;
        readonly Android.App.Activity mainActivity;
        readonly int updateRequest;
        readonly int appUpdateType;
        readonly Android.Content.Intent intent;
        public AppUpdateSuccessListener(IAppUpdateManager appUpdateManager, Android.App.Activity mainActivity, int updateRequest, Android.Content.Intent intent, int appUpdateType) {

            this.appUpdateManager = appUpdateManager;
            this.mainActivity = mainActivity;
            this.updateRequest = updateRequest;
            this.intent = intent;
            this.appUpdateType = appUpdateType;
        }
        public void OnSuccess(Java.Lang.Object p0) {
            // The task result arrives as a plain Java object and must be cast to read update
            // availability.
            var info = p0 as AppUpdateInfo;

            if (info == null) {
                return;
            }

            var updateAvailability = info.UpdateAvailability();
            // For example, UpdateAvailable with immediate updates allowed shows the dialog;
            // UpdateNotAvailable, or any other status, starts the intent with code 600 instead.
            if (updateAvailability == UpdateAvailability.UpdateAvailable || updateAvailability == UpdateAvailability.DeveloperTriggeredUpdateInProgress) {
                if (info.IsUpdateTypeAllowed(appUpdateType)) {
                    AlertDialog Question = new AlertDialog.Builder(mainActivity).Create();
                    Question.SetMessage(MobiWinLoco.Strings.NewUpdateAvailableQuestion);
                    // Non-cancellable, so the user must pick one of the two buttons and the flow
                    // cannot stall on a dismissed dialog.
                    Question.SetCancelable(false);
                    Question.SetButton((int)DialogButtonType.Positive, MobiWinLoco.Strings.Update, (o, args) => {
                        // Play shows its own update screen; its result returns to
                        // mainActivity.OnActivityResult with updateRequest as the request code.
                        appUpdateManager.StartUpdateFlowForResult(info, appUpdateType, mainActivity, updateRequest);
                    });
                    Question.SetButton((int)DialogButtonType.Negative, MobiWinLoco.Strings.NoThanks, (o, args) => { mainActivity.StartActivityForResult(intent, 600); });
                    Question.Show();
                }
                else {
                    mainActivity.StartActivityForResult(intent, 600);
                }
            }
            else if (updateAvailability == UpdateAvailability.UpdateNotAvailable || updateAvailability == UpdateAvailability.Unknown) {
                mainActivity.StartActivityForResult(intent, 600);
            }
            else {
                mainActivity.StartActivityForResult(intent, 600);
            }
        }
        void LaunchRestartDialog(IAppUpdateManager appUpdateManager) {
            AlertDialog Question = new AlertDialog.Builder(mainActivity).Create();
            Question.SetMessage("Application successfully updated! You need to restart the app in order to use this new features");
            Question.SetCancelable(false);
            Question.SetButton((int)DialogButtonType.Positive, "Restart", (o, args) => {
                appUpdateManager.CompleteUpdate();
                mainActivity.StartActivityForResult(intent, 600);
            });
            Question.Show();
        }
    }
}
