/*
 * Wraps a generated asynchronous SOAP proxy for a positioning web service and turns its completion
 * callbacks into events and caller-supplied callbacks. SetServiceUrl must run before anything
 * else, because it builds the proxy that every request method and the three forwarding event
 * accessors dereference. Request methods read the shared VehicleNumber, DeviceIdentifier and
 * CurrentSessionToken properties, so Login or ForceLogin (which set VehicleNumber) normally come
 * first. Some completions use handlers attached once in SetServiceUrl, which pass results to a
 * callback carried as the call's user state. Others attach a handler per call that detaches itself
 * when the reply arrives and then raises one of the class's events. Position submissions signal
 * PositionsSentEvent when they succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using CytaRix.Logging;

namespace FenreTor.AppService.PositionServiceConsumer
{
    /// <summary>
    /// More or less just a proxy class around a webservice
    /// </summary>
    public class PositionServiceClient
    {
        /// <summary>
        /// Joined to the base URL together with "/basic", so the base URL needs its trailing
        /// separator. For example, base "X/" gives "X/PositioningService.svc/basic".
        /// </summary>
        private const string SERVICE_ENDPOINT = "PositioningService.svc";

        /// <summary>
        /// Null until SetServiceUrl runs. Each later call to SetServiceUrl replaces it, and
        /// subscriptions made on the old proxy stay behind on that old instance.
        /// </summary>
        private PositioningServiceClient positioningService;

        private ILogger logger;

        #region Events


        /// <summary>
        /// Raised once per Login or ForceLogin reply, with null when the service could not be
        /// reached.
        /// </summary>
        public event LoginEventHandler LoggedIn;

        public event VehicleStatusesHandler VehicleStatusesByVehicleNumberReceived;

        public event VehicleStatusButtonsHandler VehicleStatusButtonsByVehicleNumberReceived;

        public event VehicleStatusesAndButtonsHandler VehicleStatusesAndButtonsByVehicleNumberReceived;

        public event MaterialLoadRegisteredHandler MaterialLoadRegistered;

        /// <summary>
        /// Raised with null both on a failed call and when a subscriber throws while handling a
        /// successful reply.
        /// </summary>
        public event VehicleGroupPositionsHandler VehicleGroupPositionsReceived;

        /// <summary>
        /// Raised right after VehicleGroupPositionsReceived with the same array. The sender
        /// argument is the completion event args, not this client.
        /// </summary>
        public event EventHandler<VehicleModel[]> ColleagueVehicleModelsReceived;

        #endregion Events

        #region Properties

        /// <summary>
        /// Set by Login and ForceLogin, and sent as the vehicle identity by most requests that take
        /// no explicit vehicle argument.
        /// </summary>
        public String VehicleNumber { get; set; }

        /// <summary>
        /// Sent as the first token by SubmitPositionsWithToken, and used as the second token when
        /// the batch supplies none.
        /// </summary>
        public Guid CurrentSessionToken { get; set; }

        //Device identifier may be a serial number or an imei depending on the unit type.
        public Guid DeviceIdentifier { get; set; }

        /// <summary>
        /// The add accessor forwards straight to the proxy, so subscribe only after SetServiceUrl;
        /// remove tolerates a null proxy. Subscribers see the position id list in the completion's
        /// UserState.
        /// </summary>
        public event EventHandler<SubmitPositionsWithDeviceIdentifierCompletedEventArgs> PositionsWithDeviceIdentifierSubmitted
        {
            add
            {
                positioningService.SubmitPositionsWithDeviceIdentifierCompleted += value;
            }
            remove
            {
                if (positioningService != null)
                    positioningService.SubmitPositionsWithDeviceIdentifierCompleted -= value;
            }
        }

        /// <summary>
        /// Forwards to the current proxy, with the same ordering rule as
        /// PositionsWithDeviceIdentifierSubmitted; the UserState carries the submitted ids.
        /// </summary>
        public event EventHandler<SubmitPositionsCompletedEventArgs> PositionsSubmitted
        {
            add
            {
                positioningService.SubmitPositionsCompleted += value;
            }
            remove
            {
                if (positioningService != null)
                    positioningService.SubmitPositionsCompleted -= value;
            }
        }

        /// <summary>
        /// This class wires no internal handler for the token variant, so only these subscribers
        /// learn its outcome, and PositionsSentEvent is not set for it.
        /// </summary>
        public event EventHandler<SubmitPositionsWithTokenCompletedEventArgs> PositionsWithTokenSubmitted
        {
            add
            {
                positioningService.SubmitPositionsWithTokenCompleted += value;
            }
            remove
            {
                if (positioningService != null)
                    positioningService.SubmitPositionsWithTokenCompleted -= value;
            }
        }

        /// <summary>
        /// Set only by the internal handlers for successful SubmitPositions and
        /// SubmitPositionsWithDeviceIdentifier completions. Being auto-reset, each Set releases one
        /// waiting thread and then clears itself.
        /// </summary>
        public System.Threading.AutoResetEvent PositionsSentEvent = new System.Threading.AutoResetEvent(false);

        #endregion Properties

        /// <summary>
        /// Only stores the logger; no proxy exists until SetServiceUrl is called.
        /// </summary>
        public PositionServiceClient(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Creates a fresh proxy each time and attaches the permanent completion handlers. These
        /// handlers live as long as that proxy, unlike the per-call handlers attached by Login and
        /// the status requests.
        /// </summary>
        public void SetServiceUrl(string strServiceBaseUrl)
        {
            BasicHttpBinding basicHttp = CreateBasicHttp();
            EndpointAddress address = new EndpointAddress(strServiceBaseUrl + SERVICE_ENDPOINT + @"/basic");

            // Assigning the new proxy before the subscriptions below ensures they land on the
            // instance that later requests use.
            positioningService = new PositioningServiceClient(basicHttp, address);

            positioningService.RegisterMaterialLoadCompleted += new EventHandler<RegisterMaterialLoadCompletedEventArgs>(PositioningService_RegisterMaterialLoadCompleted);
            positioningService.SubmitPositionsWithDeviceIdentifierCompleted += new EventHandler<SubmitPositionsWithDeviceIdentifierCompletedEventArgs>(PositioningService_SubmitPositionsWithDeviceIdentifierCompleted);
            positioningService.SubmitPositionsCompleted += new EventHandler<SubmitPositionsCompletedEventArgs>(PositioningService_SubmitPositionsCompleted);
            // The caller's callback travels as the call's UserState and is recovered by a type
            // cast. If it is null or of another type, the result is dropped without logging. On
            // error the callback gets false plus the exception; otherwise it gets true and null.
            positioningService.SubmitDeviationsCompleted += (sender, e) =>
            {
                Action<bool, Exception> onSubmitDeviationsCompleted = e.UserState as Action<bool, Exception>;

                if (onSubmitDeviationsCompleted != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to submit deviations", e.Error);

                        onSubmitDeviationsCompleted(false, e.Error);

                        return;
                    }

                    onSubmitDeviationsCompleted(true, null);
                }
            };
            // On error the callback gets false and a null list. On success the result array is
            // copied into a new List for the caller.
            positioningService.GetHandlingOfficerGroupSettingsCompleted += (sender, e) =>
            {
                Action<bool, List<HandlingOfficerGroupSetting>> onGetHandlingOfficerGroupsCompleted
                    = e.UserState as Action<bool, List<HandlingOfficerGroupSetting>>;

                if (onGetHandlingOfficerGroupsCompleted != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get handling officer group settings", e.Error);

                        onGetHandlingOfficerGroupsCompleted(false, null);

                        return;
                    }

                    onGetHandlingOfficerGroupsCompleted(true, e.Result.ToList());
                }
            };
            // The service's own boolean result is passed through, so the callback can get false
            // either from a transport error or from the service declining the comment.
            positioningService.SubmitInspectionCommentCompleted += (sender, e) =>
            {
                Action<bool> onSubmitInspectionCommentCompleted = e.UserState as Action<bool>;

                if (onSubmitInspectionCommentCompleted != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to submit inspection comments", e.Error);

                        onSubmitInspectionCommentCompleted(false);

                        return;
                    }

                    onSubmitInspectionCommentCompleted(e.Result);
                }
            };
            // This handler serves the obsolete GetVehicleIOStatuses. On error it passes false with
            // a null list.
            positioningService.GetVehicleIOStatusesCompleted += (sender, e) =>
            {
                Action<bool, List<IOStatusModel>> onGetIOStatusCompleted
                    = e.UserState as Action<bool, List<IOStatusModel>>;

                if (onGetIOStatusCompleted != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get vehicle IOStatuses", e.Error);

                        onGetIOStatusCompleted(false, null);

                        return;
                    }

                    onGetIOStatusCompleted(true, e.Result.ToList());
                }
            };
            // On error it passes false with null; on success it passes the result model unchanged.
            positioningService.GetIOStatusesForVehicleCompleted += (sender, e) =>
            {
                Action<bool, IOStatusesModel> onGetIOStatusesCompleted
                    = e.UserState as Action<bool, IOStatusesModel>;

                if (onGetIOStatusesCompleted != null)
                {
                    if (e.Error != null)
                    {
                        logger.LogException(LogSeverity.Error, "Failed to get IOStatuses for vehicle", e.Error);

                        onGetIOStatusesCompleted(false, null);

                        return;
                    }

                    onGetIOStatusesCompleted(true, e.Result);
                }
            };
        }

        #region Submit data

        /// <summary>
        /// Uses the VehicleNumber property as the vehicle. The position ids are passed as user
        /// state, so PositionsSubmitted subscribers can match the reply to the batch. Exceptions
        /// while starting the call, such as a null list, are logged and swallowed, and no
        /// completion follows.
        /// </summary>
        public void SubmitPositions(List<PositionModel> positions)
        {
            try
            {
                positioningService.SubmitPositionsAsync(positions.ToArray(),

                    VehicleNumber,    //user name chosen by the user and verified at before setting up the service...

                    positions.Select(position => position.iId).ToList()); //pass on the ids to the service,
                                                                        //that callback should just pass on the ids
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions", ex);
            }
        }

        /// <summary>
        /// Same as the other overload, except the caller names the vehicle instead of relying on
        /// VehicleNumber.
        /// </summary>
        public void SubmitPositions(List<PositionModel> positions, string vehicleNumber)
        {
            try
            {
                positioningService.SubmitPositionsAsync(positions.ToArray(),

                    vehicleNumber,

                    positions.Select(position => position.iId).ToList()); //pass on the ids to the service,
                                                                           //that callback should just pass on the ids
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions for vehicle", ex);
            }
        }

        /// <summary>
        /// The second token comes from the first position only and is applied to the whole batch.
        /// For an empty list, FirstOrDefault yields null, so both token arguments become
        /// CurrentSessionToken.
        /// </summary>
        public void SubmitPositionsWithToken(List<PositionModel> positions)
        {
            try
            {
                positioningService.SubmitPositionsWithTokenAsync(

                    CurrentSessionToken,

                    positions.FirstOrDefault()?.EventSessionToken ?? CurrentSessionToken,

                    positions.ToArray(),

                    positions.Select(position => position.iId).ToList()); //pass on the ids to the service,
                                                                           //that callback should just pass on the ids
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions for vehicle", ex);
            }
        }

        /// <summary>
        /// Sends both DeviceIdentifier and VehicleNumber. A successful completion sets
        /// PositionsSentEvent through the handler wired in SetServiceUrl.
        /// </summary>
        public void SubmitPositionsWithDeviceIdentifier(List<PositionModel> positions)
        {
            try
            {
                positioningService.SubmitPositionsWithDeviceIdentifierAsync(positions.ToArray(),

                    //Device identifier may be a serial number or an imei depending on the unit type.
                    DeviceIdentifier,

                    VehicleNumber,
                    
                    positions.Select(position => position.iId).ToList()); //pass on the ids to the service,
                                                                        //that callback should just pass on the ids
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions", ex);
            }
        }

        /// <summary>
        /// Same as the other overload, but the vehicle comes from forVehicle instead of
        /// VehicleNumber.
        /// </summary>
        public void SubmitPositionsWithDeviceIdentifier(List<PositionModel> positions, string forVehicle)
        {
            try
            {
                positioningService.SubmitPositionsWithDeviceIdentifierAsync(positions.ToArray(),

                    //Device identifier may be a serial number or an imei depending on the unit type.
                    DeviceIdentifier,

                    forVehicle,

                    positions.Select(position => position.iId).ToList()); //pass on the ids to the service,
                                                                           //that callback should just pass on the ids
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions for vehicle", ex);
            }
        }

        /// <summary>
        /// The callback rides along as UserState to the handler attached in SetServiceUrl. If
        /// starting the call throws, the failure is only logged and the callback is never invoked.
        /// </summary>
        public void SubmitInspectionComment(
            DateTime created,
            string comment,
            string weather,
            string roadSurfaceCondition,
            Action<bool> onSubmitInspectionCommentCompleted)
        {
            try
            {
                positioningService.SubmitInspectionCommentAsync(
                    created,
                    comment,
                    weather,
                    roadSurfaceCondition,
                    VehicleNumber,
                    onSubmitInspectionCommentCompleted);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit inspection comment", ex);
            }
        }

        /// <summary>
        /// Answers through the list-based handler in SetServiceUrl. A start failure is logged
        /// without invoking the callback.
        /// </summary>
        [Obsolete("Deprecated. Use GetIOStatusesForVehicle")]
        public void GetVehicleIOStatuses(Action<bool, List<IOStatusModel>> onGetIOStatusCompleted)
        {
            try
            {
                positioningService.GetVehicleIOStatusesAsync(
                    VehicleNumber,
                    onGetIOStatusCompleted);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not get vehicle IOStatuses", ex);
            }
        }

        /// <summary>
        /// A start failure is logged without invoking the callback. Otherwise the handler in
        /// SetServiceUrl answers with the result model.
        /// </summary>
        public void GetIOStatusesForVehicle(Action<bool, IOStatusesModel> onGetIOStatusesCompleted)
        {
            try
            {
                positioningService.GetIOStatusesForVehicleAsync(
                    VehicleNumber,
                    onGetIOStatusesCompleted);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not get IOStatuses for vehicle", ex);
            }
        }

        /// <summary>
        /// On error PositionsSentEvent stays unset, so a thread waiting on it is released only by a
        /// successful submission.
        /// </summary>
        private void PositioningService_SubmitPositionsCompleted(object sender, SubmitPositionsCompletedEventArgs eventArgs)
        {
            if (eventArgs.Error != null)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions", eventArgs.Error);
                return;  //We where not able to contact the sever, just return for now
            }

            PositionsSentEvent.Set();
        }

        /// <summary>
        /// Mirrors the plain submit handler: it logs errors and signals PositionsSentEvent only on
        /// success.
        /// </summary>
        private void PositioningService_SubmitPositionsWithDeviceIdentifierCompleted(object sender, SubmitPositionsWithDeviceIdentifierCompletedEventArgs eventArgs)
        {
            if (eventArgs.Error != null)
            {
                logger.LogException(LogSeverity.Error, "Could not submit positions", eventArgs.Error);
                return;  //We where not able to contact the sever, just return for now
            }

            PositionsSentEvent.Set();
        }


        #endregion Submit data

        /// <summary>
        /// The load's Id is passed as user state so the completion can report which load it
        /// answers. A null model throws before the call starts, and that exception is caught and
        /// logged.
        /// </summary>
        public void RegisterMaterialLoad(MaterialLoadModel materialLoadModel)
        {
            try
            {
                positioningService.RegisterMaterialLoadAsync(VehicleNumber, materialLoadModel, materialLoadModel.Id);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not register material load", ex);
            }
        }

        /// <summary>
        /// The Id comes back by unboxing UserState to int. On error the event reports false for
        /// that Id; otherwise it reports the service's result.
        /// </summary>
        void PositioningService_RegisterMaterialLoadCompleted(object sender, RegisterMaterialLoadCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                logger.LogException(LogSeverity.Error, "Failed to register material load", e.Error);
                MaterialLoadRegistered?.Invoke(false, (int)e.UserState);
                return;
            }

            MaterialLoadRegistered?.Invoke(e.Result, (int)e.UserState);
        }

        /// <summary>
        /// VehicleNumber is set before the reply, so later requests use it even if authentication
        /// fails. Each call adds one handler subscription, which the handler removes when a reply
        /// arrives. There is no try/catch, so a failure to start the call reaches the caller.
        /// </summary>
        public void Login(string vehicleNumber)
        {
            VehicleNumber = vehicleNumber;

            positioningService.AuthenticateVehicleCompleted += new EventHandler<AuthenticateVehicleCompletedEventArgs>(PositioningService_AuthenticateVehicleCompleted);

            positioningService.AuthenticateVehicleAsync(
                //Device identifier may be a serial number or an imei depending on the unit type.
                DeviceIdentifier,
                vehicleNumber,
                false);
        }
      
        /// <summary>
        /// Identical to Login except for passing true as the last argument to the authentication
        /// call.
        /// </summary>
        public void ForceLogin(string vehicleNumber)
        {
            VehicleNumber = vehicleNumber;

            positioningService.AuthenticateVehicleCompleted += new EventHandler<AuthenticateVehicleCompletedEventArgs>(PositioningService_AuthenticateVehicleCompleted);

            positioningService.AuthenticateVehicleAsync(
                //Device identifier may be a serial number or an imei depending on the unit type.
                DeviceIdentifier,
                vehicleNumber,
                true);
        }

        /// <summary>
        /// The handler detaches itself before any subscriber code runs, so a throwing subscriber
        /// cannot leave it attached. If a subscriber throws on the success path, LoggedIn is raised
        /// a second time with the ServerSideError response built below.
        /// </summary>
        void PositioningService_AuthenticateVehicleCompleted(object sender, AuthenticateVehicleCompletedEventArgs e)
        {
            positioningService.AuthenticateVehicleCompleted -= PositioningService_AuthenticateVehicleCompleted;
            try
            {
                if (e.Error != null)
                {
                    logger.LogException(LogSeverity.Error, "Failed to contact service", e.Error);
                    // With no subscriber the reply is dropped.
                    LoggedIn?.Invoke(null);
                    return;
                }

                LoggedIn?.Invoke(e.Result);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not hande authenticate vehicle response", ex);

                // A failure while handling the reply, such as a throwing subscriber, is reported
                // as a ServerSideError response rather than null, so subscribers can tell it apart
                // from a failed service call.
                LoggedIn?.Invoke(new AuthenticateVehicleResponse
                {
                    ResponseCode = AuthenticateVehicleResponse.AuthenticationSuccessCode.ServerSideError,
                    Message = "Error handling vehicle response, assuming server side error",
                    Vehicle = null
                });
            }
        }

        #region Vehicle status

        /// <summary>
        /// The handler is attached per call and removed when its reply arrives. Exceptions while
        /// starting the call are not caught here.
        /// </summary>
        public void GetVehicleStatusesByVehicleNumber()
        {
            positioningService.GetVehicleStatusesByVehicleNumberCompleted += PositioningService_GetVehicleStatusesByVehicleNumberCompleted;
            positioningService.GetVehicleStatusesByVehicleNumberAsync(VehicleNumber);   
        }

        /// <summary>
        /// Answers through VehicleStatusButtonsByVehicleNumberReceived, using the same per-call
        /// attach and detach pattern.
        /// </summary>
        [Obsolete("Use bundled method GetVehicleStatusesAndButtonsByVehicleNumber() instead")]
        public void GetVehicleStatusButtonsByVehicleNumber()
        {
            positioningService.GetVehicleStatusButtonsForVehicleCompleted += PositioningService_GetVehicleStatusButtonsForVehicleCompleted;
            positioningService.GetVehicleStatusButtonsForVehicleAsync(VehicleNumber);
        }

        /// <summary>
        /// Answers through VehicleStatusesAndButtonsByVehicleNumberReceived with the service's
        /// response object unchanged.
        /// </summary>
        public void GetVehicleStatusesAndButtonsByVehicleNumber()
        {
            positioningService.GetVehicleStatusesAndButtonsForVehicleCompleted += PositioningService_GetVehicleStatusesAndButtonsForVehicleCompleted;
            positioningService.GetVehicleStatusesAndButtonsForVehicleAsync(VehicleNumber);
        }

        #endregion Vehicle status

        #region Traffic Admin

        /// <summary>
        /// The age limit is passed through unchanged together with VehicleNumber. The reply raises
        /// both group position events.
        /// </summary>
        public void GetVehicleGroupPositions(int iMaxPositionAgeMinutes)
        {
            positioningService.GetVehicleGroupPositionsCompleted += PositioningService_GetVehicleGroupPositionsCompleted;
            positioningService.GetVehicleGroupPositionsAsync(VehicleNumber, iMaxPositionAgeMinutes);
        }

        #endregion Traffic Admin

        /// <summary>
        /// A start failure is logged without invoking the callback. Otherwise the handler in
        /// SetServiceUrl answers.
        /// </summary>
        public void GetHandlingOfficerGroupsSettings(Action<bool, List<HandlingOfficerGroupSetting>> onGetHandlingOfficerGroupsCompleted)
        {
            try
            {
                positioningService
                    .GetHandlingOfficerGroupSettingsAsync(
                    VehicleNumber,
                    onGetHandlingOfficerGroupsCompleted);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not get handling officer group settings", ex);
            }
        }

        /// <summary>
        /// On a start failure the failure is logged and the callback gets false with the exception.
        /// </summary>
        public void SubmitDeviations(List<DeviationModel> deviations, Action<bool, Exception> onSubmitDeviationsCompleted)
        {
            try
            {
                positioningService
                    .SubmitDeviationsAsync(
                    deviations.ToArray(),
                    VehicleNumber,
                    onSubmitDeviationsCompleted);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Could not submit deviations", ex);
                // Unlike the other callback-taking methods, a start failure also answers the
                // caller here, so the caller is not left waiting.
                onSubmitDeviationsCompleted?.Invoke(false, ex);
            }
        }

        #region Traffic Admin call handlers

        /// <summary>
        /// Copies the result array to a list; a null result stays null. If a subscriber throws, the
        /// catch raises the event again with null, so subscribers may see a list followed by null.
        /// </summary>
        private void PositioningService_GetVehicleStatusesByVehicleNumberCompleted(object sender, GetVehicleStatusesByVehicleNumberCompletedEventArgs e)
        {
            positioningService.GetVehicleStatusesByVehicleNumberCompleted -= PositioningService_GetVehicleStatusesByVehicleNumberCompleted;

            try
            {
                if (e.Error != null)
                {
                    logger.LogException(LogSeverity.Error, "Failed to contact service", e.Error);
                    VehicleStatusesByVehicleNumberReceived?.Invoke(null);
                    return;
                }

                VehicleStatusesByVehicleNumberReceived?.Invoke(e.Result?.ToList());
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Failed to contact service", ex);
                VehicleStatusesByVehicleNumberReceived?.Invoke(null);
            }
        }

        /// <summary>
        /// Detaches first, then passes the result through. A throwing subscriber causes a second
        /// raise with null.
        /// </summary>
        private void PositioningService_GetVehicleStatusButtonsForVehicleCompleted(object sender, GetVehicleStatusButtonsForVehicleCompletedEventArgs e)
        {
            positioningService.GetVehicleStatusButtonsForVehicleCompleted -= PositioningService_GetVehicleStatusButtonsForVehicleCompleted;

            try
            {
                if (e.Error != null)
                {
                    logger.LogException(LogSeverity.Error, "Failed to contact service", e.Error);
                    VehicleStatusButtonsByVehicleNumberReceived?.Invoke(null);
                    return;
                }

                VehicleStatusButtonsByVehicleNumberReceived?.Invoke(e.Result);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Failed to contact service", ex);
                VehicleStatusButtonsByVehicleNumberReceived?.Invoke(null);
            }
        }

        /// <summary>
        /// Same self-detaching pattern. Null is sent on a transport error or when a subscriber
        /// throws.
        /// </summary>
        private void PositioningService_GetVehicleStatusesAndButtonsForVehicleCompleted(object sender, GetVehicleStatusesAndButtonsForVehicleCompletedEventArgs e)
        {
            positioningService.GetVehicleStatusesAndButtonsForVehicleCompleted -= PositioningService_GetVehicleStatusesAndButtonsForVehicleCompleted;

            try
            {
                if (e.Error != null)
                {
                    logger.LogException(LogSeverity.Error, "Failed to contact service", e.Error);
                    VehicleStatusesAndButtonsByVehicleNumberReceived?.Invoke(null);
                    return;
                }

                VehicleStatusesAndButtonsByVehicleNumberReceived?.Invoke(e.Result);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Failed to contact service", ex);
                VehicleStatusesAndButtonsByVehicleNumberReceived?.Invoke(null);
            }
        }

        /// <summary>
        /// If a VehicleGroupPositionsReceived subscriber throws, ColleagueVehicleModelsReceived is
        /// skipped for the real data. The catch then raises both events with null.
        /// </summary>
        private void PositioningService_GetVehicleGroupPositionsCompleted(object sender, GetVehicleGroupPositionsCompletedEventArgs e)
        {
            positioningService.GetVehicleGroupPositionsCompleted -= PositioningService_GetVehicleGroupPositionsCompleted;

            try
            {
                if (e.Error != null)
                {
                    logger.LogException(LogSeverity.Error, "Failed getting vehicle group positions", e.Error);
                    VehicleGroupPositionsReceived?.Invoke(null);
                    ColleagueVehicleModelsReceived?.Invoke(e, null);
                    return;
                }

                VehicleGroupPositionsReceived?.Invoke(e.Result);
                ColleagueVehicleModelsReceived?.Invoke(e, e.Result);
            }
            catch (Exception ex)
            {
                logger.LogException(LogSeverity.Error, "Failed getting vehicle group positions", ex);
                VehicleGroupPositionsReceived?.Invoke(null);
                ColleagueVehicleModelsReceived?.Invoke(e, null);
            }
        }

        #endregion Traffic Admin call handlers

        #region Helpers

        /// <summary>
        /// Both size limits are set to the same value, because buffered transfer in WCF requires
        /// MaxBufferSize to equal MaxReceivedMessageSize. This lets large position or vehicle lists
        /// arrive without a quota fault.
        /// </summary>
        private static BasicHttpBinding CreateBasicHttp()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.Name = "basicHttpBinding";
            binding.MaxBufferSize = Int32.MaxValue;
            binding.MaxReceivedMessageSize = Int32.MaxValue;

            // Hours, minutes and seconds, so 0, 0, 30 is a 30-second limit applied to opening,
            // receiving and sending.
            var openCloseReceiveSendTimeOut = new System.TimeSpan(0, 0, 30);
            binding.OpenTimeout = openCloseReceiveSendTimeOut;
            binding.ReceiveTimeout = openCloseReceiveSendTimeOut;
            binding.SendTimeout = openCloseReceiveSendTimeOut;
            return binding;
        }

        #endregion Helpers

        #region Delegates

        /// <summary>
        /// Receives null when the service was unreachable, or a ServerSideError response when
        /// handling the reply failed.
        /// </summary>
        public delegate void LoginEventHandler(AuthenticateVehicleResponse vehicle);

        /// <summary>
        /// The list is null when the call failed or a subscriber threw.
        /// </summary>
        public delegate void VehicleStatusesHandler(List<LocoButton> vehicleStatuses);

        public delegate void VehicleStatusButtonsHandler(IEnumerable<VehicleStatusButtonGroupModel> VehicleStatusButtonGroups);

        public delegate void VehicleStatusesAndButtonsHandler(GetVehicleStatusesAndButtonsForVehicleResponse VehicleStatusesAndButtonsForVehicleResponse);

        /// <summary>
        /// The success flag comes from the service, or is false on a transport error; the id is the
        /// load's Id echoed back through the call's user state.
        /// </summary>
        public delegate void MaterialLoadRegisteredHandler(bool bSuccess, int iMaterialLoadId);

        /// <summary>
        /// The array is null when the call failed or a subscriber threw.
        /// </summary>
        public delegate void VehicleGroupPositionsHandler(VehicleModel[] VehicleGroupPositionsResponse);

        #endregion Delegates
    }
}
