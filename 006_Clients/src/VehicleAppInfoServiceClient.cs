/*
 * Sends the app's version, platform, hardware and OS version for the current vehicle to the
 * VehicleAppInfoService, using helpers of ServiceClientBase. The async overload serializes the
 * request to JSON, posts it with vehicleNumber as a parameter, and passes the response to
 * HandleResponse. An exception is logged and yields null.
 */
using FenreTor.AppService.RestServices;
using FenreTor.AppService.RestServices.VehicleAppInfo;
using CytaRix.Logging;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

public class VehicleAppInfoServiceClient : ServiceClientBase
{
    private readonly ILogger logger;

    public string CurrentVehicleNumber { get; set; }

    protected override string ControllerName => "VehicleAppInfoService";

    public VehicleAppInfoServiceClient(ILogger logger, int timeOutSeconds = 30) : base(timeOutSeconds, false)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Convenience method for adding information about a new version of the app
    /// </summary>
    public void AddAppVersion(int mobileApp, int mobilePlatform, string version, string hardware, string OSVersion)
    {
        // The returned task is not awaited, so this returns before the request finishes. Errors
        // are only logged by the async overload.
        AddAppVersion(new AddAppVersionRequest {MobileApp = mobileApp, MobilePlatform = mobilePlatform, Version = version, Hardware = hardware, OSVersion = OSVersion});
    }

    public async Task<AddAppVersionResponse> AddAppVersion(AddAppVersionRequest addAppVersionRequest)
    {
        try
        {
            string body = JsonConvert.SerializeObject(addAppVersionRequest);

            using var request = CreatePostRequest(nameof(AddAppVersion), body, null, new KeyValuePair<string, object>("vehicleNumber", CurrentVehicleNumber));

            using var response = await Client.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                // A failure is logged here, yet the response still goes to HandleResponse, whose
                // result is returned.
                logger.Error("Could not send appversion: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
            }

            return await HandleResponse<AddAppVersionResponse>(response);
        }
        catch (Exception ex)
        {
            logger.LogException("Error in AddAppVersion", ex);
        }

        return null;
    }
}
