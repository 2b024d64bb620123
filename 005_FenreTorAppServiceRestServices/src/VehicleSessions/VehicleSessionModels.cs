namespace FenreTor.AppService.RestServices.VehicleSessions {
    public class ActiveVehicleSessionResponse : AppServiceResponse {
    }
    public class PreviousAutomaticallyFinishedVehicleSessionResponse : AppServiceResponse {
    }
    public class SprinklerMaterialsReponse : AppServiceResponse {
    }
    public class FinishVehicleSessionRequest : Request {
    }
    public class FinishVehicleSessionResponse : AppServiceResponse {
    }
}
