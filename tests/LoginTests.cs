/*
 * Drives the splash and login screens end to end on the Device against the in-process server: the
 * store update offer, the permission and battery prompts, online, forced and offline login,
 * remembered credentials, the portal's update download, a transition notice and closing. Each test
 * starts its own AppDevice, taps through the screens and waits with Until for what must appear.
 * Server state is read and changed under its lock, since the app's requests may touch it at the
 * same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android;
using Android.Content;
using Android.Views;
using Android.Widget;
using MobiWinCombo.Droid.GUI;
using MobiWinLoco;
using MobiWinLoco.General;
using MobiWinLoco.General.Models;
using Xunit;

[Collection("App")]
public class LoginTests
{
    /// <summary>
    /// Key of the app's entry in the server's state, and part of both the store link and the name
    /// of the downloaded file.
    /// </summary>
    const string Package = "se.cytarix.mobiwinposition.android";

    /// <summary>
    /// Compares type names, so it is false while no activity shows.
    /// </summary>
    static bool On(AppDevice app, string activity) => app.Device.CurrentActivity?.GetType().Name == activity;
    static TextView View(AppDevice app, string id) => (TextView)app.Device.FindView(id);
    static string DataFile(string name) => Path.Combine(AppSession.PlatformHandler.GetDataDirectory(false), name);

    /// <summary>Leaves the login screen with Back and starts the app again, as the driver would.</summary>
    static void Relaunch(AppDevice app, Func<bool> ready)
    {
        app.Device.Back();
        app.Device.Launch();
        app.Until(() => On(app, "ActivityLogin") && ready());
    }

    [Theory]
    [InlineData("positive")]
    [InlineData("negative")]
    public void SplashOffersTheStoreUpdateThenGoesToLogin(string button)
    {
        using var app = new AppDevice(d =>
        {
            typeof(ActivitySplash).GetField("activityStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false); // a new process
            d.SetPlayStoreUpdate(50704400);
        });
        app.Until(() => app.Device.DialogMessage == Strings.NewUpdateAvailableQuestion);
        app.Device.DialogButton(button);
        app.Until(() => On(app, "ActivityLogin") && app.Device.PendingPermissions.Length > 0);
        // Only the positive button sends the store's update intent.
        Assert.Equal(button == "positive", app.Device.RecordedIntents.Any(i => i.Action == "com.google.android.play.core.UPDATE"));
    }

    [Fact]
    public void SplashGoesToLoginWhenTheUpdateCheckFails()
    {
        using var app = new AppDevice(d =>
        {
            typeof(ActivitySplash).GetField("activityStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false); // a new process
            d.RemovePlayStore();
        });
        // Without the store the update check fails, and the splash still goes on to login.
        app.Until(() => On(app, "ActivityLogin") && app.Device.PendingPermissions.Length > 0);
    }

    [Theory]
    [InlineData(28)]
    [InlineData(29)]
    public void BackgroundLocationDisclaimerFromAndroidQThenBatteryPromptThenSetup(int sdk)
    {
        using var app = new AppDevice(d =>
        {
            d.SdkInt = sdk;
            // The customer key stored here before launch is expected to fill the form later.
            d.Context.GetSharedPreferences("MobiWinLoco", FileCreationMode.Private).Edit().PutString("CustomerKey", "DEMO").Commit();
        });
        app.Until(() => app.Device.PendingPermissions.Length > 0);
        app.Device.Grant();
        // From SDK 29 a disclaimer follows the first grant, with no request pending while it
        // shows; background location is then requested on its own.
        if (sdk >= 29)
        {
            app.Until(() => app.Device.DialogMessage == Strings.BackgroundLocationDisclaimer);
            Assert.Empty(app.Device.PendingPermissions);
            app.Device.DialogButton("positive");
            app.Until(() => app.Device.PendingPermissions.SequenceEqual(new[] { Manifest.Permission.AccessBackgroundLocation }));
            app.Device.Grant();
        }
        app.Until(() => View(app, "customer_code").Text == "DEMO");
        // The battery optimisation request is sent at both SDK levels.
        Assert.Contains(app.Device.RecordedIntents, i => i.Action == Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
    }

    [Theory]
    [InlineData("DEMO", "1001", "Driving", false)]
    [InlineData("PLAIN", "2001", "On route", true)]
    public void OnlineLoginOpensTheMainScreenWithTheSettingsButtonsOrTheVehicleStatuses(string customer, string vehicle, string button1, bool statusesSaved)
    {
        using var app = new AppDevice();
        app.GrantAll();
        app.LogIn(customer, vehicle);
        // DEMO shows its button text and saves no statuses file; PLAIN shows its own text and
        // saves the vehicle's statuses.
        app.Until(() => On(app, "ActivityMain") && View(app, "btnStatus1").Text == button1);
        Assert.Equal(statusesSaved, File.Exists(DataFile(vehicle + "_vehiclestatuses.bin")));
        Assert.NotNull(app.Device.Run(() => AppSession.Repositories.LoginCredentials.GetLoginCredentials(customer, vehicle)));
        // The app reports its version to the server after login, so the test waits for it,
        // checking under the state lock.
        app.Until(() => { lock (app.Server.State) return app.Server.State.Vehicle(vehicle).AppVersions.Any(); });
    }

    [Fact]
    public void UnknownCustomerOrVehicleMarksItsFieldAndAnActiveVehicleAsksToForceTheLogin()
    {
        using var app = new AppDevice();
        app.GrantAll();
        // An unknown customer marks the customer field and keeps the form up.
        app.LogIn("NOSUCH", "1001");
        app.Until(() => View(app, "customer_code").Error == Strings.InvalidCustomerKey && app.Device.FindView("login_form").Visibility == ViewStates.Visible);
        app.LogIn("DEMO", "2001"); // PLAIN's vehicle, unknown to DEMO's service
        app.Until(() => View(app, "vehicle_number").Error == Strings.InvalidVehicle && app.Device.FindView("login_form").Visibility == ViewStates.Visible);
        // Another device now holds vehicle 1002.
        lock (app.Server.State) app.Server.State.Vehicle("1002").ActiveDevice = Guid.NewGuid();
        app.LogIn("DEMO", "1002");
        app.Until(() => app.Device.DialogTitle == Strings.AnotherUserUsesThisVehicleNow);
        // Declining returns to the form; pressing login again asks again, and accepting takes the
        // vehicle over.
        app.Device.DialogButton("negative");
        app.Until(() => app.Device.FindView("login_form").Visibility == ViewStates.Visible);
        app.Device.Click("email_sign_in_button");
        app.Until(() => app.Device.DialogTitle == Strings.AnotherUserUsesThisVehicleNow);
        app.Device.DialogButton("positive");
        app.Until(() => On(app, "ActivityMain"));
        // The server now records this app's device identifier for 1002.
        lock (app.Server.State) Assert.Equal(AppSession.PositionServiceClient.DeviceIdentifier, app.Server.State.Vehicle("1002").ActiveDevice);
        // The private event field is read by reflection so that its handlers can be counted.
        var registered = (Delegate)typeof(FenreTor.AppService.PositionServiceConsumer.PositionServiceClient)
            .GetField("MaterialLoadRegistered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppSession.PositionServiceClient);
        Assert.Single(registered.GetInvocationList()); // one handler after four presses
    }

    [Fact]
    public void SavedCredentialsFillTheFormUpToFiveInASpinnerAndAManagedCustomerKeyLocksItsField()
    {
        using var app = new AppDevice();
        app.GrantAll();
        // LastUsed grows with i, so higher numbers are the more recent logins.
        void Save(int from, int to) => app.Device.Run(() =>
        {
            for (int i = from; i <= to; i++)
                AppSession.Repositories.LoginCredentials.InsertOrUpdate(new LoginCredentialsModel { CustomerCode = "C" + i, VehicleNumber = i.ToString(), LastUsed = DateTime.UtcNow.AddMinutes(i) });
        });
        Save(1, 1);
        // A single saved login fills the fields directly.
        Relaunch(app, () => View(app, "customer_code").Text == "C1" && View(app, "vehicle_number").Text == "1");
        Save(2, 6);
        Relaunch(app, () => app.Device.FindView("spLoginCredentials").Visibility == ViewStates.Visible);
        Assert.Equal(5, ((Spinner)app.Device.FindView("spLoginCredentials")).Count);
        // Six saved logins give five entries, C6 down to C2 with the newest first, so index 4 is
        // C2 and C1 is left out.
        app.Device.Select("spLoginCredentials", 4);
        Assert.Equal(("C2", "2"), (View(app, "customer_code").Text, View(app, "vehicle_number").Text));
        // A managed customer key fills the field and disables it on the next start.
        app.Device.SetRestriction("customerKey", "DEMO");
        Relaunch(app, () => View(app, "customer_code").Text == "DEMO");
        Assert.False(View(app, "customer_code").Enabled);
    }

    [Fact]
    public void OfflineLoginUsesTheStoredSettingsAndUnreadableOnesReturnToTheForm()
    {
        using var app = new AppDevice();
        app.GrantAll();
        app.LogIn("DEMO", "1001");
        app.Until(() => On(app, "ActivityMain"));
        // Logs out through the menu and confirms; the form keeps DEMO.
        void LogOut()
        {
            app.Device.Menu("menuLogOut");
            app.Device.Click("BtnYes");
            app.Until(() => On(app, "ActivityLogin") && View(app, "customer_code").Text == "DEMO");
        }
        LogOut();
        // With the server stopped, login offers offline mode, which uses the settings stored by
        // the earlier online login.
        app.Server.Stop();
        app.Device.Click("email_sign_in_button");
        app.Until(() => app.Device.DialogTitle == Strings.Offline);
        app.Device.DialogButton("positive");
        app.Until(() => On(app, "ActivityMain") && View(app, "btnStatus1").Text == "Driving");
        Assert.Equal("1001", AppSession.Vehicle?.strVehicleNumber);
        LogOut();
        // An empty stored settings file cannot be loaded, so the app shows a toast and returns to
        // the form.
        File.WriteAllText(DataFile("DEMO_storedsettings.xml"), "");
        app.Device.Click("email_sign_in_button");
        app.Until(() => app.Device.Toasts.Contains(Strings.CouldNotLoadSettingsFromFile) && app.Device.FindView("login_form").Visibility == ViewStates.Visible);
    }

    [Theory]
    [InlineData("positive", true)]
    [InlineData("positive", false)]
    [InlineData("negative", true)]
    public void PortalUpdateDownloadsWithProgressAndAsksToInstallOrGoesOnWithTheLogin(string button, bool packageThere)
    {
        using var app = new AppDevice();
        // Raising the latest version code makes Connect offer an update whose URL names 50704400.
        lock (app.Server.State) app.Server.State.Apps[Package].VersionCode = 50704400;
        app.GrantAll();
        var percents = new List<int>();
        AppSession.PortalClient.UpdateProgressChanged += p => { lock (percents) percents.Add(p); };
        app.LogIn("NOSUCH", "1001"); // a failed press before: the question still comes once
        app.Until(() => View(app, "customer_code").Error == Strings.InvalidCustomerKey && app.Device.FindView("login_form").Visibility == ViewStates.Visible);
        app.LogIn("DEMO", "1001");
        app.Until(() => app.Device.DialogTitle == Strings.NewVersion);
        // The update URL still names 50704400, and Update answers NotFound once the latest code
        // differs from it.
        if (!packageThere)
            lock (app.Server.State) app.Server.State.Apps[Package].VersionCode = 50704500; // gone when it is fetched
        app.Device.DialogButton(button);
        bool installs = button == "positive" && packageThere;
        // An install shows up as an intent of the package type for the apk in the data directory;
        // otherwise login goes on to the main screen.
        app.Until(() => installs ? app.Device.RecordedIntents.Any(i => i.Type == "application/vnd.android.package-archive" && i.Data.ToString() == "file://" + DataFile(Package + ".apk"))
            : On(app, "ActivityMain"));
        Assert.Null(app.Device.CurrentDialog);
        // LastOrDefault gives 0 when no progress was reported, so a declined or missing download
        // ends at 0 and an install at 100.
        lock (percents) Assert.Equal(installs ? 100 : 0, percents.LastOrDefault());
    }

    [Theory]
    [InlineData(30, "negative")]
    [InlineData(-30, "positive")]
    public void ComboTransitionNoticeFillsInTheDeadlineAndGoesOnWithTheLogin(int days, string button)
    {
        using var app = new AppDevice();
        var deadline = DateTime.Today.AddDays(days);
        lock (app.Server.State)
        {
            var customer = app.Server.State.Customer("DEMO");
            // The deadline is written in sortable form into the customer's settings, which Connect
            // passes to the app.
            customer.Settings = customer.Settings.Replace("</MobiWinLocoSettings>", "<ComboTransitionInfoBeforeDeadline>Switch by %date%</ComboTransitionInfoBeforeDeadline>"
                + $"<ComboTransitionDeadline>{deadline:s}</ComboTransitionDeadline><ComboTransitionInfoAfterDeadline>Switched on %date%</ComboTransitionInfoAfterDeadline></MobiWinLocoSettings>");
        }
        app.GrantAll();
        app.LogIn("DEMO", "1001");
        // %date% becomes the deadline as day/month. A deadline 30 days ahead gives the
        // before-deadline text; one 30 days back gives the after-deadline text.
        app.Until(() => app.Device.DialogMessage == (days > 0 ? "Switch by " : "Switched on ") + deadline.ToString("dd'/'M"));
        app.Device.DialogButton(button);
        app.Until(() => On(app, "ActivityMain"));
        // Only the positive button opens the store page of the other app.
        Assert.Equal(button == "positive", app.Device.RecordedIntents.Any(i => i.Data?.ToString() == "market://details?id=se.cytarix.mobiwincombo.android"));
    }

    [Fact]
    public void OldBuildShowsThePortalsGooglePlayInfo()
    {
        // An old build on SDK 28 gets no disclaimer, so a single grant leads to the portal's
        // Google Play text.
        using var app = new AppDevice(d => { d.SdkInt = 28; d.InstallVersionCode(50704100); });
        app.Until(() => app.Device.PendingPermissions.Length > 0);
        app.Device.Grant();
        string info;
        lock (app.Server.State) info = app.Server.State.Apps[Package].GooglePlayInfo;
        app.Until(() => app.Device.DialogMessage == info);
        Assert.Equal(new[] { "positive=" + Strings.GoToGooglePlay, "negative=" + Strings.Later }, app.Device.DialogButtons);
        app.Device.DialogButton("positive");
        app.Until(() => app.Device.RecordedIntents.Any(i => i.Data?.ToString() == "market://details?id=" + Package));
    }

    [Fact]
    public void BackOnTheLoginScreenClosesTheSession()
    {
        using var app = new AppDevice();
        app.GrantAll();
        app.Device.Back();
        // Back on the login screen leaves no activity open and closes AppSession.
        app.Until(() => app.Device.CurrentActivity == null);
        Assert.False(AppSession.Initialized);
    }
}
