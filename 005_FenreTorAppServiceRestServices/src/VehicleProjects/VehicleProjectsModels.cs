namespace FenreTor.AppService.RestServices.VehicleProjects {
    public class VehicleProjectsResponse : AppServiceResponse {
    }
    public class AddVehicleActiveProjectsRequest : Request {
    }
    public class AddVehicleActiveProjectsResponse : AppServiceResponse {
    }
}
