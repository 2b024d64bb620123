// The back-office stand-in: its state in memory, seeded from data.json and added to by what the clients send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CytaRix.GIS;
using FenreTor.AppService.RestServices.Elrapp;
using FenreTor.AppService.RestServices.VehicleExtraData;
using Newtonsoft.Json;
using ML = FenreTor.AppService.MaterialLoadServiceConsumer;
using PS = FenreTor.AppService.PositionServiceConsumer;

namespace Server
{
    /// <summary>
    /// Everything the stand-in knows. Service calls lock the instance while they read or change it; tests do the same
    /// when they read it while clients may still be sending.
    /// </summary>
    public class ServerState
    {
        public Dictionary<string, AppPackage> Apps { get; set; } = new Dictionary<string, AppPackage>();
        public List<Customer> Customers { get; set; } = new List<Customer>();
        public List<VehicleType> VehicleTypes { get; set; } = new List<VehicleType>();
        public List<Vehicle> Vehicles { get; set; } = new List<Vehicle>();
        public List<Project> Projects { get; set; } = new List<Project>();
        public List<Depot> Depots { get; set; } = new List<Depot>();
        public List<Material> Materials { get; set; } = new List<Material>();
        public List<Road> Roads { get; set; } = new List<Road>();
        public List<ElrappSchema> ElrappSchemas { get; set; } = new List<ElrappSchema>();
        public List<Contract> Contracts { get; set; } = new List<Contract>();
        public List<AttachmentCategoryModel> AttachmentCategories { get; set; } = new List<AttachmentCategoryModel>();

        public static ServerState Load(string path)
        {
            var state = JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(path));
            foreach (var vehicle in state.Vehicles.Where(v => v.PositionAgeMinutes.HasValue))
                vehicle.LastPositionTime = DateTime.UtcNow.AddMinutes(-vehicle.PositionAgeMinutes.Value);
            return state;
        }

        /// <summary>The customer whose service address the current request came to; null at the address common to all.</summary>
        public static readonly AsyncLocal<Customer> RequestCustomer = new AsyncLocal<Customer>();

        /// <summary>Null when unknown, or when it belongs to another customer than the one the request came to.</summary>
        public Vehicle Vehicle(string number) => Vehicles.FirstOrDefault(v => v.Number == number?.Trim()
            && (RequestCustomer.Value == null || CustomerOf(v) == RequestCustomer.Value));

        public Customer Customer(string code) => Customers.FirstOrDefault(c => string.Equals(c.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase));

        public VehicleType TypeOf(Vehicle vehicle) => VehicleTypes.FirstOrDefault(t => t.Id == vehicle.TypeId) ?? new VehicleType();

        public Customer CustomerOf(Vehicle vehicle) => Customer(vehicle.Customer) ?? new Customer();

        /// <summary>Vehicles of the same group with a position no older than maxAgeMinutes, the asking vehicle left out.</summary>
        public IEnumerable<Vehicle> GroupVehiclesWithRecentPosition(Vehicle vehicle, int maxAgeMinutes)
        {
            var since = DateTime.UtcNow.AddMinutes(-maxAgeMinutes);
            return Vehicles.Where(v => v != vehicle && v.GroupId == vehicle.GroupId && v.LastPositionTime >= since);
        }

