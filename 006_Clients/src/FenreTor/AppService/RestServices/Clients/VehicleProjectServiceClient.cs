/*
 * Fetches the projects available to the current vehicle from the VehicleProjectService and reports
 * which projects the vehicle has activated. GetVehicleProjects sends a GET and
 * AddVehicleActiveProjects POSTs a JSON list, and both put CurrentVehicleNumber in the query
 * string. Each returns the deserialized response on success. On a non-success status it logs a
 * warning and returns null, and on an exception it logs the exception and returns null.
 * SetServiceUrl must run first because every URL starts from apiUrl.
 */
using CytaRix.Logging;
using FenreTor.AppService.RestServices.VehicleProjects;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public class VehicleProjectServiceClient
    {
        private ILogger logger;
        private HttpClient client;
        private string apiUrl;

        public string CurrentVehicleNumber { get; set; }

        public VehicleProjectServiceClient(ILogger logger)
        {
            client = new HttpClient();
            // HttpClient cancels requests that take longer than 10 seconds. They end up in the
            // catch blocks and return null.
            client.Timeout = TimeSpan.FromSeconds(10);
            this.logger = logger;
        }

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // serviceBaseUrl is expected without a trailing slash, since this path begins with
            // one.
            apiUrl = serviceBaseUrl + "/api/VehicleProjectService";
        }

        public async Task<VehicleProjectsResponse> GetVehicleProjects()
        {
            VehicleProjectsResponse vehicleProjectsResponse = null;

            try
            {
                // A null CurrentVehicleNumber concatenates as an empty string, so vehicleNumber is
                // sent with no value.
                var uri = new Uri(apiUrl + "/VehicleProjects?vehicleNumber=" + CurrentVehicleNumber);
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    vehicleProjectsResponse = JsonConvert.DeserializeObject<VehicleProjectsResponse>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    logger.LogMessage(LogSeverity.Warning, "Could not get vehicle projects: " + responseContent + ", response: " + response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error while getting VehicleProjects", ex);
            }

            return vehicleProjectsResponse;
        }

        public async Task<AddVehicleActiveProjectsResponse> AddVehicleActiveProjects(System.Collections.Generic.List<AddVehicleActiveProjectsRequest> activateProjectRequests)
        {
            AddVehicleActiveProjectsResponse activateProjectResponse = null;

            try
            {
                var uri = new Uri(apiUrl + "/AddVehicleActiveProjects?vehicleNumber=" + CurrentVehicleNumber);
                // All requests are serialized into a single JSON array and sent in one POST.
                var jsonContent = new StringContent(JsonConvert.SerializeObject(activateProjectRequests), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri, jsonContent);

                if (response.IsSuccessStatusCode)
                {
                    activateProjectResponse = JsonConvert.DeserializeObject<AddVehicleActiveProjectsResponse>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    // The body is read so the server's error text is logged along with the status
                    // code and reason phrase.
                    var responseContent = await response.Content.ReadAsStringAsync();
                    logger.LogMessage(LogSeverity.Warning, "Could not activate project: " + responseContent + ", response: " + response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error while sending active projects", ex);
            }

            return activateProjectResponse;
        }
    }
}
