/*
 * Outcome codes; Ok is the zero value, so an unset code reads as Ok.
 */
namespace FenreTor.AppService.RestServices {
    public enum AppServiceCode {
        Ok,
        Denied,
        Unauthorized,
        InvalidRequest,
        NotFound,
        InternalError,
        Duplicate,
        ChangePasswordRequired,
    }
}
