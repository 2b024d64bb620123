namespace FenreTor.AppService.RestServices {
    /// <summary>
    /// Base of the request models sent to the app services.
    /// </summary>
    public class Request {
    }
}
