// The back-office stand-in: the positioning SOAP service, a synchronous mirror of 007's IPositioningService.
using System;
using System.Linq;
using System.ServiceModel;
using FenreTor.AppService.PositionServiceConsumer;
using SubmitCode = FenreTor.AppService.PositionServiceConsumer.SubmitPositionsResponse.SubmitPositionSuccessCode;
using LoginCode = FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode;

namespace Server
{
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "IPositioningService")]
    public interface IPositioningServiceContract
    {
        [OperationContract] AuthenticateVehicleResponse AuthenticateVehicle(Guid deviceIdentifier, string strVehicleNumber, bool forceLogin);
        [OperationContract] SubmitPositionsResponse SubmitPositionsWithDeviceIdentifier(PositionModel[] positions, Guid deviceIdentifier, string vehicleNumber);
        [OperationContract] int SubmitPositions(PositionModel[] lstPositions, string strVehicleNumber);
        [OperationContract] SubmitPositionsResponse SubmitPositionsWithToken(Guid currentSessionToken, Guid eventSessionToken, PositionModel[] positions);
        [OperationContract] bool SubmitInspectionComment(DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber);
        [OperationContract] VehicleModel[] GetVehicleGroupPositions(string strVehicleNumber, int iMaxPositionAgeMinutes);
        [OperationContract] bool RegisterMaterialLoad(string strVehicleNumber, MaterialLoadModel materialLoad);
        [OperationContract] LocoButton[] GetVehicleStatusesByVehicleNumber(string strVehicleNumber);
        [OperationContract] VehicleStatusButtonGroupModel[] GetVehicleStatusButtonsForVehicle(string vehicleNumber);
        [OperationContract] IOStatusModel[] GetVehicleIOStatuses(string vehicleNumber);
        [OperationContract] IOStatusesModel GetIOStatusesForVehicle(string vehicleNumber);
        [OperationContract] HandlingOfficerGroupSetting[] GetHandlingOfficerGroupSettings(string strVehicleNumber);
        [OperationContract] bool SubmitDeviations(DeviationModel[] deviations, string strVehicleNumber);
        [OperationContract] GetVehicleStatusesAndButtonsForVehicleResponse GetVehicleStatusesAndButtonsForVehicle(string vehicleNumber);
    }

    /// <summary>
    /// One device is logged in on a vehicle at a time. A forced login displaces the device before it; the displaced
    /// device's position batches are then answered with the forced-logout code (VehicleAlreadyActive).
    /// </summary>
    public class PositioningService : IPositioningServiceContract
    {
        readonly ServerState state;

        public PositioningService(ServerState state)
        {
            this.state = state;
        }

        /// <summary>Runs the call under the state lock with the vehicle, null when unknown.</summary>
        T With<T>(string vehicleNumber, Func<Vehicle, T> call)
        {
            lock (state)
                return call(state.Vehicle(vehicleNumber));
        }

        public AuthenticateVehicleResponse AuthenticateVehicle(Guid deviceIdentifier, string strVehicleNumber, bool forceLogin) => With(strVehicleNumber, v =>
        {
            if (v == null || deviceIdentifier == Guid.Empty)
                return new AuthenticateVehicleResponse { ResponseCode = LoginCode.Fail, Message = "Unknown vehicle " + strVehicleNumber };
            var active = v.ActiveDevice;
            if (active.HasValue && active != deviceIdentifier)
            {
                if (!forceLogin)
                    return new AuthenticateVehicleResponse
                    {
                        ResponseCode = LoginCode.VehicleAlreadyActive, Message = "The vehicle is active on another device",
                        AlreadyActiveCurrentDriverName = "Device " + active, Vehicle = v.ToPositionModel(state)
                    };
                v.DisplacedDevices.Add(active.Value);
                v.FinishedSession = new FinishedSession { Token = v.SessionToken.GetValueOrDefault(), Started = v.SessionStarted, Finished = DateTime.UtcNow, Automatically = true };
            }
            v.DisplacedDevices.Remove(deviceIdentifier);
            if (active != deviceIdentifier)
            {
                v.SessionToken = Guid.NewGuid();
                v.SessionStarted = DateTime.UtcNow;
            }
            v.ActiveDevice = deviceIdentifier;
            return new AuthenticateVehicleResponse { ResponseCode = LoginCode.Successful, Message = "Logged in", Vehicle = v.ToPositionModel(state) };
        });

        public SubmitPositionsResponse SubmitPositionsWithDeviceIdentifier(PositionModel[] positions, Guid deviceIdentifier, string vehicleNumber) => With(vehicleNumber, v =>
        {
            if (v == null)
                return new SubmitPositionsResponse { ResponseCode = SubmitCode.Unauthorized, Message = "Unknown vehicle " + vehicleNumber };
            if (v.ActiveDevice != deviceIdentifier)
                return v.DisplacedDevices.Contains(deviceIdentifier)
                    ? new SubmitPositionsResponse { ResponseCode = SubmitCode.VehicleAlreadyActive, Message = "Logged out: another device took the vehicle" }
                    : new SubmitPositionsResponse { ResponseCode = SubmitCode.InvalidDeviceIdentifier, Message = "The device is not logged in on the vehicle" };
            return Store(v, positions);
        });

        public int SubmitPositions(PositionModel[] lstPositions, string strVehicleNumber) => With(strVehicleNumber, v =>
            v == null ? 0 : Store(v, lstPositions).ResponseCode == SubmitCode.Successful ? lstPositions.Length : 0);

        /// <summary>The current session token names the vehicle; each position keeps the event session it was logged in.</summary>
        public SubmitPositionsResponse SubmitPositionsWithToken(Guid currentSessionToken, Guid eventSessionToken, PositionModel[] positions)
        {
            lock (state)
            {
                var v = state.Vehicles.FirstOrDefault(x => x.SessionToken == currentSessionToken && currentSessionToken != Guid.Empty);
                if (v == null)
                    return new SubmitPositionsResponse { ResponseCode = SubmitCode.Unauthorized, Message = "Unknown session" };
                return Store(v, positions);
            }
        }

        /// <summary>Keeps the positions and moves the vehicle to its latest one.</summary>
        SubmitPositionsResponse Store(Vehicle v, PositionModel[] positions)
        {
            if (positions == null || positions.Length == 0)
                return new SubmitPositionsResponse { ResponseCode = SubmitCode.InvalidRequest, Message = "No positions" };
            v.Positions.AddRange(positions);
            var last = positions.OrderBy(p => p.dtTime).Last();
            var time = last.dtTime.Kind == DateTimeKind.Local ? last.dtTime.ToUniversalTime() : last.dtTime;
            if (!(v.LastPositionTime > time))
            {
                v.LastPositionTime = time;
                v.NS = last.dfNS;
                v.EW = last.dfEW;
                v.Heading = last.iDirection;
                v.StatusNumber = last.iStatus;
            }
            return new SubmitPositionsResponse { ResponseCode = SubmitCode.Successful, Message = positions.Length + " positions stored" };
        }

        public bool SubmitInspectionComment(DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber) => With(strVehicleNumber, v =>
        {
            if (v == null || string.IsNullOrWhiteSpace(strComment))
                return false;
            v.InspectionComments.Add(new InspectionComment { Created = dtCreated, Comment = strComment, Weather = strWeather, RoadSurfaceCondition = strRoadSurfaceCondition });
            return true;
        });

        public VehicleModel[] GetVehicleGroupPositions(string strVehicleNumber, int iMaxPositionAgeMinutes) => With(strVehicleNumber, v =>
            v == null ? new VehicleModel[0] : state.GroupVehiclesWithRecentPosition(v, iMaxPositionAgeMinutes).Select(o => o.ToPositionModel(state)).ToArray());

        public bool RegisterMaterialLoad(string strVehicleNumber, MaterialLoadModel materialLoad) => With(strVehicleNumber, v =>
        {
            if (v == null || materialLoad == null || materialLoad.Amount <= 0 || string.IsNullOrWhiteSpace(materialLoad.Material))
                return false;
            v.RegisteredMaterialLoads.Add(materialLoad);
            return true;
        });

        public LocoButton[] GetVehicleStatusesByVehicleNumber(string strVehicleNumber) => With(strVehicleNumber, v =>
            v == null ? new LocoButton[0] : state.TypeOf(v).Statuses.ToArray());

        public VehicleStatusButtonGroupModel[] GetVehicleStatusButtonsForVehicle(string vehicleNumber) => With(vehicleNumber, v =>
            v == null ? new VehicleStatusButtonGroupModel[0] : state.TypeOf(v).ButtonGroups.OrderBy(g => g.Order).ToArray());

        public IOStatusModel[] GetVehicleIOStatuses(string vehicleNumber) => With(vehicleNumber, v =>
            v == null ? new IOStatusModel[0] : state.TypeOf(v).IOStatuses.ToArray());

        public IOStatusesModel GetIOStatusesForVehicle(string vehicleNumber) => With(vehicleNumber, v =>
        {
            if (v == null)
                return null;
            var type = state.TypeOf(v);
            return new IOStatusesModel { DefaultStatusName = type.DefaultStatusName, DefaultStatusColor = type.DefaultStatusColor, IOStatuses = type.IOStatuses.ToArray() };
        });

        public HandlingOfficerGroupSetting[] GetHandlingOfficerGroupSettings(string strVehicleNumber) => With(strVehicleNumber, v =>
            v == null ? new HandlingOfficerGroupSetting[0] : state.CustomerOf(v).HandlingOfficerGroups.ToArray());

        public bool SubmitDeviations(DeviationModel[] deviations, string strVehicleNumber) => With(strVehicleNumber, v =>
        {
            if (v == null || deviations == null)
                return false;
            foreach (var deviation in deviations)
                deviation.VehicleNumber ??= v.Number;
            v.Deviations.AddRange(deviations.Where(d => !v.Deviations.Any(o => o.UId == d.UId)));
            return true;
        });

        public GetVehicleStatusesAndButtonsForVehicleResponse GetVehicleStatusesAndButtonsForVehicle(string vehicleNumber) => With(vehicleNumber, v =>
        {
            if (v == null)
                return new GetVehicleStatusesAndButtonsForVehicleResponse { Status = new ServiceResponseStatus { Code = ServiceResponseCode.NotFound, Message = "Unknown vehicle " + vehicleNumber } };
            var type = state.TypeOf(v);
            return new GetVehicleStatusesAndButtonsForVehicleResponse
            {
                Status = new ServiceResponseStatus { Code = ServiceResponseCode.Ok },
                DefaultStatusName = type.DefaultStatusName, DefaultStatusColor = type.DefaultStatusColor,
                LocoButtons = type.Statuses.ToArray(), VehicleStatusButtonGroups = type.ButtonGroups.OrderBy(g => g.Order).ToArray()
            };
        });
    }
}
