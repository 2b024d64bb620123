/*
 * Runs the main screen of a logged-in session. OnCreate shows one button per configured status,
 * fills the project spinner when project change is allowed, hooks the session and sender events
 * and starts the positioning service; OnDestroy unhooks them. A status button sets the session's
 * current status and, by its flags, opens one of the material dialogs. Each positive dialog answer
 * builds a request, stores it in the session repositories and, once it is stored, wakes the sender
 * thread. A config flag stays set between starting and finishing an extended load, which switches
 * that button from the new-load dialog to the unloading choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using FenreTor.Apps.PlatformHandler;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using MobiWinLoco.Data;
using MobiWinLoco.General;
using MobiWinLoco.GUI.Dialogs;
using MobiWinLoco.Services;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace MobiWinLoco.GUI
{
    /// <summary>
    /// The main screen: up to six status buttons from the settings, the material loads they start, and the project
    /// change. It starts the positioning service and watches the power states while it lives.
    /// </summary>
    [Activity(Label = "Loco", Name = "se.cytarix.mobiwinposition.android.ActivityMain")]
    public class ActivityMain : ActivityBase
    {
        /// <summary>
        /// Config flag for an extended material load that is started and not yet finished.
        /// </summary>
        private const string MaterialLoadOpenConfig = "MaterialLoadOpen";
        /// <summary>
        /// Amounts and maximum loads above this many tonnes are taken for typing errors.
        /// </summary>
        private const double MaxReasonableLoad = 100;

        private MobiWinLocoSettings.Button[] buttons;
        private TextView tvStatus;
        private Spinner spProject;
        private PowerSaveBroadcastReceiver powerSaveReceiver;
        /// <summary>
        /// Lasting status to return to after a momentary one; null while no momentary status is
        /// pending.
        /// </summary>
        private int? statusBeforeMomentary;
        /// <summary>
        /// Spinner position of the active project; -1 when the active project is not in the list,
        /// so the first selection event counts as a change.
        /// </summary>
        private int shownProjectPosition;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ActivityMain);
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));

            var settings = AppSession.GlobalSettings;
            // Slot i of this array pairs with buttonIds[i]. A null slot leaves its layout button
            // untouched, with whatever visibility the layout gives it.
            buttons = new[] { settings.Button1, settings.Button2, settings.Button3, settings.Button4, settings.Button5, settings.Button6 };
            int[] buttonIds = { Resource.Id.btnStatus1, Resource.Id.btnStatus2, Resource.Id.btnStatus3, Resource.Id.btnStatus4, Resource.Id.btnStatus5, Resource.Id.btnStatus6 };
            for (int i = 0; i < buttons.Length; i++)
            {
                var button = buttons[i];
                if (button == null)
                {
                    continue;
                }
                var view = FindViewById<Button>(buttonIds[i]);
                view.Text = button.Text;
                view.Visibility = ViewStates.Visible;
                // button is declared inside the loop, so each click handler captures its own
                // setting rather than the last one.
                view.Click += (sender, e) => StatusButton_Click(button);
            }

            tvStatus = FindViewById<TextView>(Resource.Id.tvStatus);
            ShowStatus();

            spProject = FindViewById<Spinner>(Resource.Id.spProject);
            if (settings.ProjectChangeEnabled)
            {
                spProject.Visibility = ViewStates.Visible;
                ShowProjects();
                spProject.ItemSelected += SpProject_ItemSelected;
                // Subscribed only here, but OnDestroy removes it unconditionally, which does
                // nothing when it was never added.
                SenderThread.ProjectListUpdated += SenderThread_ProjectListUpdated;
            }

            // Both are removed in OnDestroy, so the session stops calling a destroyed activity.
            AppSession.PositioningServiceActivityUpdated += AppSession_PositioningServiceActivityUpdated;
            AppSession.ForceLogOut += AppSession_ForceLogOut;

            // Notification channels exist only from Android 8.0 (API 26), so older versions skip
            // this step.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                PositioningService.CreateNotificationChannel(this);
            }
            powerSaveReceiver = new PowerSaveBroadcastReceiver(this);
            RegisterReceiver(powerSaveReceiver, PowerSaveBroadcastReceiver.GetIntentFilter());

            // The running flag is set right after the start is requested; StopLogging clears it
            // again.
            StartService(new Intent(this, typeof(PositioningService)).SetAction(PositioningService.START_LOGGING));
            AppSession.PositioningServiceRunning = true;
        }

        protected override void OnDestroy()
        {
            // Only the receiver and the handlers are released here; the positioning service keeps
            // running and is stopped by logging out or a forced logout.
            UnregisterReceiver(powerSaveReceiver);
            AppSession.PositioningServiceActivityUpdated -= AppSession_PositioningServiceActivityUpdated;
            AppSession.ForceLogOut -= AppSession_ForceLogOut;
            SenderThread.ProjectListUpdated -= SenderThread_ProjectListUpdated;
            base.OnDestroy();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.activity_main, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuLogFile:
                    StartActivity(typeof(ActivityLogFile));
                    break;
                case Resource.Id.menuLogOut:
                    // Only a Positive answer logs out; any other answer leaves the session
                    // running.
                    ShowDialog(new StatusAlertDialog(this, GetString(Resource.String.log_out_question), GetString(Resource.String.log_out),
                        Strings.ButtonYes, Strings.ButtonNo, response =>
                        {
                            if (response == eDialogResponse.Positive)
                            {
                                LogOut();
                            }
                        }));
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void LogOut()
        {
            // The session is marked logged out before the service stops and the login screen
            // starts, and Finish takes this screen off the back stack.
            AppSession.LoggedIn = false;
            StopLogging();
            StartActivity(typeof(ActivityLogin));
            Finish();
        }

        /// <summary>
        /// A forced logout ends the logging as a log out does; ActivityBase shows the login.
        /// </summary>
        private void AppSession_ForceLogOut(object sender, EventArgs e)
        {
            StopLogging();
        }

        private void StopLogging()
        {
            AppSession.PositioningServiceRunning = false;
            StopService(new Intent(this, typeof(PositioningService)));
        }

        private void ShowDialog(DialogBase dialog)
        {
            // Each dialog is tagged with its type name in the fragment manager.
            dialog.Show(SupportFragmentManager, dialog.GetType().Name);
        }

        /// <summary>
        /// Every button sets its status; the material buttons then open their dialogs.
        /// </summary>
        private void StatusButton_Click(MobiWinLocoSettings.Button button)
        {
            // A momentary status lasts for the next stored position, then the lasting status comes back.
            if (!button.Momental)
            {
                // A lasting status drops any pending return, so it stays after the next position.
                statusBeforeMomentary = null;
            }
            else if (statusBeforeMomentary == null)
            {
                // Only the first momentary press saves the status. With lasting A, then momentary
                // B, then momentary C, A is saved once, so the return goes to A, not B.
                statusBeforeMomentary = AppSession.CurrentStatus;
            }
            AppSession.CurrentStatus = button.Status;
            // While this flag stays set, the position handler below does not revert a momentary
            // status.
            AppSession.TriggerBatchingAfterNextPosition = true;
            ShowStatus();

            // The checks run in this order, so a button with both MaterialLoad and
            // MaterialLoadExtended gets the plain material dialog, and a button with none of the
            // flags only sets the status.
            if (button.MaterialLoad)
            {
                ShowMaterialSelectDialog(button);
            }
            else if (button.MaterialLoadExtended && AppSession.PlatformHandler.GetBoolConfig(MaterialLoadOpenConfig, false))
            {
                ShowUnloadingTypeDialog();
            }
            else if (button.MaterialLoadExtended)
            {
                ShowNewMaterialSelectDialog(button, NewMaterialSelectDialog.ValidationFault.None);
            }
            else if (button.MaterialLogging)
            {
                ShowMaterialLoggingDialog(button);
            }
        }

        private void AppSession_PositioningServiceActivityUpdated()
        {
            // The restore waits for a position update that arrives with the batching flag cleared,
            // and does nothing when no momentary status is pending.
            if (statusBeforeMomentary == null || AppSession.TriggerBatchingAfterNextPosition)
            {
                return;
            }
            AppSession.CurrentStatus = statusBeforeMomentary.Value;
            statusBeforeMomentary = null;
            // The event is not assumed to arrive on the UI thread, so the text view is updated
            // there.
            RunOnUiThread(ShowStatus);
        }

        private void ShowStatus()
        {
            // The first configured button with the current status names it. Several buttons
            // sharing one status show the first one's text, and an unknown status shows an empty
            // line.
            tvStatus.Text = buttons.FirstOrDefault(b => b != null && b.Status == AppSession.CurrentStatus)?.Text ?? "";
        }

        private void ShowMaterialSelectDialog(MobiWinLocoSettings.Button button)
        {
            ShowDialog(new MaterialSelectDialog(button.Materials, button.Text, Strings.ButtonOK, Strings.ButtonCancel, (response, materialLoad) =>
            {
                if (response != eDialogResponse.Positive)
                {
                    return;
                }
                // A zero or negative amount reopens the same dialog without storing anything;
                // Cancel just closes it.
                if (materialLoad.Amount <= 0)
                {
                    ShowMaterialSelectDialog(button);
                    return;
                }
                var position = AppSession.PosLast;
                materialLoad.TimeStamp = DateTime.UtcNow;
                // Without a last position the coordinates stay null here, while the other requests
                // fall back to 0.
                materialLoad.NS = position?.dfNS;
                materialLoad.EW = position?.dfEW;
                // The sender is woken only when the insert reports success.
                if (AppSession.Repositories.MaterialLoads.Insert(materialLoad))
                {
                    AppSession.SenderThread.TriggerSend();
                }
            }));
        }

        /// <summary>
        /// Material logging picks among the button's logging materials, whose value is the load type id.
        /// </summary>
        private void ShowMaterialLoggingDialog(MobiWinLocoSettings.Button button)
        {
            // The load type id travels as the material value text and is parsed back with
            // int.Parse when the request is built.
            var materials = button.MaterialsForLogging.Select(m => new MobiWinLocoSettings.ButtonMaterial
            {
                DisplayValue = m.DisplayValue,
                MaterialValue = m.MaterialLoadLoadTypeId.ToString()
            }).ToList();

            ShowDialog(new MaterialSelectDialog(materials, button.Text, Strings.ButtonOK, Strings.ButtonCancel, (response, materialLoad) =>
            {
                if (response != eDialogResponse.Positive)
                {
                    return;
                }
                if (materialLoad.Amount <= 0)
                {
                    ShowMaterialLoggingDialog(button);
                    return;
                }
                var position = AppSession.PosLast;
                // A missing position gives 0, 0, and a missing active project gives a null project
                // id.
                var request = new MaterialLoggingRequest
                {
                    Identifier = Guid.NewGuid(),
                    DateTimeUtc = DateTime.UtcNow,
                    NS = position?.dfNS ?? 0,
                    EW = position?.dfEW ?? 0,
                    Amount = materialLoad.Amount,
                    MaterialLoadLoadTypeId = int.Parse(materialLoad.Material),
                    MaterialLoadProjectId = AppSession.ActiveProject?.ProjectId
                };
                if (AppSession.Repositories.MaterialLoggingRequests.Insert(request))
                {
                    AppSession.SenderThread.TriggerSend();
                }
            }));
        }

        /// <summary>
        /// Zero amounts and unreasonable values open the dialog again with the fault shown.
        /// </summary>
        private void ShowNewMaterialSelectDialog(MobiWinLocoSettings.Button button, NewMaterialSelectDialog.ValidationFault fault)
        {
            ShowDialog(new NewMaterialSelectDialog(button.Materials, button.Text, Strings.ButtonOK, Strings.ButtonCancel, fault, (response, request) =>
            {
                if (response != eDialogResponse.Positive)
                {
                    return;
                }
                // The zero check comes first. Amount 0 with max 120 reports LargerThanZero, amount
                // 50 with max 120 reports UnreasonableValues, and exactly 100 passes, since the
                // test is strictly greater.
                if (request.Amount <= 0 || request.MaxWeight <= 0)
                {
                    ShowNewMaterialSelectDialog(button, NewMaterialSelectDialog.ValidationFault.LargerThanZero);
                }
                else if (request.Amount > MaxReasonableLoad || request.MaxWeight > MaxReasonableLoad)
                {
                    ShowNewMaterialSelectDialog(button, NewMaterialSelectDialog.ValidationFault.UnreasonableValues);
                }
                else
                {
                    ShowMaterialConfirmDialog(button, request);
                }
            }));
        }

        private void ShowMaterialConfirmDialog(MobiWinLocoSettings.Button button, MaterialLoadRequest request)
        {
            // The request's load type id must match a button material whose value parses to that
            // integer; that material's display text names it in the confirmation.
            string material = button.Materials.First(m => int.TryParse(m.MaterialValue, out int id) && id == request.MaterialLoadLoadTypeId).DisplayValue;

            ShowDialog(new MaterialConfirmDialog(request, material, GetString(Resource.String.confirm_material_load), Strings.ButtonOK, Strings.ButtonCancel, response =>
            {
                if (response != eDialogResponse.Positive)
                {
                    return;
                }
                var position = AppSession.PosLast;
                // Identifier, time and position are set only on confirmation, so they reflect the
                // moment of OK rather than the first dialog.
                request.Identifier = Guid.NewGuid();
                request.TimeStamp = DateTime.UtcNow;
                request.NS = position?.dfNS ?? 0;
                request.EW = position?.dfEW ?? 0;
                if (AppSession.Repositories.MaterialLoadRequests.Insert(request))
                {
                    // The open flag is set only after a stored request, so a failed insert leaves
                    // the next extended press on the new-load dialog.
                    AppSession.PlatformHandler.SetBoolConfig(MaterialLoadOpenConfig, true);
                    AppSession.SenderThread.TriggerSend();
                }
            }));
        }

        private void ShowUnloadingTypeDialog()
        {
            // e.Which is the tapped row, mapped back to a type by the same utility that built the
            // list, so both must keep one order. Dismissing the list leaves the load open.
            new AlertDialog.Builder(this)
                .SetTitle(GetString(Resource.String.unloading_type))
                .SetItems(MaterialLoadEnumUtils.GetMaterialLoadTypeStringList(),
                    (sender, e) => FinishMaterialLoad(MaterialLoadEnumUtils.GetTypeFromIndexInArray(e.Which)))
                .Show();
        }

        /// <summary>
        /// Unloading at a depot or into a distributor vehicle asks where and for which project; unloading by the
        /// vehicle itself is stored at once for the active project.
        /// </summary>
        private void FinishMaterialLoad(MaterialLoadMaterialLoadUnloadingType unloadingType)
        {
            // Unloading by the vehicle itself needs no depot or project choice.
            if (unloadingType == MaterialLoadMaterialLoadUnloadingType.Self)
            {
                StoreFinishMaterialLoad(unloadingType, null, AppSession.ActiveProject?.ProjectId);
                return;
            }

            // Depot and distributor choices need the project list; without it a toast is shown and
            // nothing is stored.
            if (AppSession.VisibleProjects == null)
            {
                AppSession.PlatformHandler.ShowQuickMessageNonBlocking(GetString(Resource.String.projects_not_loaded));
                return;
            }

            // A missing depot or distributor list becomes an empty one, so the dialog still opens.
            var depots = (unloadingType == MaterialLoadMaterialLoadUnloadingType.Depot ? AppSession.VisibleDepots : AppSession.VisibleDistributors)
                ?? new List<DepotModel>();
            ShowDialog(new SelectProjectAndDepotDialog(depots, unloadingType.ToDescriptiveString(), Strings.ButtonOK, Strings.ButtonCancel, (response, depot, projectId) =>
            {
                if (response == eDialogResponse.Positive)
                {
                    StoreFinishMaterialLoad(unloadingType, depot.Id, projectId);
                }
            }));
        }

        private void StoreFinishMaterialLoad(MaterialLoadMaterialLoadUnloadingType unloadingType, int? depotId, int? projectId)
        {
            var position = AppSession.PosLast;
            // The one chosen id goes to DepotId for a depot or DistributorVehicleId for a
            // distributor vehicle; Self leaves both null.
            var request = new FinishMaterialLoadRequest
            {
                Identifier = Guid.NewGuid(),
                DateTimeUtc = DateTime.UtcNow,
                NS = position?.dfNS ?? 0,
                EW = position?.dfEW ?? 0,
                UnloadingType = unloadingType,
                DepotId = unloadingType == MaterialLoadMaterialLoadUnloadingType.Depot ? depotId : null,
                DistributorVehicleId = unloadingType == MaterialLoadMaterialLoadUnloadingType.DistributorVehicle ? depotId : null,
                MaterialLoadProjectId = projectId
            };
            if (AppSession.Repositories.FinishMaterialLoadRequests.Insert(request))
            {
                // The flag is cleared only for a stored request, so after a failed insert the next
                // extended press still offers the unloading choice.
                AppSession.PlatformHandler.SetBoolConfig(MaterialLoadOpenConfig, false);
                AppSession.SenderThread.TriggerSend();
            }
        }

        /// <summary>
        /// The spinner starts on the active project, or on the first one while none is active; the spinner then reports
        /// that one as selected, which makes it active.
        /// </summary>
        private void ShowProjects()
        {
            var projects = AppSession.VisibleProjects;
            if (projects == null)
            {
                return;
            }
            // FindIndex gives -1 when no project is active or the active one is not listed.
            // Math.Max then selects position 0, whose selection event differs from -1 and so
            // activates the first project. If the active project sits at, say, index 2, the event
            // for 2 matches and nothing is sent.
            shownProjectPosition = projects.FindIndex(p => p.ProjectId == AppSession.ActiveProject?.ProjectId);
            spProject.Adapter = new MaterialProjectArrayAdapter(this, projects);
            spProject.SetSelection(Math.Max(0, shownProjectPosition));
        }

        private void SenderThread_ProjectListUpdated()
        {
            // The event is not assumed to arrive on the UI thread, so the spinner is refilled
            // there.
            RunOnUiThread(ShowProjects);
        }

        private void SpProject_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The event for the position already shown, such as the one SetSelection reports after
            // ShowProjects, is ignored, so no duplicate change request is sent.
            if (e.Position == shownProjectPosition)
            {
                return;
            }
            shownProjectPosition = e.Position;
            AppSession.ActiveProject = AppSession.VisibleProjects[e.Position];
            var request = new ProjectChangeRequest
            {
                ChangeToProjectId = AppSession.ActiveProject.ProjectId,
                ChangeTime = DateTime.UtcNow,
                VehicleNumber = AppSession.VehicleNumber
            };
            // The change is recorded with the vehicle number and UTC time, and the sender is woken
            // only when it was stored.
            if (AppSession.Repositories.ProjectChangeRequests.Insert(request))
            {
                AppSession.SenderThread.TriggerSend();
            }
        }
    }
}
