/*
 * Wraps a REST service that serves forms, metadata, contracts, road references and officer groups,
 * and that accepts form saves and file uploads. Every request method works the same way: it builds
 * a URI from apiUrl and CurrentVehicleNumber, sends it, and deserializes a successful JSON body
 * into a typed response with Newtonsoft.Json. A non-success status is logged and gives null, and
 * any exception is caught, logged and also gives null, so callers only ever see a response or
 * null. SetServiceUrl has to be called before any request so that apiUrl holds the base address.
 * GetClosestVSRData wraps GetClosestRoadReference and pushes its result to an event and a callback
 * instead of returning it.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using CytaRix.Logging;
using FenreTor.AppService.RestServices.Elrapp;
using Newtonsoft.Json;
using System.Text;
using System.Net.Http.Headers;
using System.IO;
using System.Globalization;

namespace FenreTor.AppService.RestServices.Clients.Droid
{
	public class ElrappRestServiceClient
	{
		private ILogger logger;
        /// <summary>
        /// Shared by every request except GetClosestRoadReference, which creates its own client.
        /// </summary>
        private HttpClient client;
        /// <summary>
        /// Stays null until SetServiceUrl runs; each method appends its own "/Action?query" to this
        /// value.
        /// </summary>
        private string apiUrl;

        /// <summary>
        /// Goes into every query string unescaped; when it is null, string concatenation and
        /// string.Format both leave the parameter empty.
        /// </summary>
        public string CurrentVehicleNumber { get; set; }

        public delegate void ClosestVSRDataReceivedHandler(VSRDataModel vsrDataModel);
        /// <summary>
        /// Raised by GetClosestVSRData with the VSR data on success and with null on any failure,
        /// so handlers must accept null.
        /// </summary>
        public event ClosestVSRDataReceivedHandler ClosestVSRDataReceived;

		public ElrappRestServiceClient(ILogger logger)
		{
		    client = new HttpClient();
		    // A request that runs past 30 seconds surfaces as an exception, which each method
		    // catches and logs, returning null.
		    client.Timeout = TimeSpan.FromSeconds(30);
		    this.logger = logger;
		}

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // The base is concatenated as is, so it needs a trailing slash: "X/" gives
            // "X/api/ElrappService", and a method then adds "/GetContracts…".
            apiUrl = serviceBaseUrl + "api/ElrappService";
        }

        public async Task<BasicRSchemaFormsResponse> GetBasicRSchemaForms(double ns, double ew, int distance)
        {
            BasicRSchemaFormsResponse serviceResponse = null;
            try
            {
                // InvariantCulture always writes a dot as the decimal separator, so 59.5 stays
                // "59.5" and not "59,5" under a comma-decimal culture, which would corrupt the
                // query.
                var requestUri = new Uri(string.Format("{0}/GetBasicRSchemaForms?vehicleNumber={1}&ns={2}&ew={3}&distance={4}", apiUrl,
                    CurrentVehicleNumber, ns.ToString(CultureInfo.InvariantCulture), ew.ToString(CultureInfo.InvariantCulture), distance));

                using (var response = await client.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<BasicRSchemaFormsResponse>(contentString);
                    }
                    else
                    {
                        // The error body is read by blocking on .Result rather than awaiting, so
                        // the log holds both the reason phrase and any server message.
                        logger.LogMessage(LogSeverity.Error, "Could not get basic elrapp rschemas: " + response.ReasonPhrase + ". "+response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetBasicRSchemaForms", ex);
            }

            // Still null when the status was not successful or an exception was caught.
            return serviceResponse;
        }

        public async Task<ElrappRSchemaResponse> GetRSchemaForm(int elrappRSchemaId)
        {
            ElrappRSchemaResponse serviceResponse = null;
            try
            {
                // The schema id is an int, so only the vehicle number can bring in characters that
                // would need escaping.
                var requestUri = new Uri(string.Format("{0}/GetRSchemaForm?vehicleNumber={1}&elrappRSchemaId={2}", apiUrl, CurrentVehicleNumber, elrappRSchemaId));

                using (var response = await client.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<ElrappRSchemaResponse>(contentString);
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get elrapp rschema form: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetRSchemaForm", ex);
            }

            return serviceResponse;
        }

        public async Task<ElrappMetadataResponse> GetElrappMetadata()
        {
            ElrappMetadataResponse serviceResponse = null;
            try
            {
                // Takes no input besides the vehicle number, so the URL is simply concatenated.
                var requestUri = new Uri(apiUrl + "/GetElrappMetadata?vehicleNumber=" + CurrentVehicleNumber);

                using (var response = await client.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<ElrappMetadataResponse>(contentString);
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get elrapp metadata: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetElrappMetadata", ex);
            }

            return serviceResponse;
        }

        public async Task<ElrappContractsResponse> GetElrappContracts()
        {
            ElrappContractsResponse serviceResponse = null;
            try
            {
                // The client method name differs from the service action it calls, GetContracts.
                var requestUri = new Uri(apiUrl + "/GetContracts?vehicleNumber=" + CurrentVehicleNumber);

                using (var response = await client.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<ElrappContractsResponse>(contentString);
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get elrapp contracts: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetElrappContracts", ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// Posts the request as a JSON body; the vehicle number still travels in the query string
        /// like the other calls.
        /// </summary>
        public async Task<AddOrUpdateElrappResponse> SendElrapp(AddOrUpdateElrappRequest request)
        {
            AddOrUpdateElrappResponse serviceResponse = null;
            try
            {
                var requestUri = new Uri(apiUrl + "/AddOrUpdateElrappSchema?vehicleNumber=" + CurrentVehicleNumber);
                var jsonString = JsonConvert.SerializeObject(request);

                // These using declarations dispose the content and the response when the try block
                // ends, after the body has been read.
                using var content = new StringContent(jsonString, Encoding.UTF8, "application/json");

                using HttpResponseMessage serviceCallResponse = await client.PostAsync(requestUri, content);

                // A null body or invalid JSON is not checked here; a deserialization exception
                // falls to the catch below.
                if (serviceCallResponse.IsSuccessStatusCode)
                {
                    var contentString = await serviceCallResponse.Content.ReadAsStringAsync();
                    serviceResponse = JsonConvert.DeserializeObject<AddOrUpdateElrappResponse>(contentString);
                }
                else
                {
                    logger.LogMessage(LogSeverity.Error, "Could not create elrapp: " + serviceCallResponse.ReasonPhrase + ". " + serviceCallResponse.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in SendElrapp", ex);
            }

            return serviceResponse;
        }

        /// <summary>
        /// The filename and mime type are escaped for the query string.
        /// </summary>
        public async Task<UploadElrappAttachmentResponse> UploadElrappAttachment(int elrappRSchemaId, string filename, byte[] filedata, int? attahcmentCategoryId, string mimeType)
        {
            // Null unless the upload succeeds and its response body deserializes.
            UploadElrappAttachmentResponse uploadElrappAttachmentResponse = null;
            try
            {
                var requestUrl = $"{apiUrl}/UploadElrappAttachment?vehicleNumber={CurrentVehicleNumber}&elrappRSchemaId={elrappRSchemaId}&fileName={Uri.EscapeDataString(filename)}&mimeType={Uri.EscapeDataString(mimeType)}";
                // The category is optional; with no value the parameter is left out of the URL
                // entirely rather than sent empty.
                if (attahcmentCategoryId.HasValue)
                {
                    requestUrl += $"&attachmentCategoryId={attahcmentCategoryId}";
                }
                var requestUri = new Uri(requestUrl);

                using var content = new MultipartFormDataContent();
                // The byte array is wrapped in a stream without a copy step here; the multipart
                // content owns this part and is disposed by the using above.
                var mediaContent = new StreamContent(new MemoryStream(filedata));
                // Parse throws on a malformed media type, and EscapeDataString throws earlier on a
                // null filename or mime type; both end in the catch and a null result.
                mediaContent.Headers.ContentType = MediaTypeHeaderValue.Parse(mimeType);
                // The file goes into a multipart part under the form name "elrappattachment", with
                // the filename in its Content-Disposition header.
                content.Add(mediaContent, "elrappattachment", filename);

                using HttpResponseMessage serviceCallResponse = await client.PostAsync(requestUri, content);

                if (serviceCallResponse.IsSuccessStatusCode)
                {
                    var contentString = await serviceCallResponse.Content.ReadAsStringAsync();
                    uploadElrappAttachmentResponse = JsonConvert.DeserializeObject<UploadElrappAttachmentResponse>(contentString);
                }
                else
                {
                    logger.LogMessage(LogSeverity.Error, "Could not upload elrapp attachment: " + serviceCallResponse.ReasonPhrase + ". "+serviceCallResponse.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in UploadElrappAttachment", ex);
            }

            return uploadElrappAttachmentResponse;
        }

        /// <summary>
        /// Starts the lookup and returns at once without awaiting it; the result reaches both the
        /// ClosestVSRDataReceived event and the optional callback in the continuation.
        /// </summary>
        public void GetClosestVSRData(double ns, double ew, Action<VSRDataModel> callback = null)
        {
            GetClosestRoadReference(ns, ew).ContinueWith(response =>
            {
                // The task never faults, because GetClosestRoadReference catches every exception,
                // so reading Result here gives either a response or null. A response whose Code is
                // not Ok counts as a failure just like null.
                if (response?.Result != null && response.Result.Code == AppServiceCode.Ok)
                {
                    ClosestVSRDataReceived?.Invoke(response.Result.VSRData);
                    callback?.Invoke(response.Result.VSRData);
                }
                else
                {
                    logger.LogMessage(LogSeverity.Error, "Failed to get Closest VSR Data");
                    // Listeners are told about the failure too, with null, so they are not left
                    // waiting for data.
                    ClosestVSRDataReceived?.Invoke(null);
                    callback?.Invoke(null);
                }
            });
        }

        public async Task<ClosestRoadReferenceResponse> GetClosestRoadReference(double ns, double ew)
        {
            ClosestRoadReferenceResponse serviceResponse = null;
            try
            {
                var requestUri = new Uri(apiUrl + "/GetClosestRoadReference?vehicleNumber=" + CurrentVehicleNumber + "&ns=" + ns.ToString(CultureInfo.InvariantCulture) + "&ew=" + ew.ToString(CultureInfo.InvariantCulture));
                // A short-lived client with its own 20-second timeout is created and disposed on
                // every call, so a slow lookup cannot hold the shared 30-second client.
                using var heartbeatClient = new HttpClient();
                heartbeatClient.Timeout = TimeSpan.FromSeconds(20);
                // Disposing the response releases the connection before heartbeatClient is
                // disposed when the method ends.
                using (var response = await heartbeatClient.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<ClosestRoadReferenceResponse>(contentString);
                    }
                    else
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not get closest road reference: " + response.ReasonPhrase + ". "+response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetClosestRoadReference", ex);
            }

            // Null on failure, which GetClosestVSRData passes on to its listeners as null.
            return serviceResponse;
        }

        public async Task<HandlingOfficerGroupsResponse> GetHandlingOfficerGroups()
        {
            HandlingOfficerGroupsResponse serviceResponse = null;
            try
            {
                var requestUri = new Uri(apiUrl + "/GetHandlingOfficerGroups?vehicleNumber=" + CurrentVehicleNumber);

                using (var response = await client.GetAsync(requestUri))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var contentString = await response.Content.ReadAsStringAsync();
                        serviceResponse = JsonConvert.DeserializeObject<HandlingOfficerGroupsResponse>(contentString);
                    }
                    else
                    {
                        // Unlike the other methods, this one logs only the reason phrase, not the
                        // response body.
                        logger.LogMessage(LogSeverity.Error, "Could not get Handling officer groups: " + response.ReasonPhrase);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in GetHandlingOfficerGroups", ex);
            }

            return serviceResponse;
        }
    }
}