        public static double Distance(double ns0, double ew0, double ns1, double ew1) => new Coordinate(ns0, ew0).SimpleDistanceTo(new Coordinate(ns1, ew1));
    }

    public class AppPackage
    {
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
        public int PackageSize { get; set; }
        public string GooglePlayInfo { get; set; }
    }

    public class Customer
    {
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>The app's MobiWinLocoSettings XML for this customer.</summary>
        public string Settings { get; set; }
        public List<PS.HandlingOfficerGroupSetting> HandlingOfficerGroups { get; set; } = new List<PS.HandlingOfficerGroupSetting>();
    }

    public class VehicleType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DefaultStatusName { get; set; }
        public PS.SimpleColor DefaultStatusColor { get; set; }
        public List<PS.LocoButton> Statuses { get; set; } = new List<PS.LocoButton>();
        public List<PS.VehicleStatusButtonGroupModel> ButtonGroups { get; set; } = new List<PS.VehicleStatusButtonGroupModel>();
        public List<PS.IOStatusModel> IOStatuses { get; set; } = new List<PS.IOStatusModel>();
    }

    public class Project
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Customer { get; set; }
    }

    public class Depot
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Customer { get; set; }
        public double NS { get; set; }
        public double EW { get; set; }
    }

    public class Contract
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Customer { get; set; }
    }

    public class Material
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
        public string Customer { get; set; }
    }

    /// <summary>A road link with its geometry (NS/EW pairs) and its road reference (category, number, section, meters).</summary>
    public class Road
    {
        public ML.RoadLinkModel Link { get; set; }
        public List<double[]> Points { get; set; } = new List<double[]>();
        public string Category { get; set; }
        public int Number { get; set; }
        public int Section { get; set; }
        public int SectionPart { get; set; }
        public double MeterFrom { get; set; }
        public double MeterTo { get; set; }

        /// <summary>Distance in meters from the point to the nearest spot of the link, and how far along the link that spot is (meters from its start).</summary>
        public double DistanceTo(double ns, double ew, out double metersAlong)
        {
            var point = new Coordinate(ns, ew);
            double best = double.MaxValue, walked = 0;
            metersAlong = 0;
            for (int i = 1; i < Points.Count; i++)
            {
                var p0 = new Coordinate(Points[i - 1][0], Points[i - 1][1]);
                var p1 = new Coordinate(Points[i][0], Points[i][1]);
                double length = p0.SimpleDistanceTo(p1);
                double distance = Math.Sqrt(Math.Max(0, point.DistanceSquaredToLineLatLong(p0, p1, out double where)));
                if (distance < best)
                {
                    best = distance;
                    metersAlong = walked + where * length;
                }
                walked += length;
            }
            return best;
        }
    }

    /// <summary>An Elrapp form of a customer: seeded, or as a client last sent it (AddOrUpdateElrappSchema).</summary>
    public class ElrappSchema
    {
        public string Customer { get; set; }
        public ElrappRSchemaModel Form { get; set; }
        [JsonIgnore] public List<ElrappAttachment> Attachments { get; } = new List<ElrappAttachment>();
    }

    public class ElrappAttachment
    {
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public int? CategoryId { get; set; }
        public byte[] Data { get; set; }
    }

    public class ActionPointImage
    {
        public int ActionPointId { get; set; }
        public Guid? Uid { get; set; }
        public int ImageType { get; set; }
        public byte[] Data { get; set; }
    }

    public class InspectionComment
    {
        public DateTime Created { get; set; }
        public string Comment { get; set; }
        public string Weather { get; set; }
        public string RoadSurfaceCondition { get; set; }
    }

    /// <summary>A finished session of a vehicle; Automatically when the server finished it (another device took the vehicle).</summary>
    public class FinishedSession
    {
        public Guid Token { get; set; }
        public DateTime Started { get; set; }
        public DateTime Finished { get; set; }
        public bool Automatically { get; set; }
    }

    /// <summary>A load started through StartMaterialLoad, finished by the next FinishMaterialLoad of the vehicle.</summary>
    public class MaterialLoad
    {
        public ML.MaterialLoadRequest Start { get; set; }
        public ML.FinishMaterialLoadRequest Finish { get; set; }
    }

    public class Vehicle
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string RegistrationNr { get; set; }
        public string Customer { get; set; }
        public int GroupId { get; set; }
        public int TypeId { get; set; }
        public bool IsDistributor { get; set; }
        public int StatusNumber { get; set; }
        public double NS { get; set; }
        public double EW { get; set; }
        public double Heading { get; set; }
        /// <summary>Seed only: the vehicle's last position is this many minutes old when the server starts.</summary>
        public int? PositionAgeMinutes { get; set; }
        public DateTime? LastPositionTime { get; set; }
        public int? ActiveProjectId { get; set; }

        // Sessions: the device logged in on the vehicle, the devices a forced login displaced, the session token and start, the last finished session.
        [JsonIgnore] public Guid? ActiveDevice { get; set; }
        [JsonIgnore] public HashSet<Guid> DisplacedDevices { get; } = new HashSet<Guid>();
        [JsonIgnore] public Guid? SessionToken { get; set; }
        [JsonIgnore] public DateTime SessionStarted { get; set; }
        [JsonIgnore] public FinishedSession FinishedSession { get; set; }

        // What the clients sent for the vehicle.
        [JsonIgnore] public List<PS.PositionModel> Positions { get; } = new List<PS.PositionModel>();
        [JsonIgnore] public List<PS.MaterialLoadModel> RegisteredMaterialLoads { get; } = new List<PS.MaterialLoadModel>();
        [JsonIgnore] public List<MaterialLoad> MaterialLoads { get; } = new List<MaterialLoad>();
        [JsonIgnore] public List<ML.MaterialLoggingRequest> MaterialLoggings { get; } = new List<ML.MaterialLoggingRequest>();
        [JsonIgnore] public List<ML.ProjectChangeRequest> ProjectChanges { get; } = new List<ML.ProjectChangeRequest>();
        [JsonIgnore] public List<PS.DeviationModel> Deviations { get; } = new List<PS.DeviationModel>();
        [JsonIgnore] public List<InspectionComment> InspectionComments { get; } = new List<InspectionComment>();
        [JsonIgnore] public List<FenreTor.AppService.RestServices.VehicleAppInfo.AddAppVersionRequest> AppVersions { get; } = new List<FenreTor.AppService.RestServices.VehicleAppInfo.AddAppVersionRequest>();
        [JsonIgnore] public List<AddAccelerometerDataRequest> AccelerometerData { get; } = new List<AddAccelerometerDataRequest>();
        [JsonIgnore] public List<AddMicrophoneDataRequest> MicrophoneData { get; } = new List<AddMicrophoneDataRequest>();
        [JsonIgnore] public List<ActionPointImage> ActionPointImages { get; } = new List<ActionPointImage>();

        public PS.VehicleModel ToPositionModel(ServerState state)
        {
            var status = state.TypeOf(this).Statuses.FirstOrDefault(s => s.Status == StatusNumber);
            return new PS.VehicleModel
            {
                iVehicleId = Id, strVehicleNumber = Number, strVehicleName = Name, strVehicleRegistrationNr = RegistrationNr,
                iVehicleGroupId = GroupId, iVehicleTypeId = TypeId, iVehicleStatusNumber = StatusNumber,
                strVehicleStatus = status?.Text, cColor = status?.StatusColor, dfNS = NS, dfEW = EW, dfVehicleHeading = Heading
            };
        }

        public ML.VehicleModel ToMaterialModel() => new ML.VehicleModel
        {
            iVehicleId = Id, iVehicleGroupId = GroupId, strVehicleNumber = Number, strVehicleName = Name, dfNS = NS, dfEW = EW
        };
    }
}
