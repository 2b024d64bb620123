/*
 * Checks the first start on a fresh device and server: granting every request reaches a visible
 * login form, and denying fine location shows the all-permissions message, after which the request
 * comes again.
 */
using System.Linq;
using Android;
using Android.Views;
using MobiWinLoco;
using Xunit;

[Collection("App")]
public class AppStartTests
{
    [Fact]
    public void LoginScreenShowsItsFieldsOnceThePermissionsAreGranted()
    {
        using var app = new AppDevice();
        app.GrantAll();
        foreach (var id in new[] { "customer_code", "vehicle_number", "email_sign_in_button" })
            Assert.Equal(ViewStates.Visible, app.Device.FindView(id).Visibility);
    }

    [Fact]
    public void DeniedPermissionShowsTheMessageAndAsksAgain()
    {
        using var app = new AppDevice();
        app.Until(() => app.Device.PendingPermissions.Contains(Manifest.Permission.AccessFineLocation));
        app.Device.Deny();
        app.Until(() => app.Device.DialogMessage == Strings.AllPermissionsNeeded);
        app.Device.DialogButton("positive");
        // The wait needs the dialog closed as well, so that the request still pending from before
        // is not taken for the new one.
        app.Until(() => app.Device.CurrentDialog == null && app.Device.PendingPermissions.Contains(Manifest.Permission.AccessFineLocation));
    }
}
