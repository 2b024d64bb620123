/*
 * Reports app, platform, version, hardware and OS version, with eAppType and eOSType values sent
 * as ints; the reply holds only Code.
 */
namespace FenreTor.AppService.RestServices.VehicleAppInfo {
    public class AddAppVersionRequest : Request {
        public int MobileApp { get; set; }
        public int MobilePlatform { get; set; }
        public string Version { get; set; }
        public string Hardware { get; set; }
        public string OSVersion { get; set; }
    }
    public class AddAppVersionResponse : AppServiceResponse {
    }
}
