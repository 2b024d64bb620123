/*
 * Streams the road graph around a point (ns, ew, radius) from the RoadGraphService into a stream
 * the caller supplies. Progress is reported as a fraction from 0 to 1 through
 * StreamExtensions.CopyToAsync. The numeric result doubles as a status: 0 on an HTTP failure, an
 * exception or cancellation, 1 when the body is copied without progress tracking, and otherwise
 * the Content-Length value. SetServiceUrl has to be called before downloading.
 */
using CytaRix.Logging;
using System;
using System.Net.Http;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace FenreTor.AppService.RestServices.Clients
{
    public class RoadGraphServiceClient
    {
        private ILogger logger;
        private HttpClient client;
        private string apiUrl;

        public string CurrentVehicleNumber { get; set; }

        public RoadGraphServiceClient(ILogger logger)
        {
            client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(60.0);
            this.logger = logger;
        }

        public void SetServiceUrl(string serviceBaseUrl)
        {
            // No slash is added here, so serviceBaseUrl must already end with one.
            apiUrl = serviceBaseUrl + "api/RoadGraphService";
        }

        public async Task<long> DownloadRoadGraphArea(IProgress<double> progress, double ns, double ew, double radius, Stream destination, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Invariant culture keeps the decimal separator a period, so 60.17 is never sent
                // as 60,17.
                var uri = new Uri(apiUrl + "/DownloadRoadGraphArea?vehicleNumber=" + CurrentVehicleNumber + "&ns=" + ns.ToString(CultureInfo.InvariantCulture) +
                    "&ew=" + ew.ToString(CultureInfo.InvariantCulture) + "&radius=" + radius.ToString(CultureInfo.InvariantCulture));

                // The body is read as it arrives, so progress and cancellation cover the download.
                using (var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        logger.LogMessage(LogSeverity.Error, "Could not download road data: " + response.ReasonPhrase + ". " + response.Content.ReadAsStringAsync().Result);
                        return 0;
                    }

                    // This is null when the server sends no Content-Length header, and then no
                    // fraction can be computed.
                    var contentLength = response.Content.Headers.ContentLength;

                    using (var download = await response.Content.ReadAsStreamAsync())
                    {
                        // no progress or no contentLength: plain copy
                        if (progress is null || !contentLength.HasValue)
                        {
                            await download.CopyToAsync(destination, cancellationToken);
                            // indicate finished
                            return 1;
                        }

                        // Turns running byte totals into a fraction: 40960 of 163840 bytes reports
                        // 0.25. Progress<T> delivers each report through the context captured when
                        // it is created here.
                        var progressWrapper = new Progress<long>(totalBytes => progress.Report((float)totalBytes / (float)contentLength.Value));
                        // Cancelling throws, which is caught below and returns 0.
                        await download.CopyToAsync(destination, 81920, progressWrapper, cancellationToken);
                        // Reports completion explicitly once the copy loop has ended.
                        progress.Report(1);
                    }

                    // Returns the Content-Length value, not a count of the bytes actually copied.
                    return contentLength.Value;
                }
            }
            catch (Exception ex)
            {
                logger.LogException("Error in DownloadRoadGraphArea", ex);
                return 0;
            }
        }
    }
}
