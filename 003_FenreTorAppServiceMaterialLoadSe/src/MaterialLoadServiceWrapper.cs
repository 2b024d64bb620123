/*
 * Wraps a generated asynchronous SOAP client so that callers pass one callback per operation
 * instead of handling completion events. Each public method forwards to the client's matching
 * Async call, passing VehicleNumber and the callback as the async user state. The handlers wired
 * in BindActions cast that state back to the callback, log any error, and invoke the callback with
 * the result or with null. SetServiceUrl must run before any other call because it creates the
 * client and attaches the handlers. One StartMaterialLoad overload blocks its caller until the
 * completion handler has delivered the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using CytaRix.Logging;

namespace FenreTor.AppService.MaterialLoadServiceConsumer
{
    public class MaterialLoadServiceWrapper
    {
        /// <summary>
        /// Concatenated directly onto the base URL, so the base must already end with a separator.
        /// The final address ends in MaterialLoadService.svc/basic.
        /// </summary>
        const string SERVICE_ENDPOINT = "MaterialLoadService.svc";

        /// <summary>
        /// Null until SetServiceUrl runs. Every service method dereferences it, so calling one
        /// earlier throws NullReferenceException.
        /// </summary>
        MaterialLoadServiceClient materialLoadService;
        ILogger logger;

        /// <summary>
        /// Read at call time and sent as the vehicle identifier, so changing it affects only calls
        /// made afterwards.
        /// </summary>
        public string VehicleNumber { get; set; }

        public MaterialLoadServiceWrapper(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Must be called before any service method, since every call goes through the client
        /// created here. Calling it again closes the previous client (aborts it when faulted) and
        /// binds fresh completion handlers to the new one.
        /// </summary>
        public void SetServiceUrl(string serviceBaseUrl)
        {
            // Closing a faulted channel throws, so a faulted client is aborted and any other
            // existing client is closed normally.
            if (materialLoadService != null && materialLoadService.State == CommunicationState.Faulted)
                materialLoadService.Abort();
            else if (materialLoadService != null)
                materialLoadService.Close();

            BasicHttpBinding basicHttp = CreateBasicHttp();
            materialLoadService = new MaterialLoadServiceClient(basicHttp,
                new EndpointAddress(serviceBaseUrl + SERVICE_ENDPOINT + "/basic"));

            // Handlers are attached only to the newly created client, so each client has exactly
            // one set and each callback fires once per completion.
            BindActions();
        }

        public void GetVisibleProjects(Action<VisibleProjectsResponse> onVisibleProjectsReceived)
        {
            // The callback travels as the async user state; the GetVisibleProjectsCompleted
            // handler casts it back and calls it with the result, or with null on error.
            materialLoadService.GetVisibleProjectsAsync(VehicleNumber, onVisibleProjectsReceived);
        }

        public void StartMaterialLoad(MaterialLoadRequest request, Action<MaterialLoadResponse> onMaterialLoadStarted)
        {
            materialLoadService.StartMaterialLoadAsync(VehicleNumber, request, onMaterialLoadStarted);
        }

        /// <summary>
        /// Blocking variant: waits until the bound StartMaterialLoadCompleted handler runs the
        /// lambda below. It returns null when the call failed, and it has no wait limit of its own
        /// beyond the binding timeouts.
        /// </summary>
        public MaterialLoadResponse StartMaterialLoad(MaterialLoadRequest request)
        {
            MaterialLoadResponse serviceResponse = null;
            using ManualResetEvent eventCallback = new ManualResetEvent(false);

            // The cast makes the lambda exactly an Action<MaterialLoadResponse>, the type the
            // completion handler tests for with "as". Any other delegate type would be skipped,
            // the event would never be set, and the wait would not return.
            materialLoadService.StartMaterialLoadAsync(VehicleNumber, request, (Action<MaterialLoadResponse>)((response) =>
            {
                serviceResponse = response;
                eventCallback.Set();
            }));

            // Waiting on a single handle here acts like WaitOne. serviceResponse is assigned
            // before Set, so it holds the reply once the wait returns.
            WaitHandle.WaitAll(new WaitHandle[] { eventCallback });
            return serviceResponse;
        }

        public void FinishMaterialLoad(FinishMaterialLoadRequest request, Action<FinishMaterialLoadResponse> onMaterialLoadFinished)
        {
            materialLoadService.FinishMaterialLoadAsync(VehicleNumber, request, onMaterialLoadFinished);
        }

        public void GetVehicleGroupInfo(int maxPositionAgeMinutes, double ns, double ew, Action<List<VehicleProximityInfo>> onGetProximityInfo)
        {
            materialLoadService.GetVehicleGroupPositionsAndProximityInfoAsync(VehicleNumber, maxPositionAgeMinutes, ns, ew, onGetProximityInfo);
        }

        public void ProjectChange(ProjectChangeRequest request, Action<ProjectChangeResponse> onProjectChangeComplete)
        {
            materialLoadService.ProjectChangeAsync(VehicleNumber, request, onProjectChangeComplete);
        }

        /// <summary>
        /// Sends the given vehicle number instead of the VehicleNumber property, for changing the
        /// project of another vehicle.
        /// </summary>
        public void ProjectChange(ProjectChangeRequest request, string vehicleNumber, Action<ProjectChangeResponse> onProjectChangeComplete)
        {
            materialLoadService.ProjectChangeAsync(vehicleNumber, request, onProjectChangeComplete);
        }

        /// <summary>
        /// Both coordinates are optional and forwarded as nullable values; when omitted, the
        /// service receives null for each.
        /// </summary>
        public void GetDistributors(Action<VisibleDistributorsResponse> getDistributorsComplete, double? ns = null, double? ew = null)
        {
            materialLoadService.GetVisibleDistributorsForVehicleAsync(VehicleNumber, ns, ew, getDistributorsComplete);
        }

        public void GetDepots(Action<VisibleDepotsResponse> getDepotsComplete, double? ns = null, double? ew = null)
        {
            materialLoadService.GetVisibleDepotsForVehicleAsync(VehicleNumber, ns, ew, getDepotsComplete);
        }

        public void GetAccumulatedMaterial(Action<AccumulatedMaterialResponse> getAccumulatedMaterialComplete)
        {
            materialLoadService.GetAccumulatedMaterialUnloadedAtVehicleAsync(VehicleNumber, getAccumulatedMaterialComplete);
        }

        public void StartAndFinishMaterialLoad(List<MaterialLoggingRequest> requests, Action<MaterialLoggingResponse> startAndFinishMaterialLoadComplete)
        {
            // The list is copied because the contract takes MaterialLoggingRequest[]; a null list
            // throws before any request is sent.
            materialLoadService.StartAndFinishMaterialLoadsAsync(VehicleNumber, requests.ToArray(), startAndFinishMaterialLoadComplete);
        }

        public void GetCloseRoads(double ns, double ew, Action<List<RoadLinkModel>> getCloseRoadsComplete)
        {
            materialLoadService.GetCloseRoadsAsync(VehicleNumber, ns, ew, getCloseRoadsComplete);
        }

        /// <summary>
        /// Every handler follows one pattern. It casts UserState to the callback type its public
        /// method passes. A failed cast drops the completion silently. On error it logs the
        /// exception and passes null; otherwise it passes the result. Callers must therefore treat
        /// a null argument as failure.
        /// </summary>
        private void BindActions()
        {
            materialLoadService.GetVisibleProjectsCompleted += (object sender, GetVisibleProjectsCompletedEventArgs e) =>
            {
                var onVisibleProjectsReceived = e.UserState as Action<VisibleProjectsResponse>;
                if (onVisibleProjectsReceived != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get visible projects", e.Error);
                        onVisibleProjectsReceived(null);
                    }
                    else
                        onVisibleProjectsReceived(e.Result);
                }

            };

            materialLoadService.StartMaterialLoadCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<MaterialLoadResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to start material load", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.FinishMaterialLoadCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<FinishMaterialLoadResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to finish material load", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.GetVehicleGroupPositionsAndProximityInfoCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<List<VehicleProximityInfo>>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get vehicle group proximity info", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result?.ToList());
                }
            };

            materialLoadService.ProjectChangeCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<ProjectChangeResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to change active project", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.GetVisibleDistributorsForVehicleCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<VisibleDistributorsResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get visible distributors", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.GetVisibleDepotsForVehicleCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<VisibleDepotsResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get visible depots", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.GetAccumulatedMaterialUnloadedAtVehicleCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<AccumulatedMaterialResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get accumulated material", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.StartAndFinishMaterialLoadsCompleted += (sender, e) =>
            {
                var userState = e.UserState as Action<MaterialLoggingResponse>;
                if (userState != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to start and finish material loads (material loggings)", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result);
                }
            };

            materialLoadService.GetCloseRoadsCompleted += (object sender, GetCloseRoadsCompletedEventArgs e) =>
            {
                var userState = e.UserState as Action<List<RoadLinkModel>>;
                if(userState != null)
                {
                    if(e.Error != null)
                    {
                        // Same pattern as the proximity handler: road links arrive as an array and
                        // are handed on as a list, or null on error.
                        logger.LogException(LogSeverity.Error, "Failed to get closest roads", e.Error);
                        userState(null);
                    }
                    else
                        userState(e.Result?.ToList());
                }
            }; 
        }

        private static BasicHttpBinding CreateBasicHttp()
        {
            // Thirty seconds applies to opening, sending and receiving. A call that runs longer
            // completes with an error, so its callback receives null.
            var timeout = new TimeSpan(0, 0, 30);

            // Message and buffer limits are raised to int.MaxValue so that large responses are not
            // rejected by the binding's default size limits.
            BasicHttpBinding binding = new BasicHttpBinding
            {
                Name = "basicHttpBinding",
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = timeout,
                OpenTimeout = timeout,
                ReceiveTimeout = timeout
            };

            return binding;
        }
    }
}
