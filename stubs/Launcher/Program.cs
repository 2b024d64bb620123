// The start (stand-in, not part of the product): the server stand-in on loopback, the app on the device stand-in,
// and one command a line from standard input; the screen is printed after each.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Android;
using Android.Content;
using Server;

string folder = args.Length == 2 && args[0] == "--device" ? args[1] : "device";
using var server = StubServer.Start();
using var device = new Device(Path.GetFullPath(folder), typeof(MobiWinLoco.GUI.ActivityMain).Assembly);
device.Context.GetSharedPreferences("MobiWinLoco", FileCreationMode.Private).Edit().PutString("PortalUrl", server.PortalUrl).Commit();
device.Launch();
Console.WriteLine(device.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (a.Length == 0)
        continue;
    double D(int i) => double.Parse(a[i], CultureInfo.InvariantCulture);
    try
    {
        switch (a[0])
        {
            case "type": device.Type(a[1], string.Join(' ', a[2..])); break;
            case "click": device.Click(a[1]); break;
            case "select": device.Select(a[1], int.Parse(a[2])); break;
            case "item": device.ItemClick(a[1], int.Parse(a[2])); break;
            case "dialog": device.DialogButton(a[1]); break;
            case "menu": device.Menu(a[1]); break;
            case "back": device.Back(); break;
            case "grant": device.Grant(); break;
            case "deny": device.Deny(); break;
            case "gps": device.Gps(D(1), D(2), a.Length > 3 ? D(3) : 0, a.Length > 4 ? D(4) : 0); break;
            case "accel": device.Accel((float)D(1), (float)D(2), (float)D(3)); break;
            case "idle": device.Idle(a[1] == "on"); break;
            case "powersave": device.PowerSave(a[1] == "on"); break;
            case "wait": Thread.Sleep(TimeSpan.FromSeconds(D(1))); break;
            case "screen": break;
            case "quit": return;
            default: Console.WriteLine("unknown command: " + a[0]); continue;
        }
        device.WaitIdle();
    }
    catch (Exception ex)
    {
        Console.WriteLine("error: " + ex.Message);
    }
    Console.WriteLine(device.Screen());
}
