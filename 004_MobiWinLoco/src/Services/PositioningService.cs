/*
 * Runs the foreground location service that turns GPS readings into stored position records. A
 * START_LOGGING intent opens the platform GPS receiver, starts the sender thread, keeps the
 * service in the foreground with a wake lock, starts a five-second status thread and registers an
 * accelerometer listener; OnDestroy undoes these steps. Unfiltered readings add up distance
 * travelled in static fields. Filtered readings become PositionModel records that the configured
 * PosLogStrategy decides to store, after which the distance resets and a send may be triggered.
 * Both GPS handlers share one static lock, and the latest accelerometer and DOP values are read
 * when a record is logged.
 */
using System;
using System.Globalization;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Hardware;
using Android.Locations;
using Android.Media;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using CytaRix.GIS;
using CytaRix.GIS.GPS;
using CytaRix.Logging;
using MobiWinLoco.GUI;
using FenreTor.AppService.PositionServiceConsumer;

namespace MobiWinLoco.Services
{
    /// <summary>
    /// OnBind returns null, so the service is driven only through start intents; the location
    /// service type matches the StartForeground call in SetUpAsForeground.
    /// </summary>
    [IntentFilter(new[] { START_LOGGING, STOP_LOGGING })]
    [Service(Exported = false, ForegroundServiceType = ForegroundService.TypeLocation)]
    public class PositioningService : Service, ISensorEventListener
    {
        public const string NotificationChannelId = "LocoServiceNotificationChannel";
        public const string IdleModeNotificationChannelId = "LocoIdleNotificationChannel";
        public const string GPSDropNotificationChannelId = "LocoGPSDropNotificationChannel";
        public const string START_LOGGING = "com.cytarix.mobiwinloco.PositioningService.action.START_LOGGING";
        public const string STOP_LOGGING = "com.cytarix.mobiwinloco.PositioningService.action.STOP_LOGGING";
        // Status codes written into the marker records made by LogBtxOn and LogBtxOff, in place of
        // the session status.
        const int BLUETEX_ON = 524289;
        const int BLUETEX_OFF = 524290;
        // Used twice: as the receiver's position timeout (10 × 1000 = 10000 ms) and as the age in
        // seconds after which CheckStatusThread clears HasGPSSignal.
        const int GPS_RECEIVE_TIMEOUT_SECONDS = 10;
        // Starts at DateTime.MinValue so the first warning always passes the 15-minute gate in
        // ShowGPSWarningNotification.
        private DateTime lastGPSWarningShown;
        private Thread threadCheckStatus;
        // Set by StopCheckStatusThread to wake and end the status loop, and reset before each new
        // loop starts.
        private ManualResetEvent eventStopCheckStatusThread;
        // Static, so both GPS handlers are serialised across every instance, and the static
        // distance fields below are only changed under it.
        private static readonly Object gpsFilteringSync = new Object();

        // Chosen once in OnCreate from GlobalSettings, so a later change to the settings applies
        // only to a new service instance.
        PosLogStrategy posLogStrategy;

        #region singleton fields
        // Static, so the last accepted unfiltered reading and the running distance survive the
        // service being destroyed and created again.
        private static GPSReading previousGPSReadingForCalculatingTravelDistance;
        // Null until two readings have passed the unfiltered checks. After that it sums each step
        // and goes back to 0 once a record is inserted.
        private static float? travelDistanceSincePreviousVehicleHistory;
        #endregion

        #region AccelerometerProperties
        // Latest accelerometer axes, overwritten by every sensor event and read when a GPS reading
        // arrives.
        private float lastAccX = 0;
        private float lastAccY = 0;
        private float lastAccZ = 0;

        // All three at -1 mark the first sample in GPSReceiver_GPSDataReceived, so the difference
        // branch runs from the second reading on.
        private float prevAccX = -1;
        private float prevAccY = -1;
        private float prevAccZ = -1;
        #endregion
        #region DoPValues

        // Filled from $GPGSA sentences by GPSReceiver_NMEAReceived and written into the log lines;
        // they stay 0 until one is parsed.
        private Double lastPDOP = 0;
        private Double lastHDOP = 0;
        private Double lastVDOP = 0;

        #endregion

        public GPSReceiver GPSReceiver { get; private set; }
        // False until the first filtered reading writes the BTX_ON marker; reset again in
        // OnDestroy.
        private bool HasLoggedBtxOn { get; set; }
        private Android.OS.PowerManager.WakeLock WakeLock { get; set; }
        private NotificationManager NotificatonManager { get; set; }
        // Refreshed only by Standard-quality fixes. MinValue at creation makes the status thread
        // treat the signal as lost until such a fix arrives.
        private DateTime LastPositionReceivedTimeUtc { get; set; }

