/*
 * Asks a yes/no question with a custom layout whose own Yes and No buttons, title and message
 * replace the builder's standard ones. Each button reports Positive or Negative to the callback
 * and then dismisses the dialog.
 */
using System;
using CytaRix.Logging;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FenreTor.Apps.PlatformHandler;

using MobiWinLoco.General;

namespace MobiWinLoco.GUI.Dialogs
{
    class StatusAlertDialog : DialogBase
    {
        private View customDialogView;
        private Action<eDialogResponse> dialogEvent;
        /// <summary>
        /// Kept so the click handlers can dismiss the dialog they belong to.
        /// </summary>
        private AlertDialog alertDialog;

        public StatusAlertDialog(Context context, string strMessage, string strTitle, string strPositiveButtonText, string strNegativeButtonText, Action<eDialogResponse> dialogEvent)
            : base(strTitle, strMessage, null, strPositiveButtonText, strNegativeButtonText, null)
        {
            this.dialogEvent = dialogEvent;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false);
            customDialogView = Activity.LayoutInflater.Inflate(Resource.Layout.status_alert_dialog, null);

            builder.SetView(customDialogView);

            var btnYes = customDialogView.FindViewById<Button>(Resource.Id.BtnYes);
            // Button texts come straight from the base labels. Unlike the other dialogs, both
            // buttons are shown even when a label is null or empty.
            btnYes.Text = PositiveButtonText;
            btnYes.Click += BtnYes_Click;

            var btnNo = customDialogView.FindViewById<Button>(Resource.Id.BtnNo);
            btnNo.Text = NegativeButtonText;
            btnNo.Click += BtnNo_Click;

            var lblMessage = customDialogView.FindViewById<TextView>(Resource.Id.lblMessage);
            lblMessage.Text = Message;

            var lblTitle = customDialogView.FindViewById<TextView>(Resource.Id.lblTitle);
            lblTitle.Text = Title;

            alertDialog = builder.Create();
            return alertDialog;
        }

        void BtnYes_Click(object sender, EventArgs e)
        {
            // The callback runs before Dismiss, while the dialog is still showing.
            dialogEvent(eDialogResponse.Positive);
            alertDialog.Dismiss();
        }

        void BtnNo_Click(object sender, EventArgs e)
        {
            dialogEvent(eDialogResponse.Negative);
            alertDialog.Dismiss();
        }
    }
}
