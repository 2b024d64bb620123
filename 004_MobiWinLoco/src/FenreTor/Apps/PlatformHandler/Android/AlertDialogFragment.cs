/*
 * Each message box is a fragment that the fragment manager shows. ShowMessageBox builds it and
 * shows it under the class name. OnCreateDialog turns the stored texts and icon into an
 * Android.App.AlertDialog. Every button press or cancel ends in the one callback passed in.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using AlertDialog = Android.App.AlertDialog;

namespace FenreTor.Apps.PlatformHandler.Android
{
    /// <summary>
    /// Message box with up to three buttons, answered as Button1 (positive), Button2 (negative) and
    /// Button3 (neutral); a button without text is left out. An icon id of -1 shows no icon.
    /// </summary>
    public class AlertDialogFragment : DialogFragment
    {
        private string title;
        private string message;
        private string[] buttonTexts;
        private int iconId;
        private Action<eDialogResponse> actionButtonClicked;

        public AlertDialogFragment(string title, string message, string button1Text, string button2Text, string button3Text, bool cancelable, int iconId, Action<eDialogResponse> actionButtonClicked)
        {
            this.title = title;
            this.message = message;
            // Index 0, 1 and 2 become the positive, negative and neutral buttons in
            // OnCreateDialog, so the order of the constructor arguments decides which answer a
            // button gives.
            this.buttonTexts = new[] { button1Text, button2Text, button3Text };
            this.iconId = iconId;
            this.actionButtonClicked = actionButtonClicked;
            // When false, back presses and outside touches do not cancel the dialog, so OnCancel
            // and the Cancelled answer cannot occur.
            Cancelable = cancelable;
            // A retained fragment survives configuration changes such as rotation, so these
            // constructor-set fields are still there when the dialog is created again.
            RetainInstance = true;
        }

        public static void ShowMessageBox(AppCompatActivity activity, string title, string message, string button1Text, string button2Text, string button3Text, bool cancelable, int iconId, Action<eDialogResponse> actionButtonClicked)
        {
            new AlertDialogFragment(title, message, button1Text, button2Text, button3Text, cancelable, iconId, actionButtonClicked)
                .Show(activity.SupportFragmentManager, nameof(AlertDialogFragment));
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(title);
            builder.SetMessage(message);
            if (iconId != -1)
            {
                builder.SetIcon(iconId);
            }
            if (!string.IsNullOrEmpty(buttonTexts[0]))
            {
                builder.SetPositiveButton(buttonTexts[0], (sender, e) => actionButtonClicked(eDialogResponse.Button1));
            }
            if (!string.IsNullOrEmpty(buttonTexts[1]))
            {
                builder.SetNegativeButton(buttonTexts[1], (sender, e) => actionButtonClicked(eDialogResponse.Button2));
            }
            if (!string.IsNullOrEmpty(buttonTexts[2]))
            {
                builder.SetNeutralButton(buttonTexts[2], (sender, e) => actionButtonClicked(eDialogResponse.Button3));
            }
            return builder.Create();
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            // Cancelling reports Cancelled through the same callback as the buttons, before the
            // base handling. A button press dismisses the dialog without passing here, so each way
            // out reports once.
            actionButtonClicked(eDialogResponse.Cancelled);
            base.OnCancel(dialog);
        }
    }
}