        public GPSReading CurrentGPSReading
        {
            get
            {
                // Returns null while there is no receiver or it reports that it is not working,
                // instead of that receiver's last reading.
                if (this.GPSReceiver == null || !this.GPSReceiver.IsWorking)
                    return null;
                return this.GPSReceiver.CurrentReading;
            }
        }

        public Coordinate CurrentPosition
        {
            get
            {
                try
                {
                    // A null CurrentGPSReading makes this dereference throw; the catch logs a
                    // warning and the property returns null.
                    return this.CurrentGPSReading.Coordinate;
                }
                catch (Exception ex)
                {
                    General.AppSession.Logger.LogException(LogSeverity.Warning, "Can't retrieve current GPS position.", ex);
                }
                return null;
            }
        }

        public override Android.OS.IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override void OnCreate()
        {
            // Published on the session first, so other code can reach this instance through it.
            General.AppSession.PositioningService = this;
            this.HasLoggedBtxOn = false;
            this.eventStopCheckStatusThread = new ManualResetEvent(false);
            this.NotificatonManager = GetSystemService(NotificationService) as NotificationManager;
            this.LastPositionReceivedTimeUtc = DateTime.MinValue;
            this.CreatePosLogStrategy();

            if (General.AppSession.Logger != null)
            {
                General.AppSession.Logger.LogMessage(LogSeverity.Info, "Keep alive service created");
            }

            // Channels exist only from API 26 (O), and on those versions every notification built
            // later names one of the three channel ids.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                CreateNotificationChannel(this);
            }

            this.lastGPSWarningShown = DateTime.MinValue;

            base.OnCreate();
        }

