namespace FenreTor.AppService.RestServices {
    /// <summary>
    /// Base of the response models; Code tells whether the service did what was asked.
    /// </summary>
    public class AppServiceResponse {
        public AppServiceCode Code { get; set; }
    }
}
