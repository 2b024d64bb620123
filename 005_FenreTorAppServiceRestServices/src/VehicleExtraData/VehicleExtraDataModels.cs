namespace FenreTor.AppService.RestServices.VehicleExtraData {
    public class AddAccelerometerDataRequest : Request {
    }
    public class AddAccelerometerDataResponse : AppServiceResponse {
    }
    public class AddMicrophoneDataRequest : Request {
    }
    public class AddMicrophoneDataResponse : AppServiceResponse {
    }
}
