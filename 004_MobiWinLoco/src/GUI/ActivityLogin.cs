/*
 * Runs the login screen, from first-start permission checks to handing over to ActivityMain.
 * OnCreate installs crash handlers, wires the views and calls InitApp only once the runtime
 * permissions and the battery optimization exemption are in place; otherwise
 * OnRequestPermissionsResult or OnActivityResult calls InitApp later, when those requests return.
 * InitApp initializes the shared AppSession, asks for background location, prefills the form from
 * saved credentials or config, and reads the logout flags that OnResume shows. A login press
 * contacts the portal through AppSession.PortalClient, whose connection result either reports an
 * error, waits for an accepted update, logs in offline from stored settings, or calls
 * ServiceLogin. The vehicle login result then either prepares the status buttons and starts
 * ActivityMain, offers to force out another driver, falls back to a saved vehicle, or shows the
 * form again with an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using MobiWinLoco.GUI.Dialogs;
using FenreTor.Apps.PlatformHandler;
using FenreTor.Apps.PlatformHandler.Android;
using FenreTor.AppService.AppInfoService;
using FenreTor.AppService.PortalServiceConsumer;
using FenreTor.AppService.PositionServiceConsumer;
using MobiWinLoco.General;
using MobiWinLoco.General.Models;
using Exception = System.Exception;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace MobiWinLoco.GUI
{
    /// <summary>
    /// Name sets the Java class name Android uses for this activity, in place of the generated one.
    /// </summary>
    [Activity(Name = "se.cytarix.mobiwinposition.android.ActivityLogin")]
    public class ActivityLogin : ActivityBase
    {
        /// <summary>
        /// Request code for the battery optimization settings screen started in
        /// CheckActionIgnoreBatteryOptPermission; OnActivityResult matches it to resume InitApp.
        /// Runtime permission requests use code 0 and come back through OnRequestPermissionsResult
        /// instead.
        /// </summary>
        private const int ActionIgnoreBatteryOptPermissionRequestCode = 1;

        /// <summary>
        /// ShowLoginProgress swaps these two views, so only the progress view or the form is
        /// visible at a time.
        /// </summary>
        private View viewLoginStatus;
        private View viewLoginForm;
        private EditText editCustomerCode;
        private EditText editVehicleNumber;
        private TextView textViewLoginStatusMessage;
        private Toolbar toolbar;

        /// <summary>
        /// Computed anew by ContactPortal on each login press, and read when the portal gives no
        /// response and in the default branch of the vehicle login result.
        /// </summary>
        private bool allowedOfflineLogin = false;
        /// <summary>
        /// Set by InitApp from the intent extras and the session, shown once by OnResume and reset
        /// to false there, so a later resume shows no dialog.
        /// </summary>
        private bool showForceLoggedOutDialog = false;
        private bool notifyUser = false;

        /// <summary>
        /// Filled by SetupSavedLoginCredentials. Spinner positions index into this list in the same
        /// order, and ContactPortal searches it for a matching valid entry.
        /// </summary>
        private List<LoginCredentialsModel> loginCredentials;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The crash handlers are installed before any view work, so an exception thrown later
            // in OnCreate already reaches them.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new UnhandledExceptionHandler();
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The view lookups below depend on this layout being set first; FindViewById returns
            // views from it.
            SetContentView(Resource.Layout.ActivityLogin);

            toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            viewLoginStatus = FindViewById<View>(Resource.Id.login_progress);
            viewLoginForm = FindViewById<View>(Resource.Id.login_form);
            textViewLoginStatusMessage = FindViewById<TextView>(Resource.Id.login_status_message);

            editCustomerCode = FindViewById<EditText>(Resource.Id.customer_code);
            editVehicleNumber = FindViewById<EditText>(Resource.Id.vehicle_number);

            // The login button is the only path into ContactPortal and so into the whole login
            // flow.
            FindViewById<Button>(Resource.Id.email_sign_in_button).Click += BtnLogin_Click;

            // Each check starts a request and returns false when something is missing. The &&
            // means the battery request only starts once the permissions are granted. For example,
            // on a first start without location permission, CheckPermissions requests it and
            // returns false, the battery check is skipped, and InitApp runs later from
            // OnRequestPermissionsResult.
            if (CheckPermissions() && CheckActionIgnoreBatteryOptPermission())
            {
                InitApp(bundle);
            }
        }

        private void InitApp(Bundle? bundle = null)
        {
            // A session that is already initialized is kept, also when the activity is recreated.
            // If initialization fails, the screen closes.
            if (!AppSession.Initialized)
            {
                // The session is given the platform handler, the package name and the version code
                // read from the package manager. AppSession.Init reports failure through
                // AppSession.Initialized, which is checked right after.
                var platformHandler = new PlatformHandler(this, "MobiWinLoco", Strings.AppName);
                var packageInfo = PackageManager.GetPackageInfo(PackageName, 0);
                AppSession.Init(platformHandler, PackageName, packageInfo.VersionCode);
                if (!AppSession.Initialized)
                {
                    Finish();
                    return;
                }
            }

            // When background location is missing, a disclaimer dialog leads to a permission
            // request and this method stops here. The permission result calls InitApp again, which
            // skips session setup since it is already done, so the form is only prefilled once
            // background location is granted.
            if (!CheckSensitivePermissions())
            {
                return;
            }

            SetupSavedLoginCredentials();

            // Either the intent extra or the session flag shows the forced logout dialog in
            // OnResume. The session flag is cleared only when the user closes that dialog.
            showForceLoggedOutDialog = (this.Intent.GetBooleanExtra("forcedLoggedOut", false) || AppSession.ForceLoggedOut);
            notifyUser = this.Intent.GetBooleanExtra("notifyUser", false);

            PackageInfo pInfo = PackageManager.GetPackageInfo(PackageName, 0);
            // Only installs whose version code is below this value fetch the Google Play message.
            // The fetch runs as a background task, so the form stays usable meanwhile.
            if (pInfo.VersionCode < 50704200)
            {
                ShowGooglePlayMessage();
                return;
            }
        }

        /// <summary>
        /// Chooses how to prefill the form. More than one saved credential shows a spinner, exactly
        /// one fills both fields directly, and none falls back to the CustomerKey and VehicleNumber
        /// config values, which default to empty.
        /// </summary>
        private void SetupSavedLoginCredentials()
        {
            loginCredentials = AppSession.Repositories.LoginCredentials.GetLoginCredentials();

            Spinner spLoginCredentials = FindViewById<Spinner>(Resource.Id.spLoginCredentials);

            // For example, three saved vehicles give three entries of the form customer code,
            // vehicle name and vehicle number joined by " - ", and choosing one fills the fields
            // through SpLoginCredentials_ItemSelected.
            if (loginCredentials.Count > 1)
            {
                // Several vehicles - show a spinner
                var spinnerArray = loginCredentials
                    .Select(lc => lc.CustomerCode + " - " + lc.VehicleName + " - " + lc.VehicleNumber).ToArray();
                var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem,
                    spinnerArray);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                
                spLoginCredentials.Visibility = ViewStates.Visible;
                spLoginCredentials.Adapter = adapter;
                spLoginCredentials.ItemSelected += SpLoginCredentials_ItemSelected;
            }
            else
            {
                spLoginCredentials.Visibility = ViewStates.Gone;

                string savedCustomerCode;
                string savedVehicleNumber;

                if (loginCredentials.Count == 1)
                {
                    // Count is exactly 1 in this branch, so FirstOrDefault returns that single
                    // entry.
                    LoginCredentialsModel loginCredential = loginCredentials.FirstOrDefault();
                    savedCustomerCode = loginCredential.CustomerCode;
                    savedVehicleNumber = loginCredential.VehicleNumber;
                }
                else
                {
                    // HandleLogin sets these keys to empty once a credential has been saved, so
                    // they only prefill the form while the saved list is empty.
                    savedCustomerCode = AppSession.PlatformHandler.GetStringConfig("CustomerKey", "");
                    savedVehicleNumber = AppSession.PlatformHandler.GetStringConfig("VehicleNumber", "");
                }

                SetCustomerCode(savedCustomerCode);

                editVehicleNumber.Text = savedVehicleNumber;
            }
        }

        /// <summary>
        /// A managed restriction named customerKey wins over the passed code and disables the
        /// field. Because spinner selection also goes through here, choosing another saved vehicle
        /// cannot replace a managed customer code.
        /// </summary>
        private void SetCustomerCode(string customerCode)
        {
            // Managed app config (only valid for Android for Work)
            Bundle restrictions = (GetSystemService(Context.RestrictionsService) as RestrictionsManager).ApplicationRestrictions;
            if (restrictions.ContainsKey("customerKey"))
            {
                editCustomerCode.Text = restrictions.GetString("customerKey");
                editCustomerCode.Enabled = false;
            } else
            {
                editCustomerCode.Text = customerCode;
            }
        }

        /// <summary>
        /// e.Position indexes loginCredentials, which holds the spinner's entries in the same
        /// order. A failure is logged and not rethrown, so the fields keep whatever was set before
        /// the failing step.
        /// </summary>
        private void SpLoginCredentials_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                LoginCredentialsModel loginCredential = loginCredentials[e.Position];

                SetCustomerCode(loginCredential.CustomerCode);
                editVehicleNumber.Text = loginCredential.VehicleNumber;
            } catch (Exception ex)
            {
                AppSession.Logger.LogException("Failed selecting login credentials", ex);
            }
        }

        /// <summary>
        /// Collects every permission not yet granted: fine location always, foreground service from
        /// Android 9 (P), and notifications from Android 13 (Tiramisu). All missing ones go into
        /// one request with code 0, and the method returns true only when none are missing. For
        /// example, a device on Android 12 without foreground service permission requests just that
        /// one and returns false.
        /// </summary>
        private bool CheckPermissions()
        {
            List<string> permissionsNeeded = new List<string>();

            AddPermission(permissionsNeeded, Manifest.Permission.AccessFineLocation);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                AddPermission(permissionsNeeded, Manifest.Permission.ForegroundService);

                if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
                {
                    AddPermission(permissionsNeeded, Manifest.Permission.PostNotifications);
                }
            }

            if (permissionsNeeded.Count > 0)
            {
                ActivityCompat.RequestPermissions(this, permissionsNeeded.ToArray(), 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the permission is already granted. Otherwise it adds the permission to
        /// the list and returns false. CheckPermissions uses the list, and
        /// CheckSensitivePermissions uses the return value.
        /// </summary>
        private bool AddPermission(List<string> permissionsList, string permission)
        {
            if (ContextCompat.CheckSelfPermission(this, permission) != (int)Permission.Granted)
            {
                permissionsList.Add(permission);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Background location exists from Android 10 (Q), so older versions pass. It is requested
        /// on its own, in a separate call from the permissions in CheckPermissions, and only after
        /// a disclaimer dialog.
        /// </summary>
        private bool CheckSensitivePermissions()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                List<string> locationPermissionsNeeded = new List<string>();
                if (!AddPermission(locationPermissionsNeeded, Manifest.Permission.AccessBackgroundLocation))
                {
                    // The dialog is added with CommitAllowingStateLoss, which commits the
                    // transaction even after the activity state has been saved. The dialog
                    // callback requests the permission for any response.
                    RunOnUiThread(() =>
                    {
                        LocationDisclaimerDialog dialog = new LocationDisclaimerDialog(Strings.LocationInformation, Strings.BackgroundLocationDisclaimer, Strings.ButtonOK, null, false, response =>
                        {
                            ActivityCompat.RequestPermissions(this, locationPermissionsNeeded.ToArray(), 0);
                        });

                        FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                        transaction.Add(dialog, "LocationDisclaimerDialog");
                        transaction.CommitAllowingStateLoss();
                    });                   

                    // Returns while the dialog is still open. The flow continues in
                    // OnRequestPermissionsResult after the user answers the permission prompt.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the results of both request paths, since both use code 0. Each permission name
        /// is mapped to its result; later entries overwrite earlier ones of the same name. For
        /// example, a request for location and notifications that returns Granted and Denied shows
        /// the dialog and then asks again for notifications only. An empty result contains no
        /// denial, so it goes on to the battery check and InitApp.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [GeneratedEnum] Permission[] grantResults)
        {
            Dictionary<string, Permission> mapPermissions = new Dictionary<string, Permission>();

            for (int i = 0; i < permissions.Length; i++)
            {
                mapPermissions[permissions[i]] = grantResults[i];
            }

            if (!mapPermissions.Any(m => m.Value == Permission.Denied))
            {
                // The battery check comes before InitApp here too. If it starts the settings
                // screen, InitApp runs from OnActivityResult instead.
                if (CheckActionIgnoreBatteryOptPermission())
                {
                    InitApp();
                }
            }
            else if (mapPermissions.Any(m => m.Value == Permission.Denied))
            {
                // The dialog callback asks again for only the denied permissions. The next result
                // comes back to this method, so the prompt repeats until everything is granted.
                AlertDialogFragment.ShowMessageBox(this, Strings.AppName, Strings.AllPermissionsNeeded, Strings.ButtonOK, null, null, false, -1, response =>
                {
                    ActivityCompat.RequestPermissions(this, mapPermissions.Where(v => v.Value == Permission.Denied).Select(k => k.Key).ToArray(), 0);
                });
            }
        }

        /// <summary>
        /// From Android 6 (M), an app that is not exempt from battery optimization opens the system
        /// screen that asks for the exemption, and the method returns false. The answer arrives in
        /// OnActivityResult with ActionIgnoreBatteryOptPermissionRequestCode. Older versions always
        /// pass.
        /// </summary>
        private bool CheckActionIgnoreBatteryOptPermission()
        {
            PowerManager pm = (PowerManager)GetSystemService(PowerService);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M && !pm.IsIgnoringBatteryOptimizations(PackageName))
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations, Android.Net.Uri.Parse("package:" + PackageName));
                StartActivityForResult(intent, ActionIgnoreBatteryOptPermissionRequestCode);
                return false;
            }

            return true;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // InitApp runs for any result code from the battery screen. It does not check the
            // exemption again, so declining still continues into the app.
            if (requestCode == ActionIgnoreBatteryOptPermissionRequestCode)
            {
                InitApp();
            }
        }

        /// <summary>
        /// The forced logout dialog wins over the plain logout notice, so at most one of the two
        /// appears per resume.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (showForceLoggedOutDialog)
            {
                AppSession.PlatformHandler.ShowMessageNonBlocking(Strings.ForceLoggedOut,
                    Strings.ForceLoggedOutInfo,
                    null, null, Strings.ButtonOK, true, eDialogIcons.MessageboxError, 
                    (response) =>
                    {
                        // Clearing the session flag here means a later InitApp does not show the
                        // forced logout dialog again.
                        AppSession.ForceLoggedOut = false;
                    });
            } else if (notifyUser)
            {
                AppSession.PlatformHandler.ShowMessageNonBlocking(Strings.LoggedOut,
                    Strings.LoggedOutInfo,
                    Strings.ButtonOK, null, null, true, eDialogIcons.MessageboxExclamation, 
                    (response) => { });
            }

            showForceLoggedOutDialog = false;
            notifyUser = false;
        }

        /// <summary>
        /// Removes the update handlers added in ContactPortal. PortalConnectionResult is not listed
        /// because PortaClient_PortalConnected removes itself when it runs.
        /// </summary>
        protected override void OnDestroy()
        {
            AppSession.PortalClient.NewVersionFound -= PortalClient_NewVersionFound;
            AppSession.PortalClient.UpdateBegin -= PortalClient_UpdateBegin;
            AppSession.PortalClient.UpdateProgressChanged -= PortalClient_UpdateProgressChanged;
            AppSession.PortalClient.UpdateFinished -= PortalClient_UpdateFinished;

            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            // The session is closed before the default back handling finishes the activity.
            AppSession.Close();
            base.OnBackPressed();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Logs the exception as critical and passes it to the crash logger. e.Handled is left
        /// unset.
        /// </summary>
        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            AppSession.Logger.LogException(CytaRix.Logging.LogSeverity.Critical,
                "AndroidEnvironment_UnhandledExceptionRaiser", e.Exception);
            AppSession.CrashLogger.LogUnhandledException(e.Exception);
        }

        /// <summary>
        /// The progress view is shown before the portal call starts, so the form stays hidden
        /// during the asynchronous login. The failure paths bring it back with
        /// ShowLoginProgress(false). Both inputs are trimmed, so " AB1 " becomes "AB1".
        /// </summary>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            ShowLoginProgress(true);
            string customerCode = FindViewById<EditText>(Resource.Id.customer_code).Text.Trim();
            string vehicleNumber = FindViewById<EditText>(Resource.Id.vehicle_number).Text.Trim();

            ContactPortal(customerCode, vehicleNumber);
        }

        private void ShowLoginProgress(bool show)
        {
            if (show)
            {
                viewLoginStatus.Visibility = ViewStates.Visible;
                viewLoginForm.Visibility = ViewStates.Gone;
            } else
            {
                viewLoginStatus.Visibility = ViewStates.Gone;
                viewLoginForm.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The trimmed codes are stored on the session, where the offline credential lookup and the
        /// stored settings file name read them later. Offline login needs three things: the global
        /// ForceLoggedOut config is false, a saved valid credential matches both codes exactly with
        /// ordinal ==, and the settings file exists. For example, customer code AB1 needs
        /// AB1_storedsettings.xml in the data directory.
        /// </summary>
        private void ContactPortal(string customerCode, string vehicleNumber)
        {
            AppSession.CustomerCode = customerCode;
            AppSession.VehicleNumber = vehicleNumber;

            allowedOfflineLogin = !AppSession.PlatformHandler.GetBoolConfig("ForceLoggedOut", false) && //Note that this is set globally and will overshadow other user logins
                loginCredentials.Any(lc => lc.CustomerCode == customerCode && 
                              lc.VehicleNumber == vehicleNumber && 
                              lc.Valid) &&
                File.Exists(Path.Combine(AppSession.PlatformHandler.GetDataDirectory(false), 
                    $"{customerCode}_storedsettings.xml"));

            // The connection handler removes itself on the first result, so adding it again on
            // each login press is balanced. The update handlers are only removed in OnDestroy, so
            // they are removed here first, and a second login attempt leaves one of each.
            AppSession.PortalClient.NewVersionFound -= PortalClient_NewVersionFound;
            AppSession.PortalClient.UpdateBegin -= PortalClient_UpdateBegin;
            AppSession.PortalClient.UpdateProgressChanged -= PortalClient_UpdateProgressChanged;
            AppSession.PortalClient.UpdateFinished -= PortalClient_UpdateFinished;
            // Connect reports back through PortalConnectionResult with the response and an update
            // flag. NewVersionFound and the update events may be raised during the connection to
            // ask about and download a newer version.
            AppSession.PortalClient.PortalConnectionResult += PortaClient_PortalConnected;
            AppSession.PortalClient.NewVersionFound += PortalClient_NewVersionFound;
            AppSession.PortalClient.UpdateBegin += PortalClient_UpdateBegin;
            AppSession.PortalClient.UpdateProgressChanged += PortalClient_UpdateProgressChanged;
            AppSession.PortalClient.UpdateFinished += PortalClient_UpdateFinished;
            // Connect uses the session customer code set at the top of this method, with the
            // package name and version code stored by AppSession.Init.
            AppSession.PortalClient.Connect(AppSession.CustomerCode, AppSession.ApplicationPackageName,
                AppSession.ApplicationVersionCode);
        }

        /// <summary>
        /// The progress dialog closes either way. On success the downloaded file path goes to the
        /// platform update procedure and the login does not continue here. On failure the vehicle
        /// login goes ahead with ServiceLogin.
        /// </summary>
        private void PortalClient_UpdateFinished(bool bSuccess, string strUpdateFilePath)
        {
            AppSession.PlatformHandler.CloseProgressBarDialog();
            if (bSuccess)
            {
                AppSession.PlatformHandler.RunUpdateProcedure(strUpdateFilePath);
            } else
            {
                ServiceLogin();
            }            
        }

        /// <summary>
        /// The percentage is passed straight through to the progress dialog that
        /// PortalClient_UpdateBegin opened.
        /// </summary>
        private void PortalClient_UpdateProgressChanged(int iPercentCompleted)
        {
            AppSession.PlatformHandler.UpdateProgressBarDialog(iPercentCompleted);
        }

        private void PortalClient_UpdateBegin()
        {
            AppSession.PlatformHandler.ShowProgressBarDialog(Strings.DownloadingUpdate, DialogTheme.System);
        }

        /// <summary>
        /// Returns the user's answer to the portal client as a bool. After showing the Yes/No
        /// dialog, the method loops until the dialog callback sets iSet to 1, then returns true
        /// only when Button1 (Yes) was pressed.
        /// </summary>
        private bool PortalClient_NewVersionFound(string strNewVersion)
        {
            bool bUpdate = false;
            int iSet = 0;

            AppSession.PlatformHandler.ShowMessageNonBlocking(
                Strings.NewVersion,
                string.Format(Strings.NewUpdateAvailable, strNewVersion),
                Strings.ButtonYes,
                Strings.ButtonNo,
                null,
                true,
                eDialogIcons.MessageboxExclamation,
                dialogResponse =>
                {
                    bUpdate = (dialogResponse == eDialogResponse.Button1);
                    iSet = 1;
                });

            do
            {
            } while (iSet != 1);

            return bUpdate;
        }

        /// <summary>
        /// Removes itself first, so each Connect call is answered once. A null response means no
        /// portal answer and leads either back to the form or into the offline path. The
        /// invalid-customer codes mark the customer field. Any other response sets the service URL
        /// and continues the login unless an update was accepted. View changes are posted with
        /// RunOnUiThread.
        /// </summary>
        private void PortaClient_PortalConnected(PortalResponse response, bool bUpdate)
        {
            AppSession.PortalClient.PortalConnectionResult -= PortaClient_PortalConnected;
            if (response == null)
            {
                if (!allowedOfflineLogin)
                {
                    RunOnUiThread(() =>
                    {
                        ShowLoginProgress(false);
                    });
                }
                else
                {
                    AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Info, "Loading settings from file and logging in offline");
                    // This is the same file whose existence ContactPortal checked. Loading can
                    // still return null, which reshows the form with a short message.
                    AppSession.GlobalSettings = Data.MobiWinLocoSettings.SettingsFromConfigFile(Path.Combine(AppSession.PlatformHandler.GetDataDirectory(false), $"{AppSession.CustomerCode}_storedsettings.xml"));

                    if (AppSession.GlobalSettings == null)
                    {
                        AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Warning, "Failed to load settings from file or no file found");
                        RunOnUiThread(() =>
                        {
                            ShowLoginProgress(false);
                        });
                        AppSession.PlatformHandler.ShowQuickMessageNonBlocking(Strings.CouldNotLoadSettingsFromFile);
                        return;
                    }
                    
                    // With no portal response, the service URL comes from the settings loaded from
                    // the file.
                    SetServiceUrls(AppSession.GlobalSettings.ServiceUrl);
                    ServiceLogin();
                }
            } else if (response.ResultCode == eResultCode.InvalidCustomerProjectOrPackage || response.ResultCode == eResultCode.UnkownError)
            {
                RunOnUiThread(() =>
                {
                    // InvalidCustomerProjectOrPackage and UnkownError both put the invalid
                    // customer key error on the customer field, with the error icon in the
                    // right-hand slot. The compound drawable arguments are left, top, right and
                    // bottom.
                    FindViewById<EditText>(Resource.Id.customer_code).SetError(Strings.InvalidCustomerKey, null);
                    FindViewById<EditText>(Resource.Id.customer_code).SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.error, 0);
                    ShowLoginProgress(false);
                });             
            }
            else
            {
                // The portal's service URL replaces the one in the current settings and is applied
                // to the session and the position client.
                AppSession.GlobalSettings.ServiceUrl = response.ServiceUrl;
                SetServiceUrls(response.ServiceUrl);
                // While the accepted update downloads, its end goes on with the login
                // (PortalClient_UpdateFinished).
                if (bUpdate)
                {
                    return;
                }

                // Handle Combo transition info here.
                if (AppSession.GlobalSettings.ComboTransitionDeadline != null &&
                    !string.IsNullOrEmpty(AppSession.GlobalSettings.ComboTransitionInfoBeforeDeadline) &&
                    !string.IsNullOrEmpty(AppSession.GlobalSettings.ComboTransitionInfoAfterDeadline))
                {
                    string sInfoText = "";
                    // Local time at or after the deadline selects the after-deadline text. The
                    // deadline is known to be non-null from the check above.
                    if (DateTime.Now >= AppSession.GlobalSettings.ComboTransitionDeadline)
                    {
                        sInfoText = AppSession.GlobalSettings.ComboTransitionInfoAfterDeadline;
                    }
                    else
                    {
                        sInfoText = AppSession.GlobalSettings.ComboTransitionInfoBeforeDeadline;
                    }

                    // %date% becomes the deadline as a two-digit day, a slash and the month
                    // without a leading zero. A single-digit day therefore gets a leading zero,
                    // and a single-digit month does not.
                    sInfoText = sInfoText.Replace("%date%", AppSession.GlobalSettings.ComboTransitionDeadline.Value.ToString("dd'/'M"));

                    AppSession.PlatformHandler.ShowMessageNonBlocking(null, sInfoText, Strings.DownloadCombo, Strings.ButtonCancel, null, false, eDialogIcons.None,
                        dialogResponse =>
                        {
                            if (dialogResponse == eDialogResponse.Button1)
                            {
                                try
                                {
                                    // Opens the store page through a market: link. If that throws,
                                    // the error is logged and the same page is opened as a web
                                    // link.
                                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + "se.cytarix.mobiwincombo.android")));
                                }
                                catch (Exception ex)
                                {
                                    AppSession.LogException(CytaRix.Logging.LogSeverity.Error, "Could not open google play for Combo. Trying browser.", ex);
                                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + "se.cytarix.mobiwincombo.android")));
                                }

                                ServiceLogin();
                            }
                            else
                            {
                                ServiceLogin();
                            }
                        });
                }
                else
                {
                    ServiceLogin();
                }
            }
        }

        private void SetServiceUrls(string url)
        {
            // The session keeps the URL, and the position client is pointed at the same value
            // before its handlers are wired.
            AppSession.ServiceUrl = url;
            AppSession.PositionServiceClient.SetServiceUrl(AppSession.ServiceUrl);
            // The submission handler goes to the new proxy. The registration handler stays on the
            // client, so it is removed first and calling this twice in one session leaves one.
            AppSession.PositionServiceClient.MaterialLoadRegistered -= AppSession.SenderThread.ServiceClient_MaterialLoadRegistered;
            AppSession.PositionServiceClient.PositionsWithDeviceIdentifierSubmitted += AppSession.SenderThread.PositionServiceClient_PositionsSubmitted;
            AppSession.PositionServiceClient.MaterialLoadRegistered += AppSession.SenderThread.ServiceClient_MaterialLoadRegistered;
        }

        private void ServiceLogin(bool forceLogin = false)
        {
            // The vehicle number is read from the field and trimmed, as the value stored in
            // AppSession.VehicleNumber is.
            string vehicleNr = FindViewById<EditText>(Resource.Id.vehicle_number).Text.Trim();
            // The handler is added before the login call, so a result raised during the call is
            // not missed. PositionServiceClient_LoggedIn removes it on the first result.
            AppSession.LoggedInEvent += PositionServiceClient_LoggedIn;

            if (forceLogin)
            {
                // ForceLogin is only reached with forceLogin true, which comes from the
                // VehicleAlreadyActive dialog answered with Yes.
                AppSession.PositionServiceClient.ForceLogin(vehicleNr);
            }
            else
            {
                AppSession.PositionServiceClient.Login(vehicleNr);
            }
        }

        private void PositionServiceClient_LoggedIn(AuthenticateVehicleResponse authenticateVehicleResponse)
        {
            AppSession.LoggedInEvent -= PositionServiceClient_LoggedIn;
            // A null response gives a null ResponseCode. That matches no case, so it takes the
            // default branch, the same as an unreached server.
            switch (authenticateVehicleResponse?.ResponseCode)
            {
                case AuthenticateVehicleResponse.AuthenticationSuccessCode.Successful:
                    AppSession.PlatformHandler.SetBoolConfig("ForceLoggedOut", false); // User has successfully logged in, reset any attempts to force logout globally
                    // The server's vehicle is passed on, so HandleLogin takes the online branch
                    // and saves it as a credential.
                    HandleLogin(authenticateVehicleResponse.Vehicle);
                    break;
                // The vehicle is already in use by another driver. The user can force the login
                // or go back to the form.
                case AuthenticateVehicleResponse.AuthenticationSuccessCode.VehicleAlreadyActive:
                    AppSession.PlatformHandler.ShowMessageNonBlocking(Strings.AnotherUserUsesThisVehicleNow, 
                        Strings.ForceLogOutCurrentActiveDriverQuestion,
                        Strings.ButtonYes, Strings.ButtonNo, null, false, eDialogIcons.MessageboxError, 
                        response =>
                        {
                            // Yes calls ServiceLogin(true), which adds the result handler again;
                            // it was removed at the top of this method, so one handler is active.
                            // No shows the form again.
                            if (response == eDialogResponse.Button1)
                            {
                                ServiceLogin(true);
                            }
                            else
                            {
                                ShowLoginProgress(false);
                            }
                        });             
                    break;
                // The server's message is logged, and the vehicle field gets the invalid vehicle
                // error.
                case AuthenticateVehicleResponse.AuthenticationSuccessCode.Fail:
                    AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Info, $"Failed to login vehicle: {authenticateVehicleResponse.Message}");
                    HandleFailedLogin(true);
                    break;
                default:
                    // This branch covers a null response and any unlisted code. The saved
                    // credential is looked up by the session codes that ContactPortal stored.
                    if (allowedOfflineLogin)
                    {
                        var loginCredential =
                            AppSession.Repositories.LoginCredentials.GetLoginCredentials(AppSession.CustomerCode,
                                AppSession.VehicleNumber);
                        // A missing credential or a VehicleId of -1 is logged and falls through to
                        // HandleFailedLogin, which shows the general server error.
                        if (loginCredential == null || loginCredential.VehicleId == -1)
                        {
                            AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Error, "Allowed offline login, but saved vehicle had an id of -1. Showing user that service is not reachable.");
                        } else {
                            
                            // The offline vehicle is rebuilt from the saved credential fields,
                            // because no server vehicle exists on this path.
                            AppSession.Vehicle = new VehicleModel()
                            {
                                strVehicleNumber = loginCredential.VehicleNumber,
                                iVehicleId = loginCredential.VehicleId,
                                iVehicleStatusNumber = loginCredential.VehicleStatusNumber,
                                iVehicleGroupId = loginCredential.VehicleGroupId,
                                strVehicleName = loginCredential.VehicleName,
                                iVehicleTypeId = loginCredential.VehicleTypeId
                            };

                            AppSession.PlatformHandler.ShowMessageNonBlocking(Strings.Offline,
                                Strings.OfflineInfo,
                                Strings.ButtonOK,
                                null, null, true, eDialogIcons.None,
                                r =>
                                {
                                    // The offline vehicle was set just above. HandleLogin(null,
                                    // false) keeps it, and the offline branch reads settings from
                                    // the file.
                                    AppSession.HandleLoginSetup();
                                    HandleLogin(null, false);
                                });
                            // Returning skips HandleFailedLogin. The login continues from the
                            // dialog callback once the offline notice is closed.
                            return;
                        }
                    }

                    HandleFailedLogin();
                    break;
            }
        }

        /// <summary>
        /// The error always goes on the vehicle field. IncorrectVehicle picks the invalid vehicle
        /// text, and the default picks the general server error.
        /// </summary>
        private void HandleFailedLogin(bool IncorrectVehicle = false)
        {
            RunOnUiThread(() =>
            {
                FindViewById<EditText>(Resource.Id.vehicle_number).SetError(
                    IncorrectVehicle ? Strings.InvalidVehicle : Strings.GeneralServerError, null);
                FindViewById<EditText>(Resource.Id.vehicle_number).SetCompoundDrawablesWithIntrinsicBounds(
                    0, 0, Resource.Drawable.error, 0);
                ShowLoginProgress(false);
            });
        }

        /// <summary>
        /// When serverContact is false, vehicle is null and the offline vehicle already set is
        /// kept. Only the serverContact branch reads its fields.
        /// </summary>
        private void HandleLogin(VehicleModel vehicle, bool serverContact = true)
        {
            // LoggedIn is set at the start on both the online and the offline path, before
            // settings or buttons are checked.
            AppSession.LoggedIn = true;
            AppSession.Vehicle = vehicle ?? AppSession.Vehicle;
            if (serverContact)
            {
                // The server vehicle is saved or updated with LastUsed set to the current UTC
                // time. When InsertOrUpdate returns true, the four setup config keys are emptied,
                // and later starts prefill from the saved credential list instead.
                if (AppSession.Repositories.LoginCredentials.InsertOrUpdate(new LoginCredentialsModel()
                {
                    CustomerCode = AppSession.CustomerCode,
                    VehicleNumber = vehicle.strVehicleNumber,
                    VehicleName = vehicle.strVehicleName,
                    LastUsed = DateTime.UtcNow,
                    VehicleId = vehicle.iVehicleId,
                    VehicleStatusNumber = vehicle.iVehicleStatusNumber,
                    VehicleGroupId = vehicle.iVehicleGroupId,
                    VehicleTypeId = vehicle.iVehicleTypeId
                }))
                {
                    // Insert successful, clear setup from app config
                    AppSession.PlatformHandler.SetStringConfig("CustomerKey", "");
                    AppSession.PlatformHandler.SetStringConfig("VehicleNumber", "");
                    AppSession.PlatformHandler.SetStringConfig("LastValidCustomerKey", "");
                    AppSession.PlatformHandler.SetStringConfig("LastValidVehicleNumber", "");
                }
            } else
            {
                AppSession.SenderThread.CouldSendLastPositionBatch = false;
            }

            // The app version, device name and OS version are reported on both the online and the
            // offline path.
            AppSession.AppInfoServiceClient.AddAppVersion((int)FenreTor.AppService.AppInfoService.eAppType.FenreTor_Loco_2020,
                (int)FenreTor.AppService.AppInfoService.eOSType.Android,
                AppSession.ApplicationVersionCode.ToString(), AppSession.PlatformHandler.GetDeviceName(),
                AppSession.PlatformHandler.GetOSVersion());

            // Handle non-hardcoded buttons
            if (AppSession.GlobalSettings != null &&
                (AppSession.GlobalSettings.Button1 != null ||
                 AppSession.GlobalSettings.Button2 != null ||
                 AppSession.GlobalSettings.Button3 != null ||
                 AppSession.GlobalSettings.Button4 != null ||
                 AppSession.GlobalSettings.Button5 != null ||
                 AppSession.GlobalSettings.Button6 != null))
            {
                StartActivity(typeof(ActivityMain));
                Finish();
            }
            else
            {
                // Get buttons from vehicle type
                if (serverContact)
                {
                    AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Info, "No material load buttons, using statuses from vehicle type.");
                    if (AppSession.Vehicle != null)
                    {
                        AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Info, $"Vehicle type Id: {AppSession.Vehicle.iVehicleTypeId}");
                    }

                    // The handler is added before the request and removes itself on the first
                    // answer. ActivityMain is then started from that handler.
                    AppSession.PositionServiceClient.VehicleStatusesByVehicleNumberReceived += PositionServiceClient_VehicleStatusesByVehicleNumberReceived;
                    AppSession.PositionServiceClient.GetVehicleStatusesByVehicleNumber();
                    
                } else
                {
                    AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Info, "Loading settings from file and logging in offline");
                    // The offline path loads the stored settings file here. If loading returns
                    // null, the form is shown again and the activity stays open.
                    AppSession.GlobalSettings = Data.MobiWinLocoSettings.SettingsFromConfigFile(Path.Combine(AppSession.PlatformHandler.GetDataDirectory(false), $"{AppSession.CustomerCode}_storedsettings.xml"));

                    if (AppSession.GlobalSettings == null)
                    {
                        AppSession.Logger.LogMessage(CytaRix.Logging.LogSeverity.Warning, "Failed to load settings from file or no file found");
                        ShowLoginProgress(false);
                        AppSession.PlatformHandler.ShowQuickMessageNonBlocking(Strings.CouldNotLoadSettingsFromFile);
                        return;
                    }

                    StartActivity(typeof(ActivityMain));
                    Finish();
                }
            }
        }

        private void HandleGetProjects(bool success)
        {
            StartActivity(typeof(ActivityMain));
            Finish();
            HandleFailedLogin(true);
        }

        /// <summary>
        /// Removes itself first. If the server list is null or empty, the statuses stored for the
        /// session vehicle number are used instead. A non-empty list is saved again and mapped in
        /// order onto Button1 to Button6. ActivityMain starts at the end in every case.
        /// </summary>
        private void PositionServiceClient_VehicleStatusesByVehicleNumberReceived(List<LocoButton> vehicleStatuses)
        {
            AppSession.PositionServiceClient.VehicleStatusesByVehicleNumberReceived -= PositionServiceClient_VehicleStatusesByVehicleNumberReceived;

            // Could not get statuses from server, check if saved statues exist and send them as message btns
            if (vehicleStatuses == null || vehicleStatuses.Count == 0)
            {
                vehicleStatuses = AppSession.OpenVehicleStatusesBinaryFromBinary(AppSession.VehicleNumber);
            }

            if (vehicleStatuses != null && vehicleStatuses.Count > 0)
            {
                // Save so they are available next time aswell.
                AppSession.SaveVehicleStatusesBinary(vehicleStatuses, AppSession.VehicleNumber);

                // Insert vehicle statuses here.
                for (int i = 0; i < vehicleStatuses.Count; i++)
                {
                    // Every status, including any after the sixth, is converted and passed to
                    // AddOriginalStatusFromButton. Only the first six also get a button slot.
                    var button = Data.MobiWinLocoSettings.Button.FromLocoButton(vehicleStatuses[i]);
                    AppSession.GlobalSettings.AddOriginalStatusFromButton(button);
                    switch (i)
                    {
                        case 0:
                            AppSession.GlobalSettings.Button1 = button;
                            break;
                        case 1:
                            AppSession.GlobalSettings.Button2 = button;
                            break;
                        case 2:
                            AppSession.GlobalSettings.Button3 = button;
                            break;
                        case 3:
                            AppSession.GlobalSettings.Button4 = button;
                            break;
                        case 4:
                            AppSession.GlobalSettings.Button5 = button;
                            break;
                        case 5:
                            AppSession.GlobalSettings.Button6 = button;
                            break;
                    }
                }

                // Check if there are less than 6 elements and if so, remove the rest of the elements
                switch (vehicleStatuses.Count)
                {
                    case 1:
                        AppSession.GlobalSettings.Button2 = null;
                        AppSession.GlobalSettings.Button3 = null;
                        AppSession.GlobalSettings.Button4 = null;
                        AppSession.GlobalSettings.Button5 = null;
                        AppSession.GlobalSettings.Button6 = null;
                        break;
                    case 2:
                        AppSession.GlobalSettings.Button3 = null;
                        AppSession.GlobalSettings.Button4 = null;
                        AppSession.GlobalSettings.Button5 = null;
                        AppSession.GlobalSettings.Button6 = null;
                        break;
                    case 3:
                        AppSession.GlobalSettings.Button4 = null;
                        AppSession.GlobalSettings.Button5 = null;
                        AppSession.GlobalSettings.Button6 = null;
                        break;
                    case 4:
                        AppSession.GlobalSettings.Button5 = null;
                        AppSession.GlobalSettings.Button6 = null;
                        break;
                    case 5:
                        AppSession.GlobalSettings.Button6 = null;
                        break;
                }
            }

            // ActivityMain starts even when neither the server nor the stored copy gave any
            // statuses. In that case the buttons are left unchanged.
            StartActivity(typeof(ActivityMain));
            Finish();
        }

        /// <summary>
        /// The HTTP fetch runs in a Task that is created and then started, off the UI thread, and
        /// its .Result calls block only that background thread. A response without a success status
        /// shows nothing.
        /// </summary>
        private void ShowGooglePlayMessage()
        {
            // Show message if a newer version exists on Google play
            Task newVersionFound = new Task(() =>
            {
                using (HttpClient client = new HttpClient())
                {
                    // The portal URL is joined to the Apps path without adding a separator.
                    HttpResponseMessage result = client.GetAsync($"{AppSession.PortalClient.PortalUrl}Apps/{PackageName}/GooglePlayInfo/info.txt").Result;

                    if (result.IsSuccessStatusCode)
                    {
                        byte[] data = result.Content.ReadAsByteArrayAsync().Result;
                        // The body is decoded as UTF-8 and shown as the message text. The dialog
                        // is posted to the UI thread.
                        string infoText = Encoding.UTF8.GetString(data, 0, data.Length);

                        RunOnUiThread(() =>
                        {
                            AppSession.PlatformHandler.ShowMessageNonBlocking(null,
                                infoText,
                                Strings.GoToGooglePlay,
                                Strings.Later, null, false, eDialogIcons.MessageboxExclamation, dialogResponse =>
                                {
                                    if (dialogResponse == eDialogResponse.Button1)
                                    {
                                        try
                                        {
                                            // Only ActivityNotFoundException is caught, which is
                                            // thrown when no app can open the market: link. In
                                            // that case the error is logged and a message says
                                            // Google Play is not available.
                                            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + "se.cytarix.mobiwinposition.android")));
                                        }
                                        catch (ActivityNotFoundException ex)
                                        {
                                            AppSession.Logger.LogException(CytaRix.Logging.LogSeverity.Error, "Google Play not available on user's device.", ex);
                                            AppSession.PlatformHandler.ShowMessageNonBlocking(null, 
                                                Strings.GooglePlayNotAvailable, 
                                                Strings.ButtonOK, null, null, true, eDialogIcons.None, r => { });
                                        }
                                    }
                                });
                        });
                    }
                }
            });

            newVersionFound.Start();
        }
    }
}
