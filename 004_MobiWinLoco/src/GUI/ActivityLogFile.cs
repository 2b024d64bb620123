/*
 * Shows today's application log on screen and lets the user forward it by email. On creation it
 * takes the first file in the LogFiles data folder created today whose name lacks "PosLog". It
 * copies that file to a temporary file, reads the copy into the text view, then deletes the copy.
 * The send menu item reads its text back from that same view, so it sends whatever the view holds.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using CytaRix.Logging;
using MobiWinLoco.General;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace MobiWinLoco.GUI {
	[Activity(Label = "Log")]
	public class ActivityLogFile : ActivityBase {

		private Toolbar toolbar;

		protected override void OnCreate(Bundle bundle) {
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ActivityLogFile);

			this.toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			this.SetSupportActionBar(this.toolbar);
			this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			var logDir = Path.Combine(AppSession.PlatformHandler.GetDataDirectory(false), "LogFiles");
			var txtView = FindViewById<TextView>(Resource.Id.textView1);
			try {
				if (Directory.Exists(logDir)) {
					var dirInfo = new DirectoryInfo(logDir);
					// First throws when no file matches, for example when today's log doesn't
					// exist yet; the catch below handles that.
					var file = dirInfo.GetFiles().First(f => f.CreationTime.Date == DateTime.Now.Date && !f.Name.Contains("PosLog"));
					// A GUID name keeps the copy from clashing with existing files, and the live
					// log itself is never opened here.
					file = file.CopyTo(Path.Combine(logDir, Guid.NewGuid().ToString() + ".tmp"));

					using (var reader = new StreamReader(file.FullName)) {
						txtView.Text = reader.ReadToEnd();
						reader.Close();
					}
					
					file.Delete();
				}
			} catch (Exception ex) {
				// On any failure the text view keeps its layout content.
				AppSession.Logger.LogException(LogSeverity.Error, ex);
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu) {
			this.MenuInflater.Inflate(Resource.Menu.activity_logfile, menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			switch (item.ItemId) {
				// The up arrow closes this screen.
				case Android.Resource.Id.Home: // back button
					this.Finish();
					break;
				case Resource.Id.menuLogFileSendEmail:
					var emailIntent = new Intent(Android.Content.Intent.ActionSend);
					emailIntent.SetType("text/html");
					emailIntent.PutExtra(Android.Content.Intent.ExtraEmail, new[] { "support@vendor.example" });
					emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, "Loggfil för " + AppSession.VehicleNumber);
					emailIntent.PutExtra(Android.Content.Intent.ExtraText, FindViewById<TextView>(Resource.Id.textView1).Text);
					StartActivity(Intent.CreateChooser(emailIntent, "Send Email"));
					break;
			}
			// Both handled cases still fall through to the base handler, whose result is returned.
			return base.OnOptionsItemSelected(item);
		}
	}
}
