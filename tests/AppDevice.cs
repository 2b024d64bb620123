using System;
using System.IO;
using Android;
using Android.Content;
using Android.Views;
using MobiWinLoco.General;
using Server;
using Xunit;

/// <summary>The app's tests share the static AppSession, so they run one at a time.</summary>
[CollectionDefinition("App", DisableParallelization = true)]
public class AppCollection { }

/// <summary>The app launched on a fresh device stand-in against its own server stand-in.</summary>
public sealed class AppDevice : IDisposable
{
    public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    public StubServer Server { get; } = StubServer.Start();
    public Device Device { get; }

    /// <param name="beforeLaunch">Sets the device up before the app starts (SDK level, store update, installed build).</param>
    public AppDevice(Action<Device> beforeLaunch = null)
    {
        // Left in place after the test: a late log line from a reply may still be written there.
        Device = new Device(Path.Combine(Path.GetTempPath(), "MobiWinLocoTests", "Device_" + Guid.NewGuid().ToString("N")), typeof(MobiWinLoco.GUI.ActivityMain).Assembly);
        Device.Context.GetSharedPreferences("MobiWinLoco", FileCreationMode.Private).Edit().PutString("PortalUrl", Server.PortalUrl).Commit();
        beforeLaunch?.Invoke(Device);
        Device.Launch();
    }

    public void Until(Func<bool> condition) => Assert.True(Device.WaitUntil(condition, Timeout), Device.Screen());

    /// <summary>Grants the permission requests and passes the background-location disclaimer up to the login form.</summary>
    public void GrantAll()
    {
        Until(() => Device.PendingPermissions.Length > 0);
        Device.Grant();
        Until(() => Device.CurrentDialog != null);
        Device.DialogButton("positive");
        Until(() => Device.PendingPermissions.Length > 0);
        Device.Grant();
        Until(() => Device.CurrentActivity?.GetType().Name == "ActivityLogin" && Device.CurrentDialog == null
            && Device.PendingPermissions.Length == 0 && Device.FindView("login_form")?.Visibility == ViewStates.Visible);
    }

    /// <summary>Fills the login form and presses the login button.</summary>
    public void LogIn(string customerCode, string vehicleNumber)
    {
        Device.Type("customer_code", customerCode);
        Device.Type("vehicle_number", vehicleNumber);
        Device.Click("email_sign_in_button");
    }

    public void Dispose()
    {
        Device.Run(AppSession.Close);
        Device.Dispose();
        Server.Dispose();
    }
}
