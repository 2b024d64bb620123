/*
 * Shared base for the app's dialog fragments. It stores the title, message, default text and three
 * button labels that subclasses read when they build their dialogs.
 */
using Android.App;
using Android.OS;

using CytaRix.Logging;

using MobiWinLoco.General;

namespace MobiWinLoco.GUI.Dialogs
{
    public class DialogBase : AndroidX.Fragment.App.DialogFragment
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string DefaultText { get; set; }
        public string PositiveButtonText { get; set; }
        public string NegativeButtonText { get; set; }
        public string NeutralButtonText { get; set; }

        public DialogBase( string title, string message, string defaultText, string positiveButtonText, string negativeButtonText, string neutralButtonText )
        {
            Title = title;
            Message = message;
            DefaultText = defaultText;
            PositiveButtonText = positiveButtonText;
            NegativeButtonText = negativeButtonText;
            NeutralButtonText = neutralButtonText;
            // Retaining the instance keeps these values, and the subclasses' callback fields,
            // across configuration changes such as rotation.
            RetainInstance = true;
        }

        /// <summary>
        /// Any exception from base.Show is logged at Error level and not rethrown, so a failed show
        /// leaves the caller with no dialog and no callback.
        /// </summary>
        public override void Show( AndroidX.Fragment.App.FragmentManager manager, string tag )
        {
            try
            {
                base.Show(manager, tag);
            }
            catch ( System.Exception e )
            {
                AppSession.LogException(LogSeverity.Error, "Could not show dialog", e);
            }
        }
    }
}
