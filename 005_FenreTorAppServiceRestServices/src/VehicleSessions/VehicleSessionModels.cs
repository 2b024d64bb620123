/*
 * Session shapes for the vehicle-session endpoints: the active-session reply gives SessionToken
 * and start time, and the automatically finished one adds its finish time.
 * FinishVehicleSessionRequest sends a token with its finish time and gets back only Code, while
 * SprinklerMaterialsReponse lists materials as id, name and unit. On a non-success status
 * ServiceClientBase fills in only Code, so payload fields keep their defaults.
 */
using System;
using System.Collections.Generic;

namespace FenreTor.AppService.RestServices.VehicleSessions {
    /// <summary>
    /// SessionToken is the token that the positioning service's SubmitPositionsWithToken takes.
    /// </summary>
    public class ActiveVehicleSessionResponse : AppServiceResponse {
        public Guid SessionToken { get; set; }
        public DateTime Started { get; set; }
    }
    public class PreviousAutomaticallyFinishedVehicleSessionResponse : AppServiceResponse {
        public Guid SessionToken { get; set; }
        public DateTime Started { get; set; }
        public DateTime Finished { get; set; }
    }
    public class SprinklerMaterialsReponse : AppServiceResponse {
        public List<SprinklerMaterialModel> Materials { get; set; }
    }
    public class SprinklerMaterialModel {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
    }
    public class FinishVehicleSessionRequest : Request {
        public Guid SessionToken { get; set; }
        public DateTime Finished { get; set; }
    }
    public class FinishVehicleSessionResponse : AppServiceResponse {
    }
}