        /// <summary>
        /// This handles the creation of notification channels sinces this is only required for API 26+.
        /// </summary>
        public static void CreateNotificationChannel(Context context)
        {
            // The manager and colour come from the application context; the context argument only
            // supplies the package name for the sound URI.
            var notificationManager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

            Android.Net.Uri sound =
                Android.Net.Uri.Parse("android.resource://" + context.PackageName + "/" + Resource.Raw.siren.ToString());
            var audioAttributes = new AudioAttributes.Builder()
                .SetUsage(AudioUsageKind.Notification)
                .Build();

            // Low importance keeps the ongoing foreground notification quiet, while the two
            // Max-importance channels below may sound and vibrate.
            var channel = new NotificationChannel(NotificationChannelId, "Loco Service Notification Channel", NotificationImportance.Low)
            {
                LightColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.bmsAccentColor)),
                LockscreenVisibility = NotificationVisibility.Public
            };
            notificationManager.CreateNotificationChannel(channel);

            // ATTN: Notifikation für Idle-Modus erstellen
            var idleChannel = new NotificationChannel(IdleModeNotificationChannelId, "Loco Idle Mode Notification Channel", NotificationImportance.Max)
            {
                LightColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.bmsAccentColor)),
                LockscreenVisibility = NotificationVisibility.Public
            };
            // The pattern alternates pause and vibrate lengths in milliseconds: no delay, then
            // three 1000 ms vibrations separated by 100 ms pauses.
            idleChannel.SetVibrationPattern(new long[] { 0, 1000, 100, 1000, 100, 1000 });
            idleChannel.SetSound(sound, audioAttributes);
            notificationManager.CreateNotificationChannel(idleChannel);

            // Notify when GPS has dropped
            var gpsDropChannel = new NotificationChannel(GPSDropNotificationChannelId, "Loco GPS Drop Notification Channel", NotificationImportance.Max)
            {
                LightColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.bmsAccentColor)),
                LockscreenVisibility = NotificationVisibility.Public
            };
            // No delay, then 250 ms of vibration, a 250 ms pause and another 250 ms of vibration.
            gpsDropChannel.SetVibrationPattern(new long[] { 0, 250, 250, 250 });
            notificationManager.CreateNotificationChannel(gpsDropChannel);
        }

        private void SetUpGPSReceiver()
        {
            // Closing first unhooks any earlier receiver, so a repeated START_LOGGING does not
            // leave two receivers feeding the handlers.
            this.CloseGPSReceiver();

            this.GPSReceiver = General.AppSession.PlatformHandler.CreateGPSReceiver(false);
            if (this.GPSReceiver != null)
            {
                this.GPSReceiver.Logger = General.AppSession.Logger;
                this.GPSReceiver.MaxPositionInterval = 0;  // Disable local throttling
                this.GPSReceiver.PositionTimeoutMilliseconds = GPS_RECEIVE_TIMEOUT_SECONDS * 1000;
                this.GPSReceiver.Open();
                this.GPSReceiver.SendLatestPositionInterval = General.AppSession.GlobalSettings.ResendGPSPositionInterval;  // Resend last position at this interval
                this.GPSReceiver.GPSDataReceivedUnfiltered += this.GPSReceiver_GPSDataReceivedUnfiltered;
                this.GPSReceiver.GPSDataReceived += this.GPSReceiver_GPSDataReceived;
                this.GPSReceiver.GPSStateChanged += this.GPSReceiver_GPSStateChanged;
            }
        }

        private void CreatePosLogStrategy()
        {
            int iPosLogStrategy = General.AppSession.GlobalSettings.PosLogStrategy;
            double dfSpeedThreshold = General.AppSession.GlobalSettings.SpeedThreshold;

            // Any value other than the three named types falls to the time-interval default.
            switch (iPosLogStrategy)
            {
                case (int)PosLogStrategyType.Debug:
                    int iDebugTimeThreshold = General.AppSession.GlobalSettings.PosLogDebugTimeThreshold;
                    this.posLogStrategy = new DebugPosLogStrategy(iDebugTimeThreshold);
                    break;

                case (int)PosLogStrategyType.Accelerometer:
                    int iDistanceThresholdAcceleromter = General.AppSession.GlobalSettings.PosLogDistanceThreshold;
                    int iStationaryTimeThresholdAccelerometer = General.AppSession.GlobalSettings.PosLogStationaryTimeThreshold;
                    int iTurnDegreesThresholdAccelerometer = General.AppSession.GlobalSettings.PosLogTurnDegreesThreshold;
                    Double dfSpeedVariationThreshold = General.AppSession.GlobalSettings.PosLogSpeedVariationThreshold;
                    Double dfAccelerometerThreshold = General.AppSession.GlobalSettings.PosLogAccelerometerThreshold;
                    this.posLogStrategy = new AccelerometerPosLogStrategy(dfSpeedThreshold, dfSpeedVariationThreshold, dfAccelerometerThreshold, iStationaryTimeThresholdAccelerometer,
                                                                          iTurnDegreesThresholdAccelerometer, iDistanceThresholdAcceleromter);
                    break;

                case (int)PosLogStrategyType.Bluetex:
                    int iDistanceThreshold = General.AppSession.GlobalSettings.PosLogDistanceThreshold;
                    int iStationaryTimeThreshold = General.AppSession.GlobalSettings.PosLogStationaryTimeThreshold;
                    int iTurnDegreesThreshold = General.AppSession.GlobalSettings.PosLogTurnDegreesThreshold;
                    int iForcePositionThreshold = General.AppSession.GlobalSettings.ForcePositionThreshold;
                    this.posLogStrategy = new BluetexLikePosLogStrategy(dfSpeedThreshold, iStationaryTimeThreshold, iTurnDegreesThreshold, iDistanceThreshold, iForcePositionThreshold);
                    break;

                default:
                    int iMinMovingInterval = 30;
                    int iMinMovingIntervalNearCircle = 300;

                    // The default branch uses fixed values instead of settings; only the speed
                    // threshold comes from GlobalSettings.
                    this.posLogStrategy = new TimeIntervalPosLogStrategy(dfSpeedThreshold, 3600, iMinMovingInterval, iMinMovingIntervalNearCircle, 900);
                    break;
            }

            // Set once after the switch so the strategy from every branch gets the logger.
            this.posLogStrategy.Logger = General.AppSession.Logger;
        }

        private void GPSReceiver_GPSStateChanged(GPSReceiver gpsReceiver)
        {
            // Clears the session flag when the receiver is disconnected or not working. The
            // warning depends only on IsWorking, so a disconnected receiver that still reports
            // working cancels the warning instead.
            if (!gpsReceiver.IsConnected || !gpsReceiver.IsWorking)
            {
                General.AppSession.HasGPSSignal = false;
                General.AppSession.LogInfo("GPS disabled or not delivering position data.");
            }

            if (!gpsReceiver.IsWorking)
            {
                this.ShowGPSWarningNotification();
            }
            else
            {
                // Id 3 is the id ShowGPSWarningNotification posts under, so a receiver that works
                // again removes the warning.
                this.NotificatonManager.Cancel(3);
            }
        }

        private void ShowGPSWarningNotification()
        {
            // Uses local time, compared only against its own earlier local timestamp.
            TimeSpan timeSinceLastNotification = DateTime.Now - this.lastGPSWarningShown;

            // ATTN: Only send notification if really logged in and more than 15 minutes since last notification
            if (!General.AppSession.LoggedIn || timeSinceLastNotification.TotalMinutes < 15)
                return;

            Intent mainActivityIntent = new Intent(this, typeof(ActivityMain));
            mainActivityIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            mainActivityIntent.PutExtra("bFromNotification", true);
            // Immutable pending intent that opens the main activity on a fresh task and marks the
            // launch as coming from a notification.
            PendingIntent pintent = PendingIntent.GetActivity(this, 0, mainActivityIntent, PendingIntentFlags.Immutable);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(this)
                                     .SetContentIntent(pintent)
                                     .SetContentTitle(Strings.IdleWarningNotification)
                                     .SetSmallIcon(Resource.Drawable.BluesignNotification); // ATTN: We don't want the info icon

            // Build the notification based on which API. For API 26+ we have to notification channels
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                builder.SetChannelId(GPSDropNotificationChannelId);
            }

            Notification notification = builder.Build();

            this.NotificatonManager.Notify(3, notification);

            // Stamped only after a notification was posted, so calls that return early do not
            // extend the 15-minute window.
            this.lastGPSWarningShown = DateTime.Now;
        }

        private void CloseGPSReceiver()
        {
            if (this.GPSReceiver != null)
            {
                // Setting the field to null below makes any second call, such as the one at the
                // end of OnDestroy, do nothing.
                this.GPSReceiver.GPSDataReceivedUnfiltered -= this.GPSReceiver_GPSDataReceivedUnfiltered;
                this.GPSReceiver.GPSDataReceived -= this.GPSReceiver_GPSDataReceived;
                this.GPSReceiver.Close();
                this.GPSReceiver = null;
            }
        }

        private void GPSReceiver_GPSDataReceivedUnfiltered(GPSReceiver gpsReceiver, GPSReading gpsReading)
        {
            lock (gpsFilteringSync)
            {
                if (null == gpsReading.Coordinate)
                    return;
                // Only moving readings with a heading and usable accuracy count toward distance.
                // For example, 3 km/h is dropped and 3.1 km/h is kept; 50 m accuracy is dropped
                // and 49 m is kept; a reading with no accuracy reported passes.
                if (!gpsReading.SpeedSpecified || gpsReading.SpeedKmH <= 3)
                    return;
                if (!gpsReading.HeadingSpecified)
                    return;
                if (gpsReading.AccuracyMetersSpecified && gpsReading.AccuracyMeters >= 50)
                    return;

                // The first accepted reading only becomes the reference point. Distance starts
                // with the second reading, when the null total becomes 0 and the step is added.
                if (previousGPSReadingForCalculatingTravelDistance != null)
                {
                    if (travelDistanceSincePreviousVehicleHistory == null)
                    {
                        travelDistanceSincePreviousVehicleHistory = 0;
                    }

                    // Example: steps of 12 and 15 between three accepted readings give a total of
                    // 27 until a record insert resets it.
                    float dfDistanceTravelledSinceLastPosition = (float)previousGPSReadingForCalculatingTravelDistance.Coordinate.SimpleDistanceTo(gpsReading.Coordinate);

                    travelDistanceSincePreviousVehicleHistory =
                        travelDistanceSincePreviousVehicleHistory + dfDistanceTravelledSinceLastPosition;
                }

                previousGPSReadingForCalculatingTravelDistance = gpsReading;
            }
        }

        private void GPSReceiver_GPSDataReceived(GPSReceiver gpsReceiver, GPSReading gpsReading)
        {
            // Uses the same lock as the unfiltered handler, so the distance total cannot change
            // between being copied into the record and being reset after the insert.
            lock (gpsFilteringSync)
            {
                int iServiceStatus = General.AppSession.CurrentStatus;
                DateTime dtUtcNow = DateTime.UtcNow;

                // Add Position
                PositionModel modelPosition = new PositionModel
                {
                    dtTime = gpsReading.TimeStampGMT,
                    dfEW = gpsReading.Coordinate.EW,
                    dfNS = gpsReading.Coordinate.NS,
                    dfSpeed = gpsReading.SpeedKmH,
                    iDirection = (int)gpsReading.Heading,
                    iStatus = iServiceStatus,
                    fixQuality = gpsReading.FixQuality == GPSReading.GPSFixQuality.Dr ? GPSFixQuality.NoFix : (GPSFixQuality)(int)gpsReading.FixQuality,
                    DistanceTravelled = travelDistanceSincePreviousVehicleHistory,
                    iOriginalStatus = General.AppSession.GetOriginalStatus(iServiceStatus),
                    VehicleNumber = General.AppSession.VehicleNumber
                };
                // The record maps a dead-reckoning fix to NoFix and casts other qualities by
                // numeric value. PosLast is set before LogBtxOn below, so the BTX_ON marker copies
                // this reading.
                General.AppSession.PosLast = modelPosition;

                // Only Standard fixes refresh the time that CheckStatusThread checks, so a stream
                // of other fix qualities still lets the signal flag drop after 10 s.
                if (gpsReading.FixQuality == GPSReading.GPSFixQuality.Standard)
                {
                    this.LastPositionReceivedTimeUtc = dtUtcNow;
                }

                bool bLogBtxOn = false;

                // Take care of btx_on
                if (!this.HasLoggedBtxOn)
                {
                    // Runs on the first filtered reading after start, and bLogBtxOn then forces
                    // this reading to be stored as well.
                    this.LogBtxOn();
                    bLogBtxOn = true;
                }

                // Restores the flag that GPSStateChanged or the status thread cleared.
                if (!General.AppSession.HasGPSSignal && gpsReceiver.IsWorking)
                {
                    General.AppSession.HasGPSSignal = true;
                    General.AppSession.LogInfo("GPS-fix acquired. Ready to start.");
                }

                bool bGpsDataLogged;
                string strBluetexPosChangeReason;

                // The strategy decides from the reading, the current UTC time and the latest
                // accelerometer axes, and returns the reason text used in the log lines.
                bGpsDataLogged = this.posLogStrategy.GPSReadingReceived(gpsReading, dtUtcNow, out strBluetexPosChangeReason,
                     lastAccX, lastAccY, lastAccZ);

                #region AccelerometerDataFirst
                double fltAccelerometerSum = 0;
                if (prevAccX == -1 && prevAccY == -1 && prevAccZ == -1)
                {
                    prevAccX = lastAccX;
                    prevAccY = lastAccY;
                    prevAccZ = lastAccZ;
                }
                else
                {
                    var fltDifferenceX = Math.Abs(lastAccX - prevAccX);
                    var fltDifferenceY = Math.Abs(lastAccY - prevAccY);
                    var fltDifferenceZ = Math.Abs(lastAccZ - prevAccZ);

                    fltAccelerometerSum = fltDifferenceX + fltDifferenceY + fltDifferenceZ;

                    prevAccX = lastAccX;
                    prevAccY = lastAccY;
                    prevAccZ = lastAccZ;

                    // Keeps the last two difference sums. Starting from the -1 values, the first
                    // reading reports -2, the second reports -1 plus its difference d1, and the
                    // third reports d1 + d2.
                    dfAccelerometerDiffFirst = dfAccelerometerDiffSecond;
                    dfAccelerometerDiffSecond = fltAccelerometerSum;
                }

                General.AppSession.TriggerPositioningServiceActivityAccelerometerUpdate(dfAccelerometerDiffFirst + dfAccelerometerDiffSecond);

                #endregion

                // A reading is stored when the strategy wants it, when it carried BTX_ON, when a
                // send was requested, or whenever the fix is dead reckoning.
                bool bLog = bLogBtxOn || bGpsDataLogged || General.AppSession.TriggerBatchingAfterNextPosition
                            || gpsReading.FixQuality == CytaRix.GIS.GPS.GPSReading.GPSFixQuality.Dr;

                // The reason is overridden only when the strategy declined the reading. If both
                // cases apply, the send-trigger text wins because it is assigned last.
                if (!bGpsDataLogged)
                {
                    if (bLogBtxOn)
                    {
                        strBluetexPosChangeReason = "BTX_ON";
                    }

                    if (General.AppSession.TriggerBatchingAfterNextPosition)
                    {
                        strBluetexPosChangeReason = "Trigger send (status change?)";
                    }
                }

                if (bLog)
                {
                    // The strategy is told before the insert, so it treats the reading as logged
                    // even when the insert fails.
                    this.posLogStrategy.SetGPSReadingLogged(gpsReading, dtUtcNow);

                    // Distance resets only after a successful insert, so a failed insert carries
                    // the total into the next record.
                    if (General.AppSession.Repositories.Positions.Insert(modelPosition))
                    {
                        if (travelDistanceSincePreviousVehicleHistory.HasValue)
                        {
                            travelDistanceSincePreviousVehicleHistory = 0;
                        }
                    }

                    string strLogLine = string.Format("Time={0}, Accuracy={1} m, NumSatellites={2}, Speed={3} km/h, Heading={4}°, PDOP={5}, VDOP={6}, HDOP={7}, Reason={8}, Accelerometer(x,y,z)={9}",
                        gpsReading.TimeStampGMT.ToString("HH:mm:ss"),
                        gpsReading.AccuracyMeters,
                        gpsReading.NoOfSatellites,
                        gpsReading.SpeedKmH,
                        gpsReading.Heading,
                        lastPDOP.ToString("0.000"),
                        lastVDOP.ToString("0.000"),
                        lastHDOP.ToString("0.000"),
                        strBluetexPosChangeReason,
                        "(" + lastAccX.ToString("0.00") + "," + lastAccY.ToString("0.00") + "," + lastAccZ.ToString("0.00") + ")");

                    // Tab-separated row with the same fields as the text line, with the
                    // accelerometer axes in separate columns.
                    string strCsvLogLine = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}",
                        gpsReading.TimeStampGMT.ToString("HH:mm:ss"),
                        gpsReading.AccuracyMeters,
                        gpsReading.NoOfSatellites,
                        gpsReading.SpeedKmH,
                        gpsReading.Heading,
                        lastPDOP.ToString("0.000"),
                        lastVDOP.ToString("0.000"),
                        lastHDOP.ToString("0.000"),
                        strBluetexPosChangeReason,
                        lastAccX.ToString("0.00"),
                        lastAccY.ToString("0.00"),
                        lastAccZ.ToString("0.00"));

                    General.AppSession.WritePositionLogToCsv(strCsvLogLine);

                    // The flag is cleared only here. Because it forces bLog, the first reading
                    // after it is set always reaches this point.
                    if (General.AppSession.TriggerBatchingAfterNextPosition)
                    {
                        General.AppSession.TriggerBatchingAfterNextPosition = false;
                        General.AppSession.SenderThread.TriggerSend();
                    }

                    General.AppSession.TriggerPositioningServiceActivityUpdate();
                }
            }
        }
        

        private void GPSReceiver_NMEAReceived(string strNmeaData)
        {
            // Only GSA sentences with the GP talker prefix are parsed; other sentences are
            // ignored.
            if (strNmeaData.StartsWith("$GPGSA"))
            {
                try
                {
                    var splitGsa = strNmeaData.Split(',');

                    // GSA fields 15 to 17 are PDOP, HDOP and VDOP in that order. The last field
                    // carries the "*checksum" suffix, which is cut off before parsing. A short
                    // sentence makes the indexing throw, and the catch logs it.
                    Double.TryParse(splitGsa[15], NumberStyles.Float, CultureInfo.InvariantCulture, out lastPDOP);
                    Double.TryParse(splitGsa[16], NumberStyles.Float, CultureInfo.InvariantCulture, out lastHDOP);
                    Double.TryParse(splitGsa[17].Substring(0, splitGsa[17].IndexOf('*')), NumberStyles.Float, CultureInfo.InvariantCulture, out lastVDOP);
                }
                catch (Exception)
                {
                    // A TryParse failure only leaves the value at 0. This catch is reached only by
                    // a short sentence or a last field without '*'.
                    General.AppSession.LogInfo("Could not parse NMEA string: " + strNmeaData);
                }
            }
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Only START_LOGGING starts anything; any other action, or a null intent, returns at
            // once.
            if (intent != null && intent.Action == START_LOGGING)
            {
                this.SetUpGPSReceiver();
                General.AppSession.SenderThread.StartSenderThread(General.AppSession.GlobalSettings.BatchSendIntervalSeconds);

                // Set this service's state to prevent it from being destroyed when the main activity's destroyed
                this.SetUpAsForeground();

                // Acquire wake lock to prevent the device from sleeping
                this.AcquireWakeLock();

                // Start the status thread
                this.StartCheckStatusThread();

                // Accelerometer stuff, activates when service starts
                var sensorManager = (SensorManager)GetSystemService(Context.SensorService);
                var accelerometerSensor = sensorManager.GetDefaultSensor(SensorType.Accelerometer);
                // Each sample overwrites the last, so only the most recent one before each GPS
                // reading is used.
                sensorManager.RegisterListener(this, accelerometerSensor, SensorDelay.Game);
                General.AppSession.Logger.LogMessage(LogSeverity.Info, "Keep alive service started");
            }
            // NotSticky means the system does not recreate the service after killing it; it only
            // runs again when started again.
            return StartCommandResult.NotSticky;
        }

        public override void OnDestroy()
        {
            // Stop the services gracefully
            this.CloseGPSReceiver();

            General.AppSession.LogInfo("Stopping CheckStatusThread");
            // Only signals the thread, which wakes at once and exits; OnDestroy does not wait for
            // it to finish.
            this.StopCheckStatusThread();

            General.AppSession.LogInfo("Trying to log BtxOff");
            // Built from PosLast, so the BTX_OFF marker copies the position and time of the last
            // filtered reading.
            this.LogBtxOff();
            // Reset so the next start writes a BTX_ON marker again.
            this.HasLoggedBtxOn = false;

            General.AppSession.LogInfo("Releasing WakeLock");
            this.ReleaseWakeLock();

            if (this.NotificatonManager != null)
            {
                General.AppSession.LogInfo("Canceling NotficationManager");
                // Also removes the GPS warning posted under id 3.
                this.NotificatonManager.CancelAll();
            }

            // The accelerometer listener registered in OnStartCommand is unregistered here.
            ((SensorManager)GetSystemService(Context.SensorService)).UnregisterListener(this);
            this.StopForeground(true);

            General.AppSession.LogInfo("Stopping PositionThread");
            General.AppSession.SenderThread.StopSenderThread();

            General.AppSession.LogInfo("Close GPSReceiver");
            // Does nothing here, because the first call already set GPSReceiver to null.
            this.CloseGPSReceiver();
        }

        private void SetUpAsForeground()
        {
            Notification notification = this.GetCurrentNotification();
            // Every call reuses id 1, so UpdateNotification refreshes the same ongoing
            // notification.
            StartForeground(1, notification);
        }

        private void UpdateNotification()
        {
            this.SetUpAsForeground();
        }

        private Notification GetCurrentNotification()
        {
            // Counts as active only when the last batch could be sent, the service is flagged as
            // running and there is a GPS signal; otherwise the no-signal text and icon are shown.
            bool bLoggingActive = General.AppSession.SenderThread.CouldSendLastPositionBatch && General.AppSession.PositioningServiceRunning && General.AppSession.HasGPSSignal;

            string strTitle = bLoggingActive ? this.GetString(Resource.String.notificationLogActive) : this.GetString(Resource.String.notificationNoGPSSignal);
            int iIcon = bLoggingActive ? Resource.Drawable.IconWithLettering : Resource.Drawable.BluesignNotification;

            // Show the main activity when the notification is tapped
            Intent mainActivityIntent = new Intent(this.ApplicationContext, typeof(ActivityMain));
            mainActivityIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            mainActivityIntent.PutExtra("bFromNotification", true);
            PendingIntent pintent = PendingIntent.GetActivity(this.ApplicationContext, 0, mainActivityIntent, PendingIntentFlags.Immutable);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(this)
                                     .SetOngoing(true)
                                     .SetContentIntent(pintent)
                                     .SetContentTitle(Strings.AppName)
                                     .SetSmallIcon(iIcon)
                                     .SetContentText(strTitle)
                                     .SetColor(this.Resources.GetColor(Resource.Color.bmsAccentColor));

            // Build the notification based on which API. For API 26+ we have to notification channels
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                builder.SetChannelId(NotificationChannelId);
            }

            // Build the notification
            Notification notification = builder.Build();

            return notification;
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        private void LogBtxOn()
        {
            PositionModel modelLastPosition = General.AppSession.PosLast;
            // Does nothing while PosLast is null, which leaves HasLoggedBtxOn false so the next
            // reading tries again.
            if (modelLastPosition != null)
            {
                PositionModel modelPosition = new PositionModel
                {
                    dtTime = modelLastPosition.dtTime,
                    dfEW = modelLastPosition.dfEW,
                    dfNS = modelLastPosition.dfNS,
                    dfSpeed = modelLastPosition.dfSpeed,
                    iDirection = modelLastPosition.iDirection,
                    iStatus = BLUETEX_ON,
                    fixQuality = modelLastPosition.fixQuality,
                    VehicleNumber = General.AppSession.VehicleNumber
                };
                // The marker keeps the last position and time, with the status replaced by BTX_ON.
                General.AppSession.Repositories.Positions.Insert(modelPosition);

                General.AppSession.LogInfo("Logging btx_on to database.");

                this.HasLoggedBtxOn = true;
            }
        }

        private void LogBtxOff()
        {
            if (General.AppSession.PosLast != null)
            {
                PositionModel modelLastPosition = General.AppSession.PosLast;
                PositionModel modelPosition = new PositionModel
                {
                    dtTime = modelLastPosition.dtTime,
                    dfEW = modelLastPosition.dfEW,
                    dfNS = modelLastPosition.dfNS,
                    dfSpeed = modelLastPosition.dfSpeed,
                    iDirection = modelLastPosition.iDirection,
                    iStatus = BLUETEX_OFF,
                    fixQuality = modelLastPosition.fixQuality,
                    VehicleNumber = General.AppSession.VehicleNumber
                };
                General.AppSession.Repositories.Positions.Insert(modelPosition);

                General.AppSession.LogInfo("Logging btx_off to database.");
            }
            else
            {
                General.AppSession.LogInfo("PosLast is null, can´t log btx_to database!");
            }
        }

        private void AcquireWakeLock()
        {
            try
            {
                PowerManager powerManager = (PowerManager)GetSystemService(Context.PowerService);
                if (powerManager == null)
                    return;

                // The lock is created once and reused; a partial wake lock keeps the CPU running
                // while the screen is off.
                if (this.WakeLock == null)
                {
                    this.WakeLock = powerManager.NewWakeLock(WakeLockFlags.Partial, "Service");

                    if (this.WakeLock == null)
                        return;
                }

                if (!this.WakeLock.IsHeld)
                {
                    // Acquired without a timeout, so it stays held until ReleaseWakeLock.
                    this.WakeLock.Acquire();

                    bool bIsHeld = WakeLock.IsHeld;
                }
            }
            catch (Exception)
            {
            }
        }

        private void ReleaseWakeLock()
        {
            // Setting the field to null after release makes the next AcquireWakeLock create a new
            // lock.
            if (this.WakeLock != null && this.WakeLock.IsHeld)
            {
                this.WakeLock.Release();
                this.WakeLock = null;
            }
        }

        public void StartCheckStatusThread()
        {
            // A non-null thread field means a loop is already running, so repeated calls start
            // nothing.
            if (this.threadCheckStatus == null)
            {
                // Clears the stop signal left from an earlier stop, so the new loop does not exit
                // on its first wait.
                this.eventStopCheckStatusThread.Reset();
                this.threadCheckStatus = new Thread(this.CheckStatusThread);
                this.threadCheckStatus.Name = "PositioningService.MainThread";
                this.threadCheckStatus.IsBackground = true;
                this.threadCheckStatus.Start();
            }
        }

        public void StopCheckStatusThread()
        {
            // Signal the status thread to stop
            this.eventStopCheckStatusThread.Set();
        }

        private void CheckStatusThread()
        {
            try
            {
                for (;;) {
                    // Returns 0 when the stop event is set, or WaitHandle.WaitTimeout after 5000
                    // ms.
                    int waitThreadIndex = WaitHandle.WaitAny(new WaitHandle[] { eventStopCheckStatusThread }, 5000);
                    
                    DateTime dtUtcNow = DateTime.UtcNow;
                    try
                    {
                        // Example: a Standard fix 11 s ago exceeds 10 s and clears the flag, while
                        // one 9 s ago leaves the flag unchanged.
                        if ((dtUtcNow - this.LastPositionReceivedTimeUtc).TotalSeconds > GPS_RECEIVE_TIMEOUT_SECONDS)
                        {
                            General.AppSession.HasGPSSignal = false;
                        }

                        // Rebuilds the foreground notification so its text and icon follow the
                        // flags every 5 s.
                        this.UpdateNotification();

                        // On stop, the signal check and notification update still run once before
                        // the loop exits.
                        if (waitThreadIndex == 0)
                        {
                            this.threadCheckStatus = null;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // After an exception outside the inner try, this thread waits 5 s, clears the
                // field, starts a replacement loop and then ends.
                Thread.Sleep(5000);
                this.threadCheckStatus = null;
                this.StartCheckStatusThread();
            }
        }

        /// <summary>
        /// This is called when the user swipes away the app. We have to set this to false or else the app won't restart
        /// normally when the user opens it again. This state variable (ActiveAppTask) is used for when a MainActivity instance
        /// launches from a notification yet the app task is already running.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            General.AppSession.ActiveAppTask = false;
            base.OnTaskRemoved(rootIntent);
        }
        
        #region ISensorEventListener

        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {

        }

        public void OnSensorChanged(SensorEvent e)
        {
            // Values 0 to 2 are the x, y and z axes.
            var x = e.Values[0];
            var y = e.Values[1];
            var z = e.Values[2];

            lastAccX = x;
            lastAccY = y;
            lastAccZ = z;
        }

        #endregion

        // Difference sums from the two most recent GPS readings; both start at -1, which feeds
        // into the first two reported totals.
        private Double dfAccelerometerDiffFirst = -1;
        private Double dfAccelerometerDiffSecond = -1;

    }

}
