// The library example: starts the back-office stand-in and calls the library parts the app doesn't reach.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CytaRix.GIS;
using CytaRix.GIS.GPS;
using CytaRix.Logging;
using FenreTor.AppService.AppInfoService;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using FenreTor.AppService.PositionServiceConsumer;
using FenreTor.AppService.RestServices.ActionPoints;
using FenreTor.AppService.RestServices.Clients;
using FenreTor.AppService.RestServices.Clients.Droid;
using FenreTor.AppService.RestServices.CommonModels;
using FenreTor.AppService.RestServices.Elrapp;
using FenreTor.AppService.RestServices.VehicleAppInfo;
using FenreTor.AppService.RestServices.VehicleExtraData;
using FenreTor.AppService.RestServices.VehicleProjects;
using FenreTor.AppService.RestServices.VehicleSessions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Server;
using PS = FenreTor.AppService.PositionServiceConsumer;

namespace Example
{
    /// <summary>
    /// Logger handed to every client in the example. Each overload ends in LogMessage, which writes
    /// one indented console line, and exceptions contribute only their Message, not stack trace or
    /// inner exceptions.
    /// </summary>
    class ConsoleLog : ILogger
    {
        public void LogMessage(LogSeverity severity, string message) => Console.WriteLine($"  [log {severity}] {message}");
        public void LogException(LogSeverity severity, string message, Exception exception) => LogMessage(severity, message + ": " + exception.Message);
        public void LogException(string message, Exception exception) => LogException(LogSeverity.Error, message, exception);
        /// <summary>
        /// With no message given, the exception's type name is used as the message, giving a line
        /// such as "[log Error] TimeoutException: " followed by its Message.
        /// </summary>
        public void LogException(LogSeverity severity, Exception exception) => LogException(severity, exception.GetType().Name, exception);
        public void Error(string message) => LogMessage(LogSeverity.Error, message);
    }

    static class Program
    {
        static readonly ConsoleLog log = new ConsoleLog();

        /// <summary>
        /// Serializes the result to JSON with enums written as names instead of numbers; a null
        /// result prints as null, and the anonymous objects passed in pick out the fields worth
        /// showing.
        /// </summary>
        static void Show(string what, object result) => Console.WriteLine($"{what}: {JsonConvert.SerializeObject(result, new StringEnumConverter())}");

        /// <summary>Waits for a callback-style call to answer.</summary>
        static T Wait<T>(Action<Action<T>> call)
        {
            // TrySetResult rather than SetResult: handlers added to events are never removed. If
            // LoggedIn fires again for the later ForceLogin, the first Wait's handler also calls
            // its already completed source, and that second attempt is ignored instead of
            // throwing.
            var done = new TaskCompletionSource<T>();
            call(result => done.TrySetResult(result));
            // Blocks the calling thread for up to 30 s, and a call that never answers surfaces as
            // TimeoutException. If the callback already ran inside call, the task is complete and
            // Wait returns at once.
            return done.Task.Wait(TimeSpan.FromSeconds(30)) ? done.Task.Result : throw new TimeoutException();
        }

