/*
 * The projects reply lists id and name pairs; AddVehicleActiveProjectsRequest sends one of those
 * ids as ProjectId, and its reply carries only Code.
 */
using System.Collections.Generic;

namespace FenreTor.AppService.RestServices.VehicleProjects {
    public class VehicleProjectsResponse : AppServiceResponse {
        public List<VehicleProjectModel> Projects { get; set; }
    }
    public class VehicleProjectModel {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public class AddVehicleActiveProjectsRequest : Request {
        public int ProjectId { get; set; }
    }
    public class AddVehicleActiveProjectsResponse : AppServiceResponse {
    }
}
