/*
 * Shows a confirmation of a material load request: the chosen material's name, the amount and
 * maximum weight, and a warning when the amount falls outside a window just below the maximum. The
 * caller's callback receives Positive or Negative from the buttons, or Cancelled if the dialog is
 * cancelled.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using FenreTor.AppService.MaterialLoadServiceConsumer;
using FenreTor.Apps.PlatformHandler;
using MobiWinLoco.General;

namespace MobiWinLoco.GUI.Dialogs
{
    public class MaterialConfirmDialog : DialogBase
    {
        private MaterialLoadRequest confirmRequest;
        private string confirmMaterial;
        private Action<eDialogResponse> actionButtonClicked;

        public MaterialConfirmDialog(MaterialLoadRequest confirmRequest, string confirmMaterial, string title, string positiveButtonText, string negativeButtonText, Action<eDialogResponse> actionButtonClicked)
            : base(title, null, null, positiveButtonText, negativeButtonText, null)
        {
            this.confirmRequest = confirmRequest;
            this.confirmMaterial = confirmMaterial;
            this.actionButtonClicked = actionButtonClicked;
            // A non-cancelable fragment ignores back-press and outside touches, so the answer
            // comes from the buttons.
            this.Cancelable = false;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_material_confirm, null);

            var tvMaterial = view.FindViewById<TextView>(Resource.Id.tvMaterial);
            var tvAmount = view.FindViewById<TextView>(Resource.Id.tvAmount);
            var tvMaxAmount = view.FindViewById<TextView>(Resource.Id.tvMaxAmount);
            var tvAmountUnit2 = view.FindViewById<TextView>(Resource.Id.tvAmountUnit2);
            var tvWarningMessage = view.FindViewById<TextView>(Resource.Id.tvWarningMessage);

            tvMaterial.Text = confirmMaterial;
            tvAmount.Text = confirmRequest.Amount.ToString();
            tvMaxAmount.Text = confirmRequest.MaxWeight.ToString();
            tvAmountUnit2.Visibility = ViewStates.Gone;

            // The window with no warning runs from MaxWeight - 2 to MaxWeight inclusive. With
            // MaxWeight 30, an amount of 31 warns over the maximum, 27 warns under the minimum,
            // and 28 to 30 hide the warning.
            if (confirmRequest.Amount > confirmRequest.MaxWeight)
            {
                tvWarningMessage.Visibility = ViewStates.Visible;
                tvWarningMessage.Text = Strings.WarningOverMaxLoad;
            }
            else if (confirmRequest.Amount < confirmRequest.MaxWeight - 2)
            {
                tvWarningMessage.Visibility = ViewStates.Visible;
                tvWarningMessage.Text = Strings.WarningUnderMinLoad;
            }
            else
            {
                tvWarningMessage.Visibility = ViewStates.Gone;
            }

            builder.SetView(view);

            // A button is added only when its label is non-empty; if both labels are empty, the
            // dialog has no buttons at all.
            if (PositiveButtonText != null && PositiveButtonText != "")
            {
                builder.SetPositiveButton(PositiveButtonText, (sender, e) =>
                {
                    this.actionButtonClicked(eDialogResponse.Positive);
                });
            }

            if (NegativeButtonText != null && NegativeButtonText != "")
            {
                builder.SetNegativeButton(NegativeButtonText, (sender, e) =>
                {
                    this.actionButtonClicked(eDialogResponse.Negative);
                });
            }

            builder.SetTitle(Title);
            return builder.Create();
        }

        /// <summary>
        /// Reports Cancelled to the callback before the base cancel handling runs.
        /// </summary>
        public override void OnCancel(IDialogInterface p0)
        {
            actionButtonClicked(eDialogResponse.Cancelled);
            base.OnCancel(p0);
        }
    }
}