        /// <summary>
        /// Runs every step in order, many using what earlier steps returned, and returns 1 on wrong
        /// usage or 0 after the last step; any exception, including a timeout from Wait, escapes
        /// Main.
        /// </summary>
        static async Task<int> Main(string[] args)
        {
            // Expects exactly the HP file path, the vehicle number and a numeric material type id;
            // int.Parse throws FormatException on a non-numeric third argument.
            if (args.Length != 3)
            {
                Console.WriteLine("usage: Example HP_FILE VEHICLE_NUMBER MATERIAL_TYPE_ID");
                return 1;
            }
            string vehicle = args[1];
            int materialTypeId = int.Parse(args[2]);
            // The server lives until Main returns, when the using declaration disposes it; every
            // client below is pointed at one of its URLs.
            using var server = StubServer.Start();
            Console.WriteLine($"Back-office stand-in at {server.BaseUrl}");
            // What the stand-in kept on the vehicle from a send that no call reads back.
            object KeptOnVehicle(Func<Server.Vehicle, object> read)
            {
                // Locks server.State for the read, so reading the vehicle's record doesn't overlap
                // other code that locks the same object.
                lock (server.State)
                    return read(server.State.Vehicle(vehicle));
            }

            Console.WriteLine("== GIS geometry (001)");
            // The four points are the corners of a box spanning x 18.060 to 18.070 and y 59.330 to
            // 59.332, with a and b, and c and d, at opposite corners.
            Point2D a = new Point2D(18.060, 59.330), b = new Point2D(18.070, 59.332), c = new Point2D(18.060, 59.332), d = new Point2D(18.070, 59.330);
            Show("Point2D a-b DistanceTo (degrees)", a.DistanceTo(b));
            Show("Point2D a-b DistanceToLatLong (m)", a.DistanceToLatLong(b));
            // ab and cd are the box's two diagonals, so geometrically they cross at its centre,
            // (18.065, 59.331).
            Line ab = new Line(a, b), cd = new Line(c, d);
            Show("Line ab Intersects cd", ab.Intersects(cd, out Point2D crossing) ? new { crossing.EW, crossing.NS } : null);
            // AngleTo's result is treated as radians and turned into degrees; π/2 would show as
            // 90.
            Show("Line ab AngleTo cd (degrees)", ab.AngleTo(cd) * 180 / Math.PI);
            var area = new Area();
            // Added in the order a, d, b, c, which walks round the box's edge; a, b, c, d would
            // join the corners as a crossed bow tie.
            foreach (var p in new[] { a, d, b, c })
                area.AddPoint(p.X, p.Y);
            // The out parameters come in the order nsMax, ewMax, nsMin, ewMin, and the anonymous
            // object below shows them min first.
            area.BoundingArea(out double nsMax, out double ewMax, out double nsMin, out double ewMin);
            Show("Area bounds", new { nsMin, nsMax, ewMin, ewMax });
            // The first point is the box's centre; the second lies east of the 18.070 edge,
            // outside.
            Show("Area Inside (18.065, 59.331) / (18.08, 59.331)", new[] { area.Inside(new Point2D(18.065, 59.331)), area.Inside(new Point2D(18.08, 59.331)) });
            // The segment runs from the centre to that outside point, so it crosses the east edge
            // at x 18.070.
            Show("Area Intersects line to (18.08, 59.331)", area.Intersects(new Line(new Point2D(18.065, 59.331), new Point2D(18.08, 59.331))));

            Console.WriteLine("== HP file (001)");
            var hp = new HPDataHandler();
            // The lookups below run on the same handler after this read, so what they return
            // depends on the file named by the first argument.
            Show($"ReadHPFile {args[0]}", hp.ReadHPFile(args[0]));
            Show("GetHPData road map id 1004", hp.GetHPData(1004));
            Show("GetHPData 0301/E6/HP 12 at 300 m", hp.GetHPData("0301", "E6", "12", 300));
            Show("DistanceFromHP 10 m into 1004 (road 50 m)", HPDataHandler.DistanceFromHP(50, hp.GetHPData(1004), 10));

            Console.WriteLine("== Point spacing (001)");
            // The first three points are within about 1.3 m of each other, far under the 20 m
            // spacing, while the fourth is about 610 m away. At this latitude 0.00001 degrees is
            // roughly 1.1 m north-south and 0.57 m east-west.
            var points = new[] { new Point2D(18.06, 59.33), new Point2D(18.06001, 59.33001), new Point2D(18.06002, 59.33), new Point2D(18.07, 59.332) };
            PointSpacer.MakeSpace(points, true, 20);
            // MakeSpace's return value isn't used; the same array is read back after the call and
            // rounded to six decimals.
            Show("MakeSpace 20 m", points.Select(p => new[] { Math.Round(p.X, 6), Math.Round(p.Y, 6) }));

            Console.WriteLine("== Position filter (002)");
            var filter = new PositionFilter { AllowedTimeDiffSeconds = 60, AllowedPositionDiffMeters = 100, AllowedHeadingDiff = 30 };
            // Readings start five minutes back, so the last one, 100 s later, is still in the
            // past.
            var start = DateTime.UtcNow.AddMinutes(-5);
            // Each reading is measured against the one before it. The 10 s reading stays inside
            // all three limits. The 20 s one is about 280 m away (over 100), the 30 s one turns 45
            // degrees (over 30), and the 100 s one comes 70 s later (over 60).
            var readings = new (int s, double ns, double ew, double heading)[] { (0, 59.3300, 18.0600, 45.0), (10, 59.3302, 18.0604, 48.0), (20, 59.3310, 18.0650, 50.0), (30, 59.3311, 18.0652, 95.0), (100, 59.3312, 18.0654, 95.0) }
                .Select(r => new GPSReading
                {
                    Coordinate = new Coordinate(r.ns, r.ew), TimeStampGMTNullable = start.AddSeconds(r.s), HeadingNullable = r.heading,
                    SpeedKmHNullable = 40, FixQuality = GPSReading.GPSFixQuality.Standard, NoOfSatellites = 9
                }).ToList();
            // ToList forces Where to call FilterPosition once per reading in list order; a null
            // return means the reading was dropped.
            var kept = readings.Where(r => filter.FilterPosition(r, false) != null).ToList();
            Show("FilterPosition kept (seconds after the first)", kept.Select(r => (r.TimeStampGMT - start).TotalSeconds));

            Console.WriteLine("== Positioning service (007), calls the app doesn't make");
            // Heading is cast to int, truncating toward zero, so 95.7 would become 95.
            var positions = kept.Select(r => new PositionModel
            {
                dtTime = r.TimeStampGMT, dfNS = r.Coordinate.NS, dfEW = r.Coordinate.EW, dfSpeed = r.SpeedKmH, iDirection = (int)r.Heading, iStatus = 1,
                fixQuality = PS.GPSFixQuality.GPSFix
            }).ToList();
            var pos = new PositionServiceClient(log) { DeviceIdentifier = Guid.NewGuid() };
            pos.SetServiceUrl(server.ServiceUrl);
            // The handler is attached before Login starts, so an answer raised while Login is
            // still running is still caught; the same pattern holds for every event-style call
            // below.
            Show("Login (setup)", Wait<AuthenticateVehicleResponse>(done => { pos.LoggedIn += r => done(r); pos.Login(vehicle); }).ResponseCode);
            // Error is read first so Result is only touched when the call reported none; either
            // the message or the boxed result goes through the one Wait<object>.
            Show("SubmitPositions", Wait<object>(done => { pos.PositionsSubmitted += (s, e) => done(e.Error?.Message ?? (object)e.Result); pos.SubmitPositions(positions); }));
            // done itself is the completion callback here, as this call takes an Action<bool>
            // directly.
            Show("SubmitInspectionComment", Wait<bool>(done => pos.SubmitInspectionComment(DateTime.UtcNow, "Pothole at the bridge", "Rain", "Wet", done)));
            // Only the success flag is forwarded; the callback's second argument is dropped.
            Show("SubmitDeviations", Wait<object>(done => pos.SubmitDeviations(new List<DeviationModel> { new DeviationModel { UId = Guid.NewGuid(), Time = DateTime.UtcNow, NS = 59.331, EW = 18.065, Note = "Sign down" } }, (ok, ex) => done(ok))));
            // The ?. lets a null array print as null instead of throwing.
            Show("GetVehicleGroupPositions 60 min", Wait<PS.VehicleModel[]>(done => { pos.VehicleGroupPositionsReceived += r => done(r); pos.GetVehicleGroupPositions(60); })?.Select(v => new { v.strVehicleNumber, v.strVehicleStatus, v.dfNS, v.dfEW }));
            Show("GetVehicleStatusButtonsByVehicleNumber", Wait<IEnumerable<VehicleStatusButtonGroupModel>>(done => { pos.VehicleStatusButtonsByVehicleNumberReceived += r => done(r); pos.GetVehicleStatusButtonsByVehicleNumber(); })?.Select(g => g.Name));
            var statuses = Wait<GetVehicleStatusesAndButtonsForVehicleResponse>(done => { pos.VehicleStatusesAndButtonsByVehicleNumberReceived += r => done(r); pos.GetVehicleStatusesAndButtonsByVehicleNumber(); });
            Show("GetVehicleStatusesAndButtonsByVehicleNumber", new { statuses?.Status.Code, statuses?.DefaultStatusName, Buttons = statuses?.LocoButtons.Select(l => l.Text) });
            // The first callback argument is ignored here and in the next two calls; only the
            // returned data is shown.
            Show("GetVehicleIOStatuses", Wait<List<IOStatusModel>>(done => pos.GetVehicleIOStatuses((ok, r) => done(r)))?.Select(s => s.VehicleStatusName));
            Show("GetIOStatusesForVehicle", Wait<IOStatusesModel>(done => pos.GetIOStatusesForVehicle((ok, r) => done(r)))?.DefaultStatusName);
            Show("GetHandlingOfficerGroupsSettings", Wait<List<HandlingOfficerGroupSetting>>(done => pos.GetHandlingOfficerGroupsSettings((ok, r) => done(r)))?.Select(g => g.HandlingOfficerGroupName));

            Console.WriteLine("== Material-load service (003), calls the app doesn't make");
            var ml = new MaterialLoadServiceWrapper(log) { VehicleNumber = vehicle };
            ml.SetServiceUrl(server.ServiceUrl);
            var load = new MaterialLoadRequest { Identifier = Guid.NewGuid(), TimeStamp = DateTime.UtcNow, NS = 59.331, EW = 18.065, Amount = 12.5, MaxWeight = 20, MaterialLoadLoadTypeId = materialTypeId };
            // load.Identifier is reused by FinishMaterialLoad below, tying both calls to the same
            // load.
            Show("StartMaterialLoad (callback)", Wait<MaterialLoadResponse>(done => ml.StartMaterialLoad(load, done))?.Status);
            // GetVisibleProjects is passed as a method group, so it takes only the callback; with
            // no projects, project stays null.
            var project = Wait<VisibleProjectsResponse>(ml.GetVisibleProjects)?.Projects.FirstOrDefault();
            // With no project found, 0 is sent as the project id.
            Show($"ProjectChange to {project?.Name}", Wait<ProjectChangeResponse>(done => ml.ProjectChange(new ProjectChangeRequest { ChangeToProjectId = project?.ProjectId ?? 0, ChangeTime = DateTime.UtcNow }, done))?.Status);
            Show("GetCloseRoads", Wait<List<RoadLinkModel>>(done => ml.GetCloseRoads(59.331, 18.065, done))?.Select(r => r.strRoadLinkName));
            // The group is kept to find the distributor's vehicle number further down.
            var group = Wait<List<VehicleProximityInfo>>(done => ml.GetVehicleGroupInfo(60, 59.331, 18.065, done));
            Show("GetVehicleGroupInfo 60 min", group?.Select(g => $"{g.Vehicle.strVehicleNumber} {g.DistanceMeters:F0} m"));
            // This call takes the callback before the coordinates.
            var distributor = Wait<VisibleDistributorsResponse>(done => ml.GetDistributors(done, 59.331, 18.065))?.Distributors.FirstOrDefault();
            Show($"FinishMaterialLoad at distributor {distributor?.Name} (setup)", Wait<FinishMaterialLoadResponse>(done => ml.FinishMaterialLoad(new FinishMaterialLoadRequest
            {
                Identifier = load.Identifier, DateTimeUtc = DateTime.UtcNow, NS = 59.335, EW = 18.05, UnloadingType = MaterialLoadMaterialLoadUnloadingType.DistributorVehicle, DistributorVehicleId = distributor?.Id
            }, done))?.Status);
            // Switches the wrapper to the group vehicle whose iVehicleId equals the distributor's
            // Id, so the next call asks about the vehicle unloaded into, not the one from the
            // arguments. It must follow FinishMaterialLoad, and with no match the number becomes
            // null.
            ml.VehicleNumber = group?.FirstOrDefault(g => g.Vehicle.iVehicleId == distributor?.Id)?.Vehicle.strVehicleNumber;
            Show($"GetAccumulatedMaterial at {ml.VehicleNumber}", Wait<AccumulatedMaterialResponse>(ml.GetAccumulatedMaterial)?.Amount);

            Console.WriteLine("== REST clients (006)");
            var actionPoints = new ActionPointsServiceClient(log) { CurrentVehicleNumber = vehicle };
            // The ActionPoints, VehicleExtraData and VehicleProject clients get
            // ServiceUrlWithoutSlash; the others get ServiceUrl.
            actionPoints.SetServiceUrl(server.ServiceUrlWithoutSlash);
            Show("ActionPoints.UploadActionPointImage", await actionPoints.UploadActionPointImage(new AddActionPointImageRequest { ActionPointId = 7, ImageType = ImageType.After, Uid = Guid.NewGuid() }, Encoding.ASCII.GetBytes("JPEG")));

            var elrapp = new ElrappRestServiceClient(log) { CurrentVehicleNumber = vehicle };
            elrapp.SetServiceUrl(server.ServiceUrl);
            Show("Elrapp.GetBasicRSchemaForms 500 m", await elrapp.GetBasicRSchemaForms(59.331, 18.065, 500));
            Show("Elrapp.GetRSchemaForm 1", await elrapp.GetRSchemaForm(1));
            // metadata, contracts and groups are kept to fill in the new form and its attachment
            // below.
            var metadata = await elrapp.GetElrappMetadata();
            Show("Elrapp.GetElrappMetadata", metadata);
            var contracts = await elrapp.GetElrappContracts();
            Show("Elrapp.GetElrappContracts", contracts);
            var groups = await elrapp.GetHandlingOfficerGroups();
            Show("Elrapp.GetHandlingOfficerGroups", groups);
            Show("Elrapp.GetClosestRoadReference", await elrapp.GetClosestRoadReference(59.331, 18.065));
            var bridge = new CoordinateModel { Lat = 59.3357, Lng = 18.0508 };
            // The callback-style lookup's answer becomes the new form's RoadReference.
            var roadReference = Wait<VSRDataModel>(done => elrapp.GetClosestVSRData(bridge.Lat, bridge.Lng, done));
            Show("Elrapp.GetClosestVSRData (callback)", roadReference);
            var sent = await elrapp.SendElrapp(new AddOrUpdateElrappRequest
            {
                Form = new ElrappRSchemaModel
                {
                    Type = RSchemaType.R5, Position = bridge, RoadReference = roadReference, ContractId = contracts?.Contracts.FirstOrDefault()?.Id ?? 0,
                    HandlingOfficerGroupId = groups?.HandlingOfficerGroups.FirstOrDefault()?.HandlingOfficerGroupId ?? 0, Text = "Crack in the bridge barrier"
                }
            });
            Show("Elrapp.SendElrapp (a new R5 form)", sent);
            // The category id is cast to int? so absent metadata or categories pass null instead
            // of throwing; an absent form id falls back to 0.
            Show($"Elrapp.UploadElrappAttachment to form {sent?.Id}", await elrapp.UploadElrappAttachment(sent?.Id ?? 0, "note.txt", Encoding.UTF8.GetBytes("Crack in the barrier"), (int?)metadata?.AttachmentCategories.FirstOrDefault()?.Id, "text/plain"));
            // Reads the sent form back by the Id the send returned.
            Show($"Elrapp.GetRSchemaForm {sent?.Id}", await elrapp.GetRSchemaForm(sent?.Id ?? 0));
            // Searches 100 m around the point the new form was given.
            Show("Elrapp.GetBasicRSchemaForms 100 m from the sent form", await elrapp.GetBasicRSchemaForms(bridge.Lat, bridge.Lng, 100));

            var roadGraph = new RoadGraphServiceClient(log) { CurrentVehicleNumber = vehicle };
            roadGraph.SetServiceUrl(server.ServiceUrl);
            // The download is written into the memory stream, whose Length afterwards shows how
            // many bytes arrived; the Progress has no handler, so its reports go nowhere.
            using (var area1km = new MemoryStream())
                Show("RoadGraph.DownloadRoadGraphArea 1 km", new { Returned = await roadGraph.DownloadRoadGraphArea(new Progress<double>(), 59.331, 18.065, 1000, area1km), Bytes = area1km.Length });

            var extraData = new VehicleExtraDataServiceClient(log) { CurrentVehicleNumber = vehicle };
            extraData.SetServiceUrl(server.ServiceUrlWithoutSlash);
            var accelerometer = await extraData.AddAccelerometerData(new List<AddAccelerometerDataRequest> { new AddAccelerometerDataRequest { Time = DateTime.UtcNow, X = 0.31, Y = -0.12, Z = 9.79 } });
            // KeptOnVehicle runs after the await, so it reads what the server stored from this
            // send.
            Show("VehicleExtraData.AddAccelerometerData", new { accelerometer?.Code, KeptOnVehicle = KeptOnVehicle(v => v.AccelerometerData.LastOrDefault()) });
            var microphone = await extraData.AddMicrophoneData(new List<AddMicrophoneDataRequest> { new AddMicrophoneDataRequest { Time = DateTime.UtcNow, SoundLevel = 68.5 } });
            Show("VehicleExtraData.AddMicrophoneData", new { microphone?.Code, KeptOnVehicle = KeptOnVehicle(v => v.MicrophoneData.LastOrDefault()) });

            var projects = new VehicleProjectServiceClient(log) { CurrentVehicleNumber = vehicle };
            projects.SetServiceUrl(server.ServiceUrlWithoutSlash);
            var vehicleProjects = await projects.GetVehicleProjects();
            Show("VehicleProject.GetVehicleProjects", vehicleProjects);
            // Activates the last listed project, or id 0 when there is none.
            var activated = await projects.AddVehicleActiveProjects(new List<AddVehicleActiveProjectsRequest> { new AddVehicleActiveProjectsRequest { ProjectId = vehicleProjects?.Projects.LastOrDefault()?.Id ?? 0 } });
            Show("VehicleProject.AddVehicleActiveProjects", new { activated?.Code, KeptOnVehicle = KeptOnVehicle(v => new { v.ActiveProjectId }) });

            var appInfo = new VehicleAppInfoServiceClient(log) { CurrentVehicleNumber = vehicle };
            appInfo.SetServiceUrl(server.ServiceUrl);
            Show("VehicleAppInfo.AddAppVersion", await appInfo.AddAppVersion(new AddAppVersionRequest
            {
                MobileApp = (int)eAppType.FenreTor_Loco_2020, MobilePlatform = (int)eOSType.Android, Version = "5.7.42", Hardware = "Example", OSVersion = Environment.OSVersion.VersionString
            }));

            var session = new VehicleSessionServiceClient(log) { CurrentVehicleNumber = vehicle };
            session.SetServiceUrl(server.ServiceUrl);
            // A new DeviceIdentifier is set before ForceLogin, so this login comes from a
            // different device than the first one. The handler from the first login fires too, but
            // its completion source already holds a result.
            Show("Positioning.ForceLogin from another device (setup)", Wait<AuthenticateVehicleResponse>(done => { pos.LoggedIn += r => done(r); pos.DeviceIdentifier = Guid.NewGuid(); pos.ForceLogin(vehicle); }).ResponseCode);
            Show("VehicleSession.GetPreviousAutomaticallyFinishedVehicleSession", await session.GetPreviousAutomaticallyFinishedVehicleSession());
            var active = await session.GetActiveVehicleSession();
            Show("VehicleSession.GetActiveVehicleSession", active);
            // The token must be set before SubmitPositionsWithToken and is reused by
            // FinishVehicleSession; with no active session it is Guid.Empty.
            pos.CurrentSessionToken = active?.SessionToken ?? Guid.Empty;
            Show("Positioning.SubmitPositionsWithToken (the active session's token)", Wait<object>(done => { pos.PositionsWithTokenSubmitted += (s, e) => done(e.Error?.Message ?? (object)e.Result); pos.SubmitPositionsWithToken(positions); }));
            Show("VehicleSession.GetSprinklerMaterials", await session.GetSprinklerMaterials());
            // Finishes the session with the same token the positions were sent with.
            var finished = await session.FinishVehicleSession(new FinishVehicleSessionRequest { SessionToken = pos.CurrentSessionToken, Finished = DateTime.UtcNow });
            Show("VehicleSession.FinishVehicleSession", new { finished?.Code, KeptOnVehicle = KeptOnVehicle(v => v.FinishedSession) });
            // Queried again after finishing, to show what the server reports once the session is
            // closed.
            Show("VehicleSession.GetActiveVehicleSession after finishing", await session.GetActiveVehicleSession());
            return 0;
        }
    }
}
