using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Android.App;
using CytaRix.Logging;
using FenreTor.Apps.PlatformHandler;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using FenreTor.AppService.PortalServiceConsumer;
using FenreTor.AppService.PositionServiceConsumer;
using MobiWinLoco.Data;
using MobiWinLoco.General.Repositories;
using MobiWinLoco.Services;
using Timer = System.Timers.Timer;
using VehicleModel = FenreTor.AppService.PositionServiceConsumer.VehicleModel;

namespace MobiWinLoco.General
{
	/// <summary>
	/// The state of the running app, shared by its activities, the positioning service and the
	/// sender thread: logging, local store, service clients, settings and the login.
	/// </summary>
	public static class AppSession
	{
		private const string DefaultPortalUrl = "http://webservices.apps.example/QAAppPortal/";

		/// <summary>
		/// Time an activity may be paused before the app counts as being in the background.
		/// </summary>
		private const int BackgroundTimeoutMs = 2000;

		/// <summary>
		/// Longest wait for the sender to finish when the session closes: the services' timeout.
		/// </summary>
		private static readonly TimeSpan SenderStopTimeout = TimeSpan.FromSeconds(30);

		private static DatabaseHelper databaseHelper;
		private static FileLogger posLogger;
		private static Timer backgroundTimer;
		private static bool forceLoggedOut;

		public static event PositionServiceClient.LoginEventHandler LoggedInEvent;
		public static event EventHandler ForceLogOut;
		public static event Action PositioningServiceActivityUpdated;
		public static event Action<double> PositioningServiceActivityAccelerometerUpdated;

		public static bool Initialized { get; private set; }
		public static PlatformHandler PlatformHandler { get; private set; }
		public static string ApplicationPackageName { get; private set; }
		public static int ApplicationVersionCode { get; private set; }
		public static ILogger Logger { get; private set; }
		public static FileLogger CrashLogger { get; private set; }
		public static IRepositories Repositories { get; private set; }
		public static PositionServiceClient PositionServiceClient { get; private set; }
		public static MaterialLoadServiceWrapper MaterialLoadServiceClient { get; private set; }
		public static VehicleAppInfoServiceClient AppInfoServiceClient { get; private set; }
		public static PortalClient PortalClient { get; private set; }
		public static SenderThread SenderThread { get; private set; }
		public static MobiWinLocoSettings GlobalSettings { get; set; }

		public static string CustomerCode { get; set; }
		public static string VehicleNumber { get; set; }
		public static string ServiceUrl { get; set; }
		public static VehicleModel Vehicle { get; set; }
		public static bool LoggedIn { get; set; }

		/// <summary>
		/// The status the driver picked; stored positions carry it.
		/// </summary>
		public static int CurrentStatus { get; set; }
		public static PositionModel PosLast { get; set; }
		public static bool TriggerBatchingAfterNextPosition { get; set; }
		public static bool HasGPSSignal { get; set; }
		public static PositioningService PositioningService { get; set; }
		public static bool PositioningServiceRunning { get; set; }
		public static bool InBackground { get; set; }
		public static bool ActiveAppTask { get; set; }

		public static List<ProjectModel> VisibleProjects { get; set; }
		public static List<DepotModel> VisibleDistributors { get; set; }
		public static List<DepotModel> VisibleDepots { get; set; }
		public static ProjectModel ActiveProject { get; set; }

