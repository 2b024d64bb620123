using FenreTor.AppService.RestServices;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Base of the REST clients that call {serviceBaseUrl}api/{ControllerName}/{action}.
/// </summary>
public abstract class ServiceClientBase
{
    private string apiUrl;

    protected abstract string ControllerName { get; }

    protected HttpClient Client { get; }

    /// <param name="throwOnError">Unused: the one caller passes false, and a non-success status comes back
    /// as a response with the matching Code.</param>
    protected ServiceClientBase(int timeOutSeconds, bool throwOnError)
    {
        Client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeOutSeconds) };
    }

    public void SetServiceUrl(string serviceBaseUrl)
    {
        // No slash is added before api, so serviceBaseUrl must end with one.
        apiUrl = serviceBaseUrl + "api/" + ControllerName;
    }

    /// <summary>
    /// A POST of body (mediaType, JSON when null) to the action, with the query parameters escaped.
    /// </summary>
    protected HttpRequestMessage CreatePostRequest(string action, string body, string mediaType, params KeyValuePair<string, object>[] queryParameters)
    {
        string query = string.Join("&", queryParameters.Select(p => p.Key + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? "")));
        return new HttpRequestMessage(HttpMethod.Post, apiUrl + "/" + action + (query.Length > 0 ? "?" + query : ""))
        {
            Content = new StringContent(body, Encoding.UTF8, mediaType ?? "application/json")
        };
    }

    protected async Task<T> HandleResponse<T>(HttpResponseMessage response) where T : AppServiceResponse, new()
    {
        if (response.IsSuccessStatusCode)
        {
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
        return new T
        {
            Code = response.StatusCode switch
            {
                HttpStatusCode.BadRequest => AppServiceCode.InvalidRequest,
                HttpStatusCode.Unauthorized => AppServiceCode.Unauthorized,
                HttpStatusCode.Forbidden => AppServiceCode.Denied,
                HttpStatusCode.NotFound => AppServiceCode.NotFound,
                HttpStatusCode.Conflict => AppServiceCode.Duplicate,
                _ => AppServiceCode.InternalError
            }
        };
    }
}
