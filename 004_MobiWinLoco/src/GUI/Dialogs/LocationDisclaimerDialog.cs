using System;

using FenreTor.Apps.PlatformHandler;
using FenreTor.Apps.PlatformHandler.Android;

namespace MobiWinLoco.GUI.Dialogs
{
    /// <summary>
    /// Explains why background location is needed before the system asks for it.
    /// </summary>
    public class LocationDisclaimerDialog : AlertDialogFragment
    {
        public LocationDisclaimerDialog(string title, string message, string positiveButtonText, string negativeButtonText, bool cancelable, Action<eDialogResponse> actionButtonClicked)
            : base(title, message, positiveButtonText, negativeButtonText, null, cancelable, -1, actionButtonClicked)
        {
        }
    }
}
