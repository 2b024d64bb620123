/*
 * Asks the user to pick a depot from a list and a project from a spinner, then calls back with the
 * depot and the project's id. The depot choice lives in the adapter's SelectedItemPosition, which
 * row taps set. The project spinner starts on the session's active project when that project is
 * among the visible ones. Every outcome other than Positive passes a null depot and -1 as the
 * project id.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

using FenreTor.AppService.MaterialLoadServiceConsumer;
using FenreTor.AppService.RestServices.Clients.Droid;
using FenreTor.Apps.PlatformHandler;

using MobiWinLoco.General;

namespace MobiWinLoco.GUI.Dialogs
{
    public class SelectProjectAndDepotDialog : DialogBase
    {
        private List<DepotModel> depots;
        private Action<eDialogResponse, DepotModel, int> actionButtonClicked;
        /// <summary>
        /// Kept in a field so the item click handler, which runs after OnCreateDialog returns, can
        /// update the selection.
        /// </summary>
        private DepotAdapter depotAdapter;

        public SelectProjectAndDepotDialog(List<DepotModel> depots, string title, string positiveButtonText, string negativeButtonText, Action<eDialogResponse, DepotModel, int> actionButtonClicked )
            : base(title, null, null, positiveButtonText, negativeButtonText, null)
        {
            this.depots = depots;
            this.actionButtonClicked = actionButtonClicked;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_selectdepot, null);

            var lvDepotDistributors = view.FindViewById<ListView>(Resource.Id.lvDepotDistributor);
            depotAdapter = new DepotAdapter(Activity, depots);
            lvDepotDistributors.Adapter = depotAdapter;
            lvDepotDistributors.ItemClick += LvDepotDistributor_ItemClick;

            var spProject = view.FindViewById<Spinner>(Resource.Id.spProject);
            MaterialProjectArrayAdapter projectAdapter = new MaterialProjectArrayAdapter(Activity, AppSession.VisibleProjects);
            spProject.Adapter = projectAdapter;

            if (AppSession.ActiveProject != null)
            {
                // Matched by ProjectId. With no active project, or no match, the spinner keeps its
                // default position.
                var activeProjectIndex = AppSession.VisibleProjects.FindIndex(p => p.ProjectId == AppSession.ActiveProject.ProjectId);
                if (activeProjectIndex >= 0)
                {
                    spProject.SetSelection(activeProjectIndex);
                }
            }

            builder.SetView(view);

            if (PositiveButtonText != null && PositiveButtonText != "")
            {
                builder.SetPositiveButton(PositiveButtonText, (sender, e) =>
                {
                    // A negative position means no depot was tapped; the positive button then
                    // reports Negative instead of Positive.
                    if (depotAdapter.SelectedItemPosition >= 0)
                    {
                        // Indexes the depots list directly; the adapter was built from this same
                        // list, so the positions line up.
                        DepotModel selectedDepot = depots[depotAdapter.SelectedItemPosition];
                        this.actionButtonClicked(eDialogResponse.Positive, selectedDepot, projectAdapter.GetItemAtPosition(spProject.SelectedItemPosition).ProjectId);
                    }
                    else
                    {
                        this.actionButtonClicked(eDialogResponse.Negative, null, -1);
                    }
                });
            }

            if (NegativeButtonText != null && NegativeButtonText != "")
            {
                builder.SetNegativeButton(NegativeButtonText, (sender, e) =>
                {
                    this.actionButtonClicked(eDialogResponse.Negative, null, -1);
                });
            }

            builder.SetTitle(Title);
            return builder.Create();
        }

        private void LvDepotDistributor_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Stores the tapped row and redraws the list so the adapter can render the new
            // selection.
            depotAdapter.SelectedItemPosition = e.Position;
            depotAdapter.NotifyDataSetChanged();
        }

        public override void OnCancel(IDialogInterface p0)
        {
            actionButtonClicked(eDialogResponse.Cancelled, null, -1);
            base.OnCancel(p0);
        }
    }
}
