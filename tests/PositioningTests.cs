/*
 * Runs the app with customer settings patched per test and checks position logging and its side
 * effects. These cover batched sending, keeping positions while the server is down, notifications,
 * the wake lock, the accelerometer listener, and idle and power-save log lines. OnMainScreen edits
 * the DEMO settings XML on the server before logging in, so the app reads the patched settings at
 * login. Helpers read a notification's text, count stored positions and read log files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android;
using CytaRix.Logging;
using FenreTor.AppService.PositionServiceConsumer;
using MobiWinLoco.General;
using Xunit;

[Collection("App")]
public class PositioningTests
{
    /// <summary>
    /// These are the status codes the tests look for: one BtxOn position appears among the first
    /// positions sent, and a BtxOff position is stored at log-out.
    /// </summary>
    const int BtxOn = 524289, BtxOff = 524290;

    /// <summary>Logs in on vehicle 1001 of DEMO, its settings XML taking the given elements, up to the main screen.</summary>
    static AppDevice OnMainScreen(string settings, Action<Device> beforeLaunch = null)
    {
        var app = new AppDevice(beforeLaunch);
        var customer = app.Server.State.Customer("DEMO");
        lock (app.Server.State)
        {
            // Only opening tags match, since closing tags contain "/". Each named element is
            // removed before the new ones are appended, so "<PosLogStrategy>4</PosLogStrategy>"
            // replaces any earlier PosLogStrategy instead of duplicating it. An empty string
            // leaves the settings as they were.
            foreach (Match element in Regex.Matches(settings, @"<(\w+)>"))
                customer.Settings = Regex.Replace(customer.Settings, $"<{element.Groups[1]}>[^<]*</{element.Groups[1]}>", "");
            customer.Settings = customer.Settings.Replace("</MobiWinLocoSettings>", settings + "</MobiWinLocoSettings>");
        }
        app.GrantAll();
        app.LogIn("DEMO", "1001");
        app.Until(() => app.Device.CurrentActivity?.GetType().Name == "ActivityMain");
        return app;
    }

    /// <summary>
    /// A missing notification reads as "", so Contains and StartsWith checks simply fail and Until
    /// keeps polling.
    /// </summary>
    static string Notification(Device device, int id) => device.Notifications.TryGetValue(id, out var text) ? text : "";

    static int Stored() => AppSession.Repositories.Positions.GetPositions(100).Count;

    /// <summary>The day's log files of the given prefix, read while the app may still write them.</summary>
    static string Log(string prefix)
    {
        string folder = Path.GetDirectoryName(((FileLogger)AppSession.Logger).GetLogFilePath(DateTime.Now));
        return string.Concat(Directory.GetFiles(folder, prefix + "*").Select(f =>
        {
            // FileShare.ReadWrite lets the file open while the logger still has it open for
            // writing.
            using var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return reader.ReadToEnd();
        }));
    }

    [Fact]
    public void FixesAreStoredAndSentInBatchesAndKeptWhileTheServerFails()
    {
        using var app = OnMainScreen("<PosLogStrategy>4</PosLogStrategy><PosLogDebugTimeThreshold>0</PosLogDebugTimeThreshold><BatchSendIntervalSeconds>1</BatchSendIntervalSeconds>");
        var device = app.Device;
        var vehicle = app.Server.State.Vehicle("1001");
        app.Until(() => device.WakeLockHeld && Notification(device, 1).Contains("No GPS signal"));
        Assert.Equal(1, device.AccelerometerListeners);

        device.Gps(59.33, 18.06, 40, 90);
        device.Gps(59.331, 18.06, 40, 90);
        PositionModel[] sent = null;
        // Three positions are expected: BtxOn plus the two GPS positions, which carry status -1
        // with original status 0.
        app.Until(() => { lock (app.Server.State) sent = vehicle.Positions.ToArray(); return sent.Length == 3 && Stored() == 0; });
        Assert.Single(sent, p => p.iStatus == BtxOn);
        Assert.All(sent.Where(p => p.iStatus != BtxOn), p => Assert.Equal((-1, 0), (p.iStatus, p.iOriginalStatus.Value)));
        // The two GPS positions are 0.001 degree of latitude apart, about 111 m, so the travelled
        // distance falls between 100 and 120.
        Assert.Contains(sent, p => p.DistanceTravelled > 100 && p.DistanceTravelled < 120);
        Assert.Contains("First position", Log("PosLog_"));
        app.Until(() => Notification(device, 1).Contains("Logging active"));

        // With the server stopped, the next position stays stored locally, and the GPS-drop and
        // no-signal notifications appear.
        app.Server.Stop();
        device.Gps(59.332, 18.06, 40, 90);
        app.Until(() => !AppSession.SenderThread.CouldSendLastPositionBatch && Stored() == 1);
        app.Until(() => Notification(device, 3).StartsWith("[" + MobiWinLoco.Services.PositioningService.GPSDropNotificationChannelId)
            && Notification(device, 1).Contains("No GPS signal"));

        device.Menu("menuLogOut");
        device.Click("BtnYes");
        // Log-out releases the wake lock, removes the accelerometer listener and stores a BtxOff
        // position locally, since the server is down.
        app.Until(() => !device.WakeLockHeld && AppSession.Repositories.Positions.GetPositions(100).Any(p => p.iStatus == BtxOff));
        Assert.Equal(0, device.AccelerometerListeners);
    }

    [Fact]
    public void IdleIsWarnedAndPowerStatesLoggedWhileTheSessionIsSetUp()
    {
        // The device is already idle when the app launches.
        using var app = OnMainScreen("", d => d.Idle(true));
        var device = app.Device;
        device.PowerSave(true);
        app.Until(() => Notification(device, 4).StartsWith("[" + MobiWinLoco.Services.PositioningService.IdleModeNotificationChannelId));
        Assert.Contains("Device is in idle mode!", Log("MobiWinLoco_"));
        Assert.Contains("Device is in power save mode!", Log("MobiWinLoco_"));

        device.Run(AppSession.Close);
        device.Idle(false);
        device.PowerSave(false);
        // After AppSession.Close on the device thread, leaving idle and power save must log "not
        // in power save mode" exactly once; the split count minus one counts its occurrences.
        Assert.Equal(1, Log("MobiWinLoco_").Split("Device is not in power save mode").Length - 1);
    }
}
