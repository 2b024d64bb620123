//------------------------------------------------------------------------------
// Strongly typed access to the texts in Strings.resx, in the shape of the generated designer class.
//------------------------------------------------------------------------------
using System.Resources;

namespace MobiWinLoco
{
    /// <summary>
    /// Every property reads through one shared ResourceManager on each access and keeps no cached
    /// copy, so the text follows the CurrentUICulture in effect at that moment. Switching the UI
    /// culture therefore changes later reads without touching this class. A key with no entry in
    /// any resource set comes back as null rather than throwing.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// The base name must equal the name under which Strings.resx is embedded in this assembly,
        /// namespace included. If the namespace or file location changes, the first lookup throws
        /// MissingManifestResourceException. The manager is created once, when the class is first
        /// used, and all properties share it.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("MobiWinLoco.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Each property passes its own name as the key, so adding a text means adding a resx entry
        /// with exactly the same name. A misspelt key string still compiles and yields null at run
        /// time.
        /// </summary>
        public static string AllPermissionsNeeded => resourceManager.GetString("AllPermissionsNeeded");
        public static string AnotherUserUsesThisVehicleNow => resourceManager.GetString("AnotherUserUsesThisVehicleNow");
        public static string AppName => resourceManager.GetString("AppName");
        public static string BackgroundLocationDisclaimer => resourceManager.GetString("BackgroundLocationDisclaimer");
        public static string ButtonCancel => resourceManager.GetString("ButtonCancel");
        public static string ButtonNo => resourceManager.GetString("ButtonNo");
        public static string ButtonOK => resourceManager.GetString("ButtonOK");
        public static string ButtonYes => resourceManager.GetString("ButtonYes");
        public static string CouldNotLoadSettingsFromFile => resourceManager.GetString("CouldNotLoadSettingsFromFile");
        public static string DownloadCombo => resourceManager.GetString("DownloadCombo");
        public static string DownloadingUpdate => resourceManager.GetString("DownloadingUpdate");
        public static string ForceLogOutCurrentActiveDriverQuestion => resourceManager.GetString("ForceLogOutCurrentActiveDriverQuestion");
        public static string ForceLoggedOut => resourceManager.GetString("ForceLoggedOut");
        public static string ForceLoggedOutInfo => resourceManager.GetString("ForceLoggedOutInfo");
        public static string GeneralServerError => resourceManager.GetString("GeneralServerError");
        public static string GoToGooglePlay => resourceManager.GetString("GoToGooglePlay");
        public static string GooglePlayNotAvailable => resourceManager.GetString("GooglePlayNotAvailable");
        public static string IdleWarningNotification => resourceManager.GetString("IdleWarningNotification");
        public static string InvalidCustomerKey => resourceManager.GetString("InvalidCustomerKey");
        public static string InvalidVehicle => resourceManager.GetString("InvalidVehicle");
        public static string Later => resourceManager.GetString("Later");
        public static string LocationInformation => resourceManager.GetString("LocationInformation");
        public static string LoggedOut => resourceManager.GetString("LoggedOut");
        public static string LoggedOutInfo => resourceManager.GetString("LoggedOutInfo");
        public static string MustBeLargerThanZero => resourceManager.GetString("MustBeLargerThanZero");
        public static string NewUpdateAvailable => resourceManager.GetString("NewUpdateAvailable");
        public static string NewUpdateAvailableQuestion => resourceManager.GetString("NewUpdateAvailableQuestion");
        public static string NewVersion => resourceManager.GetString("NewVersion");
        public static string NoThanks => resourceManager.GetString("NoThanks");
        public static string Offline => resourceManager.GetString("Offline");
        public static string OfflineInfo => resourceManager.GetString("OfflineInfo");
        public static string UnreasonableLoad => resourceManager.GetString("UnreasonableLoad");
        public static string Update => resourceManager.GetString("Update");
        public static string WarningOverMaxLoad => resourceManager.GetString("WarningOverMaxLoad");
        /// <summary>
        /// Nothing here formats a text: a property returns the resource string exactly as stored,
        /// so any placeholders in it are left for the caller to fill.
        /// </summary>
        public static string WarningUnderMinLoad => resourceManager.GetString("WarningUnderMinLoad");
    }
}