		/// <summary>
		/// Set when another device took over the vehicle: the login is marked as forced out on the
		/// device, and the open screens are told to close.
		/// </summary>
		public static bool ForceLoggedOut
		{
			get { return forceLoggedOut; }
			set
			{
				forceLoggedOut = value;
				if (value)
				{
					LoggedIn = false;
					PlatformHandler.SetBoolConfig("ForceLoggedOut", true);
					ForceLogOut?.Invoke(null, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Sets up the session; Initialized stays false when that fails.
		/// </summary>
		public static void Init(PlatformHandler platformHandler, string packageName, int versionCode)
		{
			try
			{
				PlatformHandler = platformHandler;
				ApplicationPackageName = packageName;
				ApplicationVersionCode = versionCode;

				string dataDirectory = platformHandler.GetDataDirectory(false);
				string logDirectory = Path.Combine(dataDirectory, "LogFiles");
				Logger = new FileLogger(logDirectory, "MobiWinLoco_");
				posLogger = new FileLogger(logDirectory, "PosLog_");
				CrashLogger = new FileLogger(Path.Combine(dataDirectory, "CrashLogs"), "Crash_");

				databaseHelper = new DatabaseHelper(Application.Context);
				Repositories = new Data.Repositories(databaseHelper.WritableDatabase, Logger);

				PositionServiceClient = new PositionServiceClient(Logger);
				PositionServiceClient.DeviceIdentifier = platformHandler.GetDeviceIdentifier();
				PositionServiceClient.LoggedIn += PositionServiceClient_LoggedIn;
				MaterialLoadServiceClient = new MaterialLoadServiceWrapper(Logger);
				AppInfoServiceClient = new VehicleAppInfoServiceClient(Logger);
				PortalClient = new PortalClient(platformHandler.GetStringConfig("PortalUrl", DefaultPortalUrl), dataDirectory, Logger);
				PortalClient.PortalConnectionResult += PortalClient_PortalConnectionResult;
				SenderThread = new SenderThread();

				GlobalSettings = new MobiWinLocoSettings();
				CurrentStatus = MobiWinLocoSettings.DefaultStatus;
				Initialized = true;
				LogInfo(string.Format("Session started, {0} version {1}", packageName, versionCode));
			}
			catch (Exception ex)
			{
				Logger?.LogException(LogSeverity.Critical, "Could not initialize the session", ex);
			}
		}

		/// <summary>
		/// Ends the session; the next screen that needs it initializes it again.
		/// </summary>
		public static void Close()
		{
			if (!Initialized)
			{
				return;
			}

			StopBackgroundTimer();
			LoggedIn = false;
			Initialized = false;
			// The sender's last pass and the replies to it still use the database.
			SenderThread.StopSenderThreadAndWait(SenderStopTimeout);
			PositionServiceClient.PositionsWithDeviceIdentifierSubmitted -= SenderThread.PositionServiceClient_PositionsSubmitted;
			PositionServiceClient.MaterialLoadRegistered -= SenderThread.ServiceClient_MaterialLoadRegistered;
			databaseHelper.Close();
			// The next session's vehicle gets its own lists and project.
			VisibleProjects = null;
			VisibleDistributors = null;
			VisibleDepots = null;
			ActiveProject = null;
			LogInfo("Session closed");
		}

		private static void PortalClient_PortalConnectionResult(PortalResponse response, bool bUpdate)
		{
			if (response == null || response.ResultCode != eResultCode.Ok)
			{
				return;
			}

			GlobalSettings = MobiWinLocoSettings.SettingsFromConfig(response.Settings) ?? new MobiWinLocoSettings();
			GlobalSettings.AddOrginalStatusesFromButtons();
			try
			{
				// Kept for an offline login with the same customer code.
				GlobalSettings.SaveToFile(Path.Combine(PlatformHandler.GetDataDirectory(false), $"{CustomerCode}_storedsettings.xml"));
			}
			catch (Exception ex)
			{
				LogException(LogSeverity.Error, "Could not store the settings", ex);
			}
		}

		private static void PositionServiceClient_LoggedIn(AuthenticateVehicleResponse response)
		{
			if (response != null && response.ResponseCode == AuthenticateVehicleResponse.AuthenticationSuccessCode.Successful)
			{
				HandleLoginSetup();
			}

			LoggedInEvent?.Invoke(response);
		}

		/// <summary>
		/// Points every service client at the service and the logged in vehicle.
		/// </summary>
		public static void HandleLoginSetup()
		{
			PositionServiceClient.VehicleNumber = VehicleNumber;
			MaterialLoadServiceClient.SetServiceUrl(ServiceUrl);
			MaterialLoadServiceClient.VehicleNumber = VehicleNumber;
			AppInfoServiceClient.SetServiceUrl(ServiceUrl);
			AppInfoServiceClient.CurrentVehicleNumber = VehicleNumber;
		}

		/// <summary>
		/// The status sent as the original one for a status number, null when the settings map none.
		/// </summary>
		public static int? GetOriginalStatus(int status)
		{
			int originalStatus;
			if (GlobalSettings.MapStatusNumbersToOriginalStatus.TryGetValue(status, out originalStatus))
			{
				return originalStatus;
			}
			return null;
		}

		public static void TriggerPositioningServiceActivityUpdate()
		{
			PositioningServiceActivityUpdated?.Invoke();
		}

		public static void TriggerPositioningServiceActivityAccelerometerUpdate(double dfAccelerometerDiff)
		{
			PositioningServiceActivityAccelerometerUpdated?.Invoke(dfAccelerometerDiff);
		}

		#region Vehicle statuses

		private static string VehicleStatusesFilePath(string vehicleNumber)
		{
			return Path.Combine(PlatformHandler.GetDataDirectory(false), $"{vehicleNumber}_vehiclestatuses.bin");
		}

		public static void SaveVehicleStatusesBinary(List<LocoButton> vehicleStatuses, string vehicleNumber)
		{
			try
			{
				using (FileStream stream = File.Create(VehicleStatusesFilePath(vehicleNumber)))
				using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
				{
					new DataContractSerializer(typeof(List<LocoButton>)).WriteObject(writer, vehicleStatuses);
				}
			}
			catch (Exception ex)
			{
				LogException(LogSeverity.Error, "Could not save the vehicle statuses", ex);
			}
		}

		/// <summary>
		/// The statuses last saved for the vehicle, null when there are none.
		/// </summary>
		public static List<LocoButton> OpenVehicleStatusesBinaryFromBinary(string vehicleNumber)
		{
			string filePath = VehicleStatusesFilePath(vehicleNumber);
			if (!File.Exists(filePath))
			{
				return null;
			}

			try
			{
				using (FileStream stream = File.OpenRead(filePath))
				using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
				{
					return (List<LocoButton>)new DataContractSerializer(typeof(List<LocoButton>)).ReadObject(reader);
				}
			}
			catch (Exception ex)
			{
				LogException(LogSeverity.Error, "Could not open the saved vehicle statuses", ex);
				return null;
			}
		}

		#endregion

		#region Background

		/// <summary>
		/// Started when an activity pauses: unless another activity resumes in time, the app counts
		/// as being in the background.
		/// </summary>
		public static void StartBackgroundTimer()
		{
			StopBackgroundTimer();
			backgroundTimer = new Timer(BackgroundTimeoutMs);
			backgroundTimer.AutoReset = false;
			backgroundTimer.Elapsed += (sender, e) => InBackground = true;
			backgroundTimer.Start();
		}

		public static void StopBackgroundTimer()
		{
			if (backgroundTimer != null)
			{
				backgroundTimer.Dispose();
				backgroundTimer = null;
			}
		}

		#endregion

		#region Logging

		public static void LogInfo(string message)
		{
			Logger.LogMessage(LogSeverity.Info, message);
		}

		public static void LogError(string message)
		{
			Logger.LogMessage(LogSeverity.Error, message);
		}

		public static void LogException(LogSeverity severity, string message, Exception exception)
		{
			Logger.LogException(severity, message, exception);
		}

		/// <summary>
		/// Appends a line to the day's position log.
		/// </summary>
		public static void WritePositionLogToCsv(string line)
		{
			posLogger.WriteLine(line);
		}

		#endregion
	}
}
