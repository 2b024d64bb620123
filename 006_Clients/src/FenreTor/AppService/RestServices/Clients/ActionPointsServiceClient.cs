/*
 * Uploads one action point image as multipart form data to the ActionPointsService, naming the
 * vehicle, action point, uid and image type in query parameters. SetServiceUrl must run before
 * UploadActionPointImage, which builds its URL from apiUrl and CurrentVehicleNumber at call time.
 * A non-success status or any exception is logged, and the method then returns null instead of
 * throwing.
 */
using CytaRix.Logging;
using FenreTor.AppService.RestServices.ActionPoints;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public class ActionPointsServiceClient
    {
        private ILogger logger;
        private HttpClient client;
        private string apiUrl;

        public string CurrentVehicleNumber { get; set; }

        public ActionPointsServiceClient(ILogger logger)
        {
            client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(30);
            this.logger = logger;
        }

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // serviceBaseUrl is expected without a trailing slash, since this path begins with
            // one.
            apiUrl = serviceBaseUrl + "/api/ActionPointsService";
        }

        public async Task<AddActionPointImageResponse> UploadActionPointImage(AddActionPointImageRequest addImageRequest, byte[] image)
        {
            AddActionPointImageResponse addActionPointImageResponse = null;

            try
            {
                // ImageType is sent as its integer value, and a null CurrentVehicleNumber formats
                // as an empty vehicleNumber.
                var uri = new Uri(string.Format("{0}/UploadActionPointImage?vehicleNumber={1}&actionPointId={2}&guid={3}&imageType={4}", apiUrl, CurrentVehicleNumber, addImageRequest.ActionPointId, addImageRequest.Uid, (int)addImageRequest.ImageType));

                using var content = new MultipartFormDataContent();
                var streamContent = new StreamContent(new System.IO.MemoryStream(image));
                streamContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
                // The part is named apimage with file name image.jpg whatever the bytes hold.
                // Disposing content also disposes this part and its MemoryStream.
                content.Add(streamContent, "apimage", "image.jpg");
                using HttpResponseMessage response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    addActionPointImageResponse = JsonConvert.DeserializeObject<AddActionPointImageResponse>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    logger.LogMessage(LogSeverity.Error, "Could not upload image: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in UploadActionPointImage", ex);
            }

            return addActionPointImageResponse;
        }
    }
}
