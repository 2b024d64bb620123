/*
 * Drives the app through its main screen against an in-process server. Each test logs vehicle 1001
 * of DEMO in through LoggedIn, acts through app.Device taps, dialogs and simulated GPS positions,
 * then polls with app.Until until two things agree: the server's vehicle record, read by OnServer
 * under a lock, and the app's local repositories. Tests that send GPS positions end with
 * PositionsSent, so no position request is still running when the using block disposes the
 * AppDevice. Every test here reads and changes the static AppSession.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Widget;
using CytaRix.Logging;
using FenreTor.AppService.PositionServiceConsumer;
using MobiWinLoco;
using MobiWinLoco.Data;
using MobiWinLoco.General;
using Server;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one after another, so these tests never run at the same
/// time as PositioningTests, which also uses the static AppSession.
/// </summary>
[Collection("App")]
public class MainScreenTests
{
    /// <summary>DEMO vehicle 1001 logged in, on the main screen.</summary>
    static AppDevice LoggedIn()
    {
        var app = new AppDevice();
        app.GrantAll();
        app.LogIn("DEMO", "1001");
        // Matching the activity by type name means the returned app is already past the login
        // screen.
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityMain");
        return app;
    }

    static bool OnServer(AppDevice app, Func<Vehicle, bool> check)
    {
        // The check runs while the server state is locked, so the predicate reads vehicle lists
        // that the server is not changing at that moment.
        lock (app.Server.State)
            return check(app.Server.State.Vehicle("1001"));
    }

    /// <summary>Waits until the positions are sent and their answer handled, so none is in flight when the session closes.</summary>
    static void PositionsSent(AppDevice app) => app.Until(() => AppSession.Repositories.Positions.GetPositions(100).Count == 0);

    /// <summary>
    /// The cast throws InvalidCastException if the id names a view that is not a TextView.
    /// </summary>
    static string Text(AppDevice app, string id) => ((TextView)app.Device.FindView(id)).Text;

    [Fact]
    public void StatusButtonStampsTheNextPositionAndAMomentaryOneLastsForOne()
    {
        using var app = LoggedIn();
        // btnStatus2 sets status 2, and the next position reaches the server with both iStatus and
        // iOriginalStatus at 2.
        app.Device.Click("btnStatus2");
        app.Device.Gps(59.33, 18.06, 50, 90);
        app.Until(() => OnServer(app, v => v.Positions.Any(p => p.iStatus == 2 && p.iOriginalStatus == 2)));
        // btnStatus6 is momentary. The next position carries 6 with an original status of 4, then
        // the label returns to Plowing with CurrentStatus 2, so the momentary status covers one
        // position.
        app.Device.Click("btnStatus6");
        Assert.Equal("Break", Text(app, "tvStatus"));
        app.Device.Gps(59.331, 18.061, 50, 90);
        app.Until(() => OnServer(app, v => v.Positions.Any(p => p.iStatus == 6 && p.iOriginalStatus == 4)));
        app.Until(() => Text(app, "tvStatus") == "Plowing" && AppSession.CurrentStatus == 2);
        PositionsSent(app);
    }

    [Fact]
    public void MaterialLoadIsRegisteredAndThenRemoved()
    {
        using var app = LoggedIn();
        app.Device.Click("btnStatus3");
        app.Device.DialogButton("positive"); // an empty amount opens the dialog again
        app.Device.Type("etAmount", "12,5");
        app.Device.DialogButton("positive"); // so does a decimal comma
        app.Device.Select("spMaterial", 1);
        app.Device.Type("etAmount", "12.5");
        app.Device.DialogButton("positive");
        // The load is registered only after a dot-decimal amount and a material are given; spinner
        // index 1 reaches the server as "Sand".
        app.Until(() => OnServer(app, v => v.RegisteredMaterialLoads.Any(l => l.Material == "Sand" && l.Amount == 12.5)));
        // An empty local queue means the server's answer was handled and the pending request
        // removed.
        app.Until(() => AppSession.Repositories.MaterialLoads.GetMaterialLoads(50).Count == 0);
    }

    [Fact]
    public void ExtendedMaterialLoadIsStartedAfterTheChecksAndFinishedAtADepot()
    {
        using var app = LoggedIn();
        app.Device.Click("btnStatus4");
        app.Device.Type("etAmount", "0");
        app.Device.Type("etMaxLoad", "20");
        app.Device.DialogButton("positive");
        // Both "0" and "1,5" leave the error on etAmount. A valid 15 against a maximum of 20
        // brings up the under-minimum warning, which needs a second positive press before the
        // start reaches the server.
        app.Until(() => (app.Device.FindView("etAmount") as EditText)?.Error == Strings.MustBeLargerThanZero);
        app.Device.Type("etAmount", "1,5");
        app.Device.DialogButton("positive");
        app.Until(() => (app.Device.FindView("etAmount") as EditText)?.Error == Strings.MustBeLargerThanZero);
        app.Device.Type("etAmount", "15");
        app.Device.DialogButton("positive");
        app.Until(() => Text(app, "tvWarningMessage") == Strings.WarningUnderMinLoad);
        app.Device.DialogButton("positive");
        app.Until(() => OnServer(app, v => v.MaterialLoads.Any(l => l.Start.Amount == 15 && l.Start.MaxWeight == 20)));

        // The GPS position lets the app load nearby projects and depots, and both lists must exist
        // before a load can be finished.
        app.Device.Gps(59.33, 18.06, 50, 90);
        app.Until(() => AppSession.VisibleProjects != null && AppSession.VisibleDepots != null);
        app.Device.Click("btnStatus4");
        // Screen() dumps the unloading choices, and index 1 is Depot.
        Assert.Contains("items: 0: Distributor; 1: Depot; 2: Self", app.Device.Screen());
        app.Device.ItemClick("dialog", 1);
        app.Device.DialogButton("positive");
        // Confirming Depot without choosing a depot queues no finish request.
        Assert.Empty(AppSession.Repositories.FinishMaterialLoadRequests.GetFinishMaterialLoads(50));
        app.Device.Click("btnStatus4");
        app.Device.ItemClick("dialog", 1);
        app.Device.ItemClick("lvDepotDistributor", 1);
        app.Device.Select("spProject", 1);
        app.Device.DialogButton("positive");
        // The server must record the depot and project ids taken from index 1 of the app's visible
        // lists.
        app.Until(() => OnServer(app, v => v.MaterialLoads.Any(l => l.Finish?.DepotId == AppSession.VisibleDepots[1].Id
            && l.Finish.MaterialLoadProjectId == AppSession.VisibleProjects[1].ProjectId)));
        app.Until(() => AppSession.Repositories.FinishMaterialLoadRequests.GetFinishMaterialLoads(50).Count == 0);
        PositionsSent(app);
    }

    [Fact]
    public void MaterialLoggingIsStartedAndFinishedAtOnce()
    {
        using var app = LoggedIn();
        app.Device.Click("btnStatus5");
        app.Device.Type("etAmount", "0");
        // Only after the zero amount is rejected and a material is chosen does the logging go
        // through; spinner index 1 arrives as load type id 2.
        app.Device.DialogButton("positive"); // a zero amount opens the dialog again
        app.Device.Select("spMaterial", 1);
        app.Device.Type("etAmount", "7");
        app.Device.DialogButton("positive");
        app.Until(() => OnServer(app, v => v.MaterialLoggings.Any(l => l.MaterialLoadLoadTypeId == 2 && l.Amount == 7)));
        app.Until(() => AppSession.Repositories.MaterialLoggingRequests.GetMaterialLoggings(50).Count == 0);
    }

    [Fact]
    public void PickedProjectIsSentAsAProjectChange()
    {
        using var app = LoggedIn();
        app.Device.Click("btnStatus1");
        app.Device.Gps(59.33, 18.06, 50, 90);
        // Two projects fill the spinner after the GPS position. The server's active project first
        // follows the initial selection. Since 1 - position flips index 0 and 1, the select then
        // picks the other project and sends a project change.
        var spinner = (Spinner)app.Device.FindView("spProject");
        app.Until(() => spinner.Count == 2);
        app.Until(() => OnServer(app, v => v.ActiveProjectId == AppSession.VisibleProjects[spinner.SelectedItemPosition].ProjectId));
        app.Device.Select("spProject", 1 - spinner.SelectedItemPosition);
        app.Until(() => OnServer(app, v => v.ProjectChanges.Count > 0 && v.ActiveProjectId == AppSession.ActiveProject.ProjectId));
        app.Until(() => AppSession.Repositories.ProjectChangeRequests.GetProjectChangeRequests(50).Count == 0);
        PositionsSent(app);
    }

    [Fact]
    public void AnotherDeviceTakingTheVehicleLogsThisOneOut()
    {
        using var app = LoggedIn();
        // A second client with a new device guid force-logs in vehicle 1001, which displaces this
        // device; the server counts one displaced device.
        var other = new PositionServiceClient(AppSession.Logger) { VehicleNumber = "1001", DeviceIdentifier = Guid.NewGuid() };
        other.SetServiceUrl(app.Server.ServiceUrl);
        // A no-op handler is attached so the login reply has a subscriber.
        other.LoggedIn += response => { };
        other.ForceLogin("1001");
        app.Until(() => OnServer(app, v => v.DisplacedDevices.Count == 1));
        // The status tap and the position make the app contact the server again. It then returns
        // to the login screen, shows the forced-logout dialog and releases the wake lock.
        app.Device.Click("btnStatus1");
        app.Device.Gps(59.33, 18.06, 50, 90);
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityLogin" && app.Device.DialogTitle == Strings.ForceLoggedOut
            && !app.Device.WakeLockHeld);
        app.Device.DialogButton("neutral");
        // Dismissing the dialog clears AppSession.ForceLoggedOut.
        app.Until(() => !AppSession.ForceLoggedOut);
    }

    [Fact]
    public void LogFileScreenShowsTodaysLogAndSendsItByEmail()
    {
        using var app = LoggedIn();
        app.Device.Menu("menuLogFile");
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityLogFile");
        Assert.Contains("Session started", Text(app, "textView1"));
        app.Device.Menu("menuLogFileSendEmail");
        // Sending by email records a chooser intent rather than opening an app directly.
        Assert.Equal(Intent.ActionChooser, app.Device.RecordedIntents.Last().Action);

        app.Device.Menu("home");
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityMain");
        File.Delete(((FileLogger)AppSession.Logger).GetLogFilePath(DateTime.Now));
        app.Device.Menu("menuLogFile");
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityLogFile");
        // With today's log file deleted, the log screen shows empty text instead of failing.
        Assert.Equal("", Text(app, "textView1"));
    }

    [Fact]
    public async Task LogOutAfterTheConfirmationStopsLoggingAndBackClosesTheSessionOnceTheRepliesAreIn()
    {
        using var app = LoggedIn();
        using var release = new ManualResetEventSlim();
        using var held = new ManualResetEventSlim();
        // This task holds the server state lock until release is set, so the server cannot answer.
        // held.Wait makes sure the lock is taken before the logging is sent.
        var server = Task.Run(() => { lock (app.Server.State) { held.Set(); release.Wait(); } }); // the replies wait
        held.Wait();
        app.Device.Click("btnStatus5");
        app.Device.Type("etAmount", "7");
        app.Device.DialogButton("positive");
        app.Device.Menu("menuLogOut");
        app.Device.Click("BtnYes");
        // Log-out finishes locally while the material logging is still unanswered.
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityLogin" && !AppSession.LoggedIn && !app.Device.WakeLockHeld);
        string log = ((FileLogger)AppSession.Logger).GetLogFilePath(DateTime.Now);
        // Back runs on its own task because it does not return until the held replies come in.
        // AppSession.Initialized already drops while the server is held, and the back task is
        // awaited only after release.
        var back = Task.Run(app.Device.Back);
        Assert.True(SpinWait.SpinUntil(() => !AppSession.Initialized, AppDevice.Timeout));
        release.Set();
        await Task.WhenAll(back, server).WaitAsync(AppDevice.Timeout);
        Assert.True(OnServer(app, v => v.MaterialLoggings.Any(l => l.Amount == 7)));
        // Once the replies arrive, today's log must hold no "Failed" line for the requests that
        // waited.
        Assert.DoesNotContain("Failed", File.ReadAllText(log));
    }
}
