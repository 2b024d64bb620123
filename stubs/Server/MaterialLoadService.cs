// The back-office stand-in: the material-load SOAP service, a synchronous mirror of 003's IMaterialLoadService.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace Server
{
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IMaterialLoadService")]
    public interface IMaterialLoadServiceContract
    {
        [OperationContract] VisibleProjectsResponse GetVisibleProjects(string vehicleNumber);
        [OperationContract] MaterialLoadResponse StartMaterialLoad(string vehicleNumber, MaterialLoadRequest request);
        [OperationContract] FinishMaterialLoadResponse FinishMaterialLoad(string vehicleNumber, FinishMaterialLoadRequest request);
        [OperationContract] MaterialLoggingResponse StartAndFinishMaterialLoads(string vehicleNumber, MaterialLoggingRequest[] requests);
        [OperationContract] VehicleProximityInfo[] GetVehicleGroupPositionsAndProximityInfo(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew);
        [OperationContract] ProjectChangeResponse ProjectChange(string vehicleNumber, ProjectChangeRequest request);
        [OperationContract] VisibleDistributorsResponse GetVisibleDistributorsForVehicle(string vehicleNumber, double? nearCoordNS, double? nearCoordEW);
        [OperationContract] VisibleDepotsResponse GetVisibleDepotsForVehicle(string vehicleNumber, double? nearCoordNS, double? nearCoordEW);
        [OperationContract] AccumulatedMaterialResponse GetAccumulatedMaterialUnloadedAtVehicle(string vehicleNumber);
        [OperationContract] RoadLinkModel[] GetCloseRoads(string vehicleNumber, double ns, double ew);
    }

    /// <summary>Every answer is looked up in, or stored into, the shared state under its lock.</summary>
    public class MaterialLoadService : IMaterialLoadServiceContract
    {
        const double CloseRoadMeters = 100;
        readonly ServerState state;

        public MaterialLoadService(ServerState state)
        {
            this.state = state;
        }

        static T Answer<T>(ServiceResponseCode code, string message = null) where T : AppServiceResponse, new()
            => new T { Status = new ServiceResponseStatus { Code = code, Message = message ?? code.ToString() } };

        /// <summary>Runs the call for a known vehicle; an unknown one gets NotFound.</summary>
        T ForVehicle<T>(string vehicleNumber, Func<Vehicle, T> call) where T : AppServiceResponse, new()
        {
            lock (state)
            {
                var vehicle = state.Vehicle(vehicleNumber);
                return vehicle == null ? Answer<T>(ServiceResponseCode.NotFound, "Unknown vehicle " + vehicleNumber) : call(vehicle);
            }
        }

        bool KnownMaterial(Vehicle vehicle, int id) => state.Materials.Any(m => m.Id == id && m.Customer == vehicle.Customer);

        public VisibleProjectsResponse GetVisibleProjects(string vehicleNumber) => ForVehicle(vehicleNumber, v =>
        {
            var response = Answer<VisibleProjectsResponse>(ServiceResponseCode.Ok);
            response.Projects = state.Projects.Where(p => p.Customer == v.Customer).Select(p => new ProjectModel { ProjectId = p.Id, Name = p.Name }).ToArray();
            return response;
        });

        public MaterialLoadResponse StartMaterialLoad(string vehicleNumber, MaterialLoadRequest request) => ForVehicle(vehicleNumber, v =>
        {
            if (request == null || request.Amount <= 0 || !KnownMaterial(v, request.MaterialLoadLoadTypeId))
                return Answer<MaterialLoadResponse>(ServiceResponseCode.InvalidRequest, "Amount and a known material are needed");
            // A resend of a load already taken is answered as taken.
            if (!v.MaterialLoads.Any(l => l.Start.Identifier == request.Identifier))
                v.MaterialLoads.Add(new MaterialLoad { Start = request });
            return Answer<MaterialLoadResponse>(ServiceResponseCode.Ok);
        });

        /// <summary>Finishes the vehicle's latest open load at a depot, a distributor vehicle or the vehicle itself.</summary>
        public FinishMaterialLoadResponse FinishMaterialLoad(string vehicleNumber, FinishMaterialLoadRequest request) => ForVehicle(vehicleNumber, v =>
        {
            if (request == null)
                return Answer<FinishMaterialLoadResponse>(ServiceResponseCode.InvalidRequest);
            if (v.MaterialLoads.Any(l => l.Finish?.Identifier == request.Identifier))
                return Answer<FinishMaterialLoadResponse>(ServiceResponseCode.Ok);
            var load = v.MaterialLoads.LastOrDefault(l => l.Finish == null);
            if (load == null)
                return Answer<FinishMaterialLoadResponse>(ServiceResponseCode.NotFound, "No open material load");
            bool target = request.UnloadingType switch
            {
                MaterialLoadMaterialLoadUnloadingType.Depot => state.Depots.Any(d => d.Id == request.DepotId && d.Customer == v.Customer),
                MaterialLoadMaterialLoadUnloadingType.DistributorVehicle => state.Vehicles.Any(d => d.Id == request.DistributorVehicleId && d.IsDistributor && d.Customer == v.Customer),
                MaterialLoadMaterialLoadUnloadingType.Self => true,
                _ => false
            };
            if (!target || (request.MaterialLoadProjectId.HasValue && !state.Projects.Any(p => p.Id == request.MaterialLoadProjectId && p.Customer == v.Customer)))
                return Answer<FinishMaterialLoadResponse>(ServiceResponseCode.InvalidRequest, "Unknown unloading place or project");
            load.Finish = request;
            return Answer<FinishMaterialLoadResponse>(ServiceResponseCode.Ok);
        });

        /// <summary>Loggings are loads started and finished at once; the batch is taken whole or not at all.</summary>
        public MaterialLoggingResponse StartAndFinishMaterialLoads(string vehicleNumber, MaterialLoggingRequest[] requests) => ForVehicle(vehicleNumber, v =>
        {
            if (requests == null || requests.Any(r => r.Amount <= 0 || !KnownMaterial(v, r.MaterialLoadLoadTypeId)))
                return Answer<MaterialLoggingResponse>(ServiceResponseCode.InvalidRequest, "Amount and a known material are needed");
            v.MaterialLoggings.AddRange(requests.Where(r => !v.MaterialLoggings.Any(l => l.Identifier == r.Identifier)));
            return Answer<MaterialLoggingResponse>(ServiceResponseCode.Ok);
        });

        /// <summary>The group's other vehicles with a recent position, nearest first.</summary>
        public VehicleProximityInfo[] GetVehicleGroupPositionsAndProximityInfo(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew)
        {
            lock (state)
            {
                var vehicle = state.Vehicle(vehicleNumber);
                if (vehicle == null)
                    return new VehicleProximityInfo[0];
                return state.GroupVehiclesWithRecentPosition(vehicle, maxPositionAgeMinutes)
                    .Select(v => new VehicleProximityInfo { Vehicle = v.ToMaterialModel(), DistanceMeters = ServerState.Distance(ns, ew, v.NS, v.EW) })
                    .OrderBy(p => p.DistanceMeters).ToArray();
            }
        }

        public ProjectChangeResponse ProjectChange(string vehicleNumber, ProjectChangeRequest request) => ForVehicle(vehicleNumber, v =>
        {
            if (request == null || !state.Projects.Any(p => p.Id == request.ChangeToProjectId && p.Customer == v.Customer))
                return Answer<ProjectChangeResponse>(ServiceResponseCode.NotFound, "Unknown project");
            v.ActiveProjectId = request.ChangeToProjectId;
            v.ProjectChanges.Add(request);
            return Answer<ProjectChangeResponse>(ServiceResponseCode.Ok);
        });

        /// <summary>The customer's distributor vehicles, nearest first when a position is given.</summary>
        public VisibleDistributorsResponse GetVisibleDistributorsForVehicle(string vehicleNumber, double? nearCoordNS, double? nearCoordEW) => ForVehicle(vehicleNumber, v =>
        {
            var response = Answer<VisibleDistributorsResponse>(ServiceResponseCode.Ok);
            response.Distributors = Nearest(state.Vehicles.Where(d => d != v && d.IsDistributor && d.Customer == v.Customer), d => d.NS, d => d.EW, nearCoordNS, nearCoordEW)
                .Select(d => new DepotModel { Id = d.Id, Name = d.Name }).ToArray();
            return response;
        });

        public VisibleDepotsResponse GetVisibleDepotsForVehicle(string vehicleNumber, double? nearCoordNS, double? nearCoordEW) => ForVehicle(vehicleNumber, v =>
        {
            var response = Answer<VisibleDepotsResponse>(ServiceResponseCode.Ok);
            response.Depots = Nearest(state.Depots.Where(d => d.Customer == v.Customer), d => d.NS, d => d.EW, nearCoordNS, nearCoordEW)
                .Select(d => new DepotModel { Id = d.Id, Name = d.Name }).ToArray();
            return response;
        });

        static IEnumerable<T> Nearest<T>(IEnumerable<T> items, Func<T, double> ns, Func<T, double> ew, double? nearNS, double? nearEW)
            => nearNS.HasValue && nearEW.HasValue ? items.OrderBy(i => ServerState.Distance(nearNS.Value, nearEW.Value, ns(i), ew(i))) : items;

        /// <summary>The amount other vehicles' finished loads unloaded at this (distributor) vehicle.</summary>
        public AccumulatedMaterialResponse GetAccumulatedMaterialUnloadedAtVehicle(string vehicleNumber) => ForVehicle(vehicleNumber, v =>
        {
            var response = Answer<AccumulatedMaterialResponse>(ServiceResponseCode.Ok);
            response.Amount = state.Vehicles.SelectMany(o => o.MaterialLoads)
                .Where(l => l.Finish?.UnloadingType == MaterialLoadMaterialLoadUnloadingType.DistributorVehicle && l.Finish.DistributorVehicleId == v.Id)
                .Sum(l => l.Start.Amount);
            return response;
        });

        /// <summary>Road links within CloseRoadMeters of the point, nearest first.</summary>
        public RoadLinkModel[] GetCloseRoads(string vehicleNumber, double ns, double ew)
        {
            lock (state)
            {
                if (state.Vehicle(vehicleNumber) == null)
                    return new RoadLinkModel[0];
                return state.Roads.Select(r => (Road: r, Distance: r.DistanceTo(ns, ew, out _))).Where(r => r.Distance <= CloseRoadMeters)
                    .OrderBy(r => r.Distance).Select(r => r.Road.Link).ToArray();
            }
        }
    }
}
