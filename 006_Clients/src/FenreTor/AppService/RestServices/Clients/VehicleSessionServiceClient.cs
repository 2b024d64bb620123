/*
 * Queries and closes work sessions of the vehicle named by CurrentVehicleNumber against the
 * VehicleSessionService. It fetches the active session, the previous session that was finished
 * automatically and the sprinkler materials, and it finishes a session with a JSON request. Every
 * method builds its URL from apiUrl, so SetServiceUrl must be called first. Each method sends its
 * request and deserializes the body on success; otherwise it logs an error with the reason phrase
 * and body. Exceptions are caught and logged, and the method then returns null.
 */
using CytaRix.Logging;
using FenreTor.AppService.RestServices.VehicleSessions;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public class VehicleSessionServiceClient
    {
        private ILogger logger;
        private HttpClient client;
        private string apiUrl;

        public string CurrentVehicleNumber { get; set; }

        public VehicleSessionServiceClient(ILogger logger)
        {
            client = new HttpClient();
            // Allows 60 seconds per request. HttpClient cancels slower requests with
            // TaskCanceledException, which the catch blocks log.
            client.Timeout = TimeSpan.FromSeconds(60);
            this.logger = logger;
        }

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // No slash is added here, so serviceBaseUrl must already end with one for the path to
            // read .../api/VehicleSessionService.
            apiUrl = serviceBaseUrl + "api/VehicleSessionService";
        }

        public async Task<ActiveVehicleSessionResponse> GetActiveVehicleSession()
        {
            ActiveVehicleSessionResponse serviceResponse = null;

            try
            {
                // A null CurrentVehicleNumber concatenates as an empty string, so the query
                // carries an empty vehicleNumber.
                var uri = new Uri(apiUrl + "/ActiveVehicleSession?vehicleNumber=" + CurrentVehicleNumber);
                using (var response = await client.GetAsync(uri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        // The body is read inside the using block, before the response is
                        // disposed.
                        serviceResponse =
                            JsonConvert.DeserializeObject<ActiveVehicleSessionResponse>
                            (await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get active vehicle session: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetActiveVehicleSession", ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Follows the same GET pattern as GetActiveVehicleSession. A null result covers an error
        /// status, an exception, and a body that deserializes to null, such as the JSON literal
        /// null.
        /// </summary>
        public async Task<PreviousAutomaticallyFinishedVehicleSessionResponse> GetPreviousAutomaticallyFinishedVehicleSession()
        {
            PreviousAutomaticallyFinishedVehicleSessionResponse serviceResponse = null;

            try
            {
                var uri = new Uri(apiUrl + "/PreviousAutomaticallyFinishedVehicleSession?vehicleNumber=" + CurrentVehicleNumber);
                using (var response = await client.GetAsync(uri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        serviceResponse =
                            JsonConvert.DeserializeObject<PreviousAutomaticallyFinishedVehicleSessionResponse>
                            (await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get previous automatically finished vehicle session: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetPreviousAutomaticallyFinishedVehicleSession", ex);
            }

            return serviceResponse;
        }
        /// <summary>
        /// Materials are requested per vehicle through the same query parameter as the session
        /// calls.
        /// </summary>
        public async Task<SprinklerMaterialsReponse> GetSprinklerMaterials()
        {
            SprinklerMaterialsReponse serviceResponse = null;

            try
            {
                var uri = new Uri(apiUrl + "/SprinklerMaterials?vehicleNumber=" + CurrentVehicleNumber);
                using (var response = await client.GetAsync(uri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        serviceResponse =
                            JsonConvert.DeserializeObject<SprinklerMaterialsReponse>
                            (await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get materials: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetSprinklerMaterials", ex);
            }

            return serviceResponse;
        }


        /// <summary>
        /// The request is serialized to JSON and posted, and the response body is deserialized only
        /// on success.
        /// </summary>
        public async Task<FinishVehicleSessionResponse> FinishVehicleSession(FinishVehicleSessionRequest request)
        {
            FinishVehicleSessionResponse serviceResponse = null;

            try
            {
                // The vehicle is identified in the query string, while the session details travel
                // in the JSON body.
                var uri = new Uri(apiUrl + "/FinishVehicleSession?vehicleNumber=" + CurrentVehicleNumber);
                var jsonContent = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                using (var response = await client.PostAsync(uri, jsonContent))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        serviceResponse =
                            JsonConvert.DeserializeObject<FinishVehicleSessionResponse>
                            (await response.Content.ReadAsStringAsync());
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not finish vehicle session: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in FinishVehicleSession", ex);
            }

            return serviceResponse;
        }
    }
}
