/*
 * Posts batches of accelerometer and microphone samples as JSON lists to the
 * VehicleExtraDataService for the vehicle in CurrentVehicleNumber. Both methods take the same
 * path: build the URL from apiUrl, serialize the whole list, POST it, and deserialize the response
 * body on success. A non-success status is logged as a warning with the body, status code and
 * reason, and any exception is logged too. In both cases the method returns null instead of
 * throwing. SetServiceUrl must be called before either upload.
 */
using CytaRix.Logging;
using FenreTor.AppService.RestServices.VehicleExtraData;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public class VehicleExtraDataServiceClient
    {
        private ILogger logger;
        private HttpClient client;
        private string apiUrl;

        // Used to form the url for accelerometer and microphone data requests
        public string CurrentVehicleNumber { get; set; }

        public VehicleExtraDataServiceClient(ILogger logger)
        {
            client = new HttpClient();
            // Requests taking longer than 10 seconds fail with TaskCanceledException, which the
            // methods catch and log.
            client.Timeout = TimeSpan.FromSeconds(10);
            this.logger = logger;
        }

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // serviceBaseUrl is expected without a trailing slash, since this path begins with
            // one.
            apiUrl = serviceBaseUrl + "/api/VehicleExtraDataService";
        }

        public async Task<AddAccelerometerDataResponse> AddAccelerometerData(System.Collections.Generic.List<AddAccelerometerDataRequest> accelerometerDataModels)
        {
			AddAccelerometerDataResponse addAccelerometerDataReponse = null;

            try
            {
				var uri = new Uri(apiUrl + "/AddAccelerometerData?vehicleNumber=" + CurrentVehicleNumber);
                // The whole list goes into one request body as a JSON array, so an empty list
                // sends [].
                var jsonContent = new StringContent(JsonConvert.SerializeObject(accelerometerDataModels), Encoding.UTF8, "application/json");
				var response = await client.PostAsync(uri, jsonContent);
				if (response.IsSuccessStatusCode)
				{
                    addAccelerometerDataReponse = JsonConvert.DeserializeObject<AddAccelerometerDataResponse>(await response.Content.ReadAsStringAsync());
				}
                else
                {
                    var responseContent = await response.Content.ReadAsStringAsync();
                    logger.LogMessage(LogSeverity.Warning, "Could not add accelerometer data: " + responseContent + ", response: " + response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in AddAccelerometerData", ex);
            }

            return addAccelerometerDataReponse;
        }

		public async Task<AddMicrophoneDataResponse> AddMicrophoneData(System.Collections.Generic.List<AddMicrophoneDataRequest> microphoneDataModels)
		{
			AddMicrophoneDataResponse addMicrophoneDataReponse = null;

			try
			{
				var uri = new Uri(apiUrl + "/AddMicrophoneData?vehicleNumber=" + CurrentVehicleNumber);
				// Same request shape as AddAccelerometerData, with the microphone samples as the
				// JSON array.
				var jsonContent = new StringContent(JsonConvert.SerializeObject(microphoneDataModels), Encoding.UTF8, "application/json");
				var response = await client.PostAsync(uri, jsonContent);
				if (response.IsSuccessStatusCode)
				{
					addMicrophoneDataReponse = JsonConvert.DeserializeObject<AddMicrophoneDataResponse>(await response.Content.ReadAsStringAsync());
				}
				else
				{
					// The body is read before logging so the server's error text appears next to
					// the status code.
					var responseContent = await response.Content.ReadAsStringAsync();
					logger.LogMessage(LogSeverity.Warning, "Could not add microphone data: " + responseContent + ", response: " + response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception ex)
			{
				logger.LogException("Error in AddMicrophoneData", ex);
			}

			return addMicrophoneDataReponse;
        }
    }
}
