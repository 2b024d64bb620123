/*
 * Gives IPositioningService an event-based client: each XxxAsync packs its arguments into an
 * object array and passes three delegates to ClientBase.InvokeAsync. InvokeAsync calls OnBeginXxx
 * to start the call and OnEndXxx when the reply is in, then posts OnXxxCompleted to raise
 * XxxCompleted. The begin step reaches base.Channel through the explicit IPositioningService
 * members, and that channel is the nested PositioningServiceClientChannel from CreateChannel,
 * which sends each operation by name. The delegate fields are shared by every call on one
 * instance. Results arrive only through the events, so a handler must be attached before the call
 * completes.
 */
namespace FenreTor.AppService.PositionServiceConsumer {
    
    
    /// <summary>
    /// Client of IPositioningService in the event-based asynchronous pattern (XxxAsync + XxxCompleted), for the
    /// operations PositionServiceClient calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PositioningServiceClient : System.ServiceModel.ClientBase<IPositioningService>, IPositioningService {
        
        /// <summary>
        /// Each operation with an event keeps a trio of fields: a begin delegate that unpacks
        /// arguments and starts the call, an end delegate that finishes it and wraps the return
        /// value, and a SendOrPostCallback that raises the event. All three stay null until the
        /// first XxxAsync of that operation builds them, and later calls reuse them.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginAuthenticateVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndAuthenticateVehicleDelegate;
        
        /// <summary>
        /// InvokeAsync posts this callback to the synchronization context that was current when
        /// AuthenticateVehicleAsync was called. With a UI context, AuthenticateVehicleCompleted
        /// handlers therefore run on the UI thread; without one, they run on a thread-pool thread.
        /// </summary>
        private System.Threading.SendOrPostCallback onAuthenticateVehicleCompletedDelegate;
        
        /// <summary>
        /// Trio for SubmitPositionsWithDeviceIdentifier. Like every trio, it is shared by all
        /// overlapping calls of that operation, which is why the delegates hold no per-call data
        /// and the arguments travel in InvokeAsync's array instead.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginSubmitPositionsWithDeviceIdentifierDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndSubmitPositionsWithDeviceIdentifierDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitPositionsWithDeviceIdentifierCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginSubmitPositionsDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndSubmitPositionsDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitPositionsCompletedDelegate;
        
        /// <summary>
        /// SubmitPositionsWithToken follows the same trio. ValidateVehicle and
        /// SubmitPositionsCreateVehicle have no trio, because this class gives them no event-based
        /// wrapper.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginSubmitPositionsWithTokenDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndSubmitPositionsWithTokenDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitPositionsWithTokenCompletedDelegate;
        
        /// <summary>
        /// Trio for SubmitInspectionComment, whose begin delegate unpacks five arguments, the most
        /// of any operation here.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginSubmitInspectionCommentDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndSubmitInspectionCommentDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitInspectionCommentCompletedDelegate;
        
        /// <summary>
        /// Trio for GetVehicleGroupPositions, the only operation here that takes an int argument.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetVehicleGroupPositionsDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetVehicleGroupPositionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleGroupPositionsCompletedDelegate;
        
        /// <summary>
        /// Trio for RegisterMaterialLoad, the one operation whose model argument follows the
        /// vehicle number rather than preceding it.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginRegisterMaterialLoadDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndRegisterMaterialLoadDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterMaterialLoadCompletedDelegate;
        
        /// <summary>
        /// From here on the trios belong to operations keyed by the vehicle number; each query
        /// among them takes the vehicle number as its only argument.
        /// </summary>
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetVehicleStatusesByVehicleNumberDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetVehicleStatusesByVehicleNumberDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleStatusesByVehicleNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetVehicleStatusButtonsForVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetVehicleStatusButtonsForVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleStatusButtonsForVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetVehicleIOStatusesDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetVehicleIOStatusesDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleIOStatusesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetIOStatusesForVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetIOStatusesForVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetIOStatusesForVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetHandlingOfficerGroupSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetHandlingOfficerGroupSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetHandlingOfficerGroupSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginSubmitDeviationsDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndSubmitDeviationsDelegate;
        
        private System.Threading.SendOrPostCallback onSubmitDeviationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate onBeginGetVehicleStatusesAndButtonsForVehicleDelegate;
        
        private System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate onEndGetVehicleStatusesAndButtonsForVehicleDelegate;
        
        /// <summary>
        /// This is the last trio; fourteen operations carry one, matching the fourteen Completed
        /// events below.
        /// </summary>
        private System.Threading.SendOrPostCallback onGetVehicleStatusesAndButtonsForVehicleCompletedDelegate;
        
        /// <summary>
        /// Binding and address are supplied in code rather than looked up by an endpoint
        /// configuration name. ClientBase builds its channel factory from them, and the channel
        /// itself comes from the CreateChannel override below.
        /// </summary>
        public PositioningServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Raised for every completed AuthenticateVehicleAsync call on this instance, so a handler
        /// attached once sees all of them. Handlers serving overlapping calls tell them apart by
        /// UserState. With no handler attached, the reply and any error are dropped.
        /// </summary>
        public event System.EventHandler<AuthenticateVehicleCompletedEventArgs> AuthenticateVehicleCompleted;
        
        /// <summary>
        /// This event and SubmitPositionsWithTokenCompleted both receive a SubmitPositionsResponse
        /// as their single result.
        /// </summary>
        public event System.EventHandler<SubmitPositionsWithDeviceIdentifierCompletedEventArgs> SubmitPositionsWithDeviceIdentifierCompleted;
        
        /// <summary>
        /// EndSubmitPositions returns an int, so the Results array handed to these args holds a
        /// boxed int rather than a response object.
        /// </summary>
        public event System.EventHandler<SubmitPositionsCompletedEventArgs> SubmitPositionsCompleted;
        
        public event System.EventHandler<SubmitPositionsWithTokenCompletedEventArgs> SubmitPositionsWithTokenCompleted;
        
        public event System.EventHandler<SubmitInspectionCommentCompletedEventArgs> SubmitInspectionCommentCompleted;
        
        public event System.EventHandler<GetVehicleGroupPositionsCompletedEventArgs> GetVehicleGroupPositionsCompleted;
        
        /// <summary>
        /// RegisterMaterialLoad, SubmitInspectionComment and SubmitDeviations each end in a bool,
        /// so their args get a boxed bool in Results.
        /// </summary>
        public event System.EventHandler<RegisterMaterialLoadCompletedEventArgs> RegisterMaterialLoadCompleted;
        
        /// <summary>
        /// The query events from here on each carry the reply to a single vehicle-number query, as
        /// one element of Results.
        /// </summary>
        public event System.EventHandler<GetVehicleStatusesByVehicleNumberCompletedEventArgs> GetVehicleStatusesByVehicleNumberCompleted;
        
        public event System.EventHandler<GetVehicleStatusButtonsForVehicleCompletedEventArgs> GetVehicleStatusButtonsForVehicleCompleted;
        
        public event System.EventHandler<GetVehicleIOStatusesCompletedEventArgs> GetVehicleIOStatusesCompleted;
        
        public event System.EventHandler<GetIOStatusesForVehicleCompletedEventArgs> GetIOStatusesForVehicleCompleted;
        
        public event System.EventHandler<GetHandlingOfficerGroupSettingsCompletedEventArgs> GetHandlingOfficerGroupSettingsCompleted;
        
        public event System.EventHandler<SubmitDeviationsCompletedEventArgs> SubmitDeviationsCompleted;
        
        /// <summary>
        /// GetVehicleStatusesAndButtonsForVehicle returns one response object, unlike the status
        /// and button queries above, which return arrays.
        /// </summary>
        public event System.EventHandler<GetVehicleStatusesAndButtonsForVehicleCompletedEventArgs> GetVehicleStatusesAndButtonsForVehicleCompleted;
        
        /// <summary>
        /// Explicit interface members such as this one are reachable only through an
        /// IPositioningService reference, and EditorBrowsable Advanced keeps them out of the
        /// default member list. OnBeginAuthenticateVehicle reaches this one by casting this. It
        /// forwards unchanged to base.Channel, which ClientBase obtains from CreateChannel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginAuthenticateVehicle(System.Guid deviceIdentifier, string strVehicleNumber, bool forceLogin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateVehicle(deviceIdentifier, strVehicleNumber, forceLogin, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult that BeginAuthenticateVehicle returned; if the reply has not
        /// arrived yet, the channel's End call waits for it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AuthenticateVehicleResponse IPositioningService.EndAuthenticateVehicle(System.IAsyncResult result) {
            return base.Channel.EndAuthenticateVehicle(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this to start the operation. The casts read the array built in
        /// AuthenticateVehicleAsync by position: index 0 a Guid, 1 a string, 2 a bool. Putting the
        /// string first there would make the Guid unboxing throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginAuthenticateVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid deviceIdentifier = ((System.Guid)(inValues[0]));
            string strVehicleNumber = ((string)(inValues[1]));
            bool forceLogin = ((bool)(inValues[2]));
            return ((IPositioningService)(this)).BeginAuthenticateVehicle(deviceIdentifier, strVehicleNumber, forceLogin, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the reply is in and carries results as an object array, so
        /// the single return value is wrapped as Results[0]. An exception from
        /// EndAuthenticateVehicle reaches the handler as Error instead of a result.
        /// </summary>
        private object[] OnEndAuthenticateVehicle(System.IAsyncResult result) {
            AuthenticateVehicleResponse retVal = ((IPositioningService)(this)).EndAuthenticateVehicle(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The state is the InvokeAsyncCompletedEventArgs that InvokeAsync posts; its Results,
        /// Error, Cancelled and UserState are copied into the typed args. With no handler attached
        /// this does nothing, so a failed call then goes unnoticed.
        /// </summary>
        private void OnAuthenticateVehicleCompleted(object state) {
            if ((this.AuthenticateVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateVehicleCompleted(this, new AuthenticateVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state: UserState in the event args is then null, so overlapping
        /// calls cannot be told apart by it.
        /// </summary>
        public void AuthenticateVehicleAsync(System.Guid deviceIdentifier, string strVehicleNumber, bool forceLogin) {
            this.AuthenticateVehicleAsync(deviceIdentifier, strVehicleNumber, forceLogin, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome arrives only through AuthenticateVehicleCompleted. The
        /// three null checks build the delegates on the first call and keep them for later calls.
        /// </summary>
        public void AuthenticateVehicleAsync(System.Guid deviceIdentifier, string strVehicleNumber, bool forceLogin, object userState) {
            if ((this.onBeginAuthenticateVehicleDelegate == null)) {
                this.onBeginAuthenticateVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginAuthenticateVehicle);
            }
            if ((this.onEndAuthenticateVehicleDelegate == null)) {
                this.onEndAuthenticateVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndAuthenticateVehicle);
            }
            if ((this.onAuthenticateVehicleCompletedDelegate == null)) {
                this.onAuthenticateVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateVehicleCompleted);
            }
            // The array order must match the indexes OnBeginAuthenticateVehicle reads:
            // deviceIdentifier, strVehicleNumber, forceLogin. userState travels alongside,
            // untouched, to the event args.
            base.InvokeAsync(this.onBeginAuthenticateVehicleDelegate, new object[] {
                        deviceIdentifier,
                        strVehicleNumber,
                        forceLogin}, this.onEndAuthenticateVehicleDelegate, this.onAuthenticateVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// ValidateVehicle has only this Begin/End pair, with no XxxAsync method or event. A caller
        /// therefore casts the client to IPositioningService and drives the Begin/End pattern
        /// itself.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateVehicle(strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the VehicleModel that the channel's EndInvoke yields for the matching
        /// BeginValidateVehicle result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VehicleModel IPositioningService.EndValidateVehicle(System.IAsyncResult result) {
            return base.Channel.EndValidateVehicle(result);
        }
        
        /// <summary>
        /// Sends positions with a device identifier and a vehicle number. Unlike SubmitPositions,
        /// it ends in a SubmitPositionsResponse rather than an int.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitPositionsWithDeviceIdentifier(PositionModel[] positions, System.Guid deviceIdentifier, string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitPositionsWithDeviceIdentifier(positions, deviceIdentifier, vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubmitPositionsResponse IPositioningService.EndSubmitPositionsWithDeviceIdentifier(System.IAsyncResult result) {
            return base.Channel.EndSubmitPositionsWithDeviceIdentifier(result);
        }
        
        /// <summary>
        /// Index 0 is the PositionModel array, 1 the Guid and 2 the vehicle number string, the
        /// order in which SubmitPositionsWithDeviceIdentifierAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginSubmitPositionsWithDeviceIdentifier(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PositionModel[] positions = ((PositionModel[])(inValues[0]));
            System.Guid deviceIdentifier = ((System.Guid)(inValues[1]));
            string vehicleNumber = ((string)(inValues[2]));
            return ((IPositioningService)(this)).BeginSubmitPositionsWithDeviceIdentifier(positions, deviceIdentifier, vehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The SubmitPositionsResponse becomes Results[0] for the
        /// SubmitPositionsWithDeviceIdentifierCompleted args.
        /// </summary>
        private object[] OnEndSubmitPositionsWithDeviceIdentifier(System.IAsyncResult result) {
            SubmitPositionsResponse retVal = ((IPositioningService)(this)).EndSubmitPositionsWithDeviceIdentifier(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds typed args only when a handler is attached; otherwise the reply is discarded
        /// here.
        /// </summary>
        private void OnSubmitPositionsWithDeviceIdentifierCompleted(object state) {
            if ((this.SubmitPositionsWithDeviceIdentifierCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitPositionsWithDeviceIdentifierCompleted(this, new SubmitPositionsWithDeviceIdentifierCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SubmitPositionsWithDeviceIdentifierAsync(PositionModel[] positions, System.Guid deviceIdentifier, string vehicleNumber) {
            this.SubmitPositionsWithDeviceIdentifierAsync(positions, deviceIdentifier, vehicleNumber, null);
        }
        
        /// <summary>
        /// Nothing is sent here directly: InvokeAsync starts
        /// OnBeginSubmitPositionsWithDeviceIdentifier, and this method returns before the reply is
        /// in.
        /// </summary>
        public void SubmitPositionsWithDeviceIdentifierAsync(PositionModel[] positions, System.Guid deviceIdentifier, string vehicleNumber, object userState) {
            if ((this.onBeginSubmitPositionsWithDeviceIdentifierDelegate == null)) {
                this.onBeginSubmitPositionsWithDeviceIdentifierDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginSubmitPositionsWithDeviceIdentifier);
            }
            if ((this.onEndSubmitPositionsWithDeviceIdentifierDelegate == null)) {
                this.onEndSubmitPositionsWithDeviceIdentifierDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndSubmitPositionsWithDeviceIdentifier);
            }
            if ((this.onSubmitPositionsWithDeviceIdentifierCompletedDelegate == null)) {
                this.onSubmitPositionsWithDeviceIdentifierCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitPositionsWithDeviceIdentifierCompleted);
            }
            // positions, deviceIdentifier, vehicleNumber: the order that
            // OnBeginSubmitPositionsWithDeviceIdentifier reads back.
            base.InvokeAsync(this.onBeginSubmitPositionsWithDeviceIdentifierDelegate, new object[] {
                        positions,
                        deviceIdentifier,
                        vehicleNumber}, this.onEndSubmitPositionsWithDeviceIdentifierDelegate, this.onSubmitPositionsWithDeviceIdentifierCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only the positions and a vehicle number; the reply is a bare int.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitPositions(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitPositions(lstPositions, strVehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IPositioningService.EndSubmitPositions(System.IAsyncResult result) {
            return base.Channel.EndSubmitPositions(result);
        }
        
        /// <summary>
        /// inValues[0] must be the PositionModel array and [1] the vehicle number; swapping them in
        /// SubmitPositionsAsync would make the first cast fail.
        /// </summary>
        private System.IAsyncResult OnBeginSubmitPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PositionModel[] lstPositions = ((PositionModel[])(inValues[0]));
            string strVehicleNumber = ((string)(inValues[1]));
            return ((IPositioningService)(this)).BeginSubmitPositions(lstPositions, strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The int result is boxed into Results[0], so a handler reading the raw array must unbox
        /// it to int.
        /// </summary>
        private object[] OnEndSubmitPositions(System.IAsyncResult result) {
            int retVal = ((IPositioningService)(this)).EndSubmitPositions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same shape as the other completion callbacks; the typed args take the boxed int in
        /// Results.
        /// </summary>
        private void OnSubmitPositionsCompleted(object state) {
            if ((this.SubmitPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitPositionsCompleted(this, new SubmitPositionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SubmitPositionsAsync(PositionModel[] lstPositions, string strVehicleNumber) {
            this.SubmitPositionsAsync(lstPositions, strVehicleNumber, null);
        }
        
        /// <summary>
        /// Builds this operation's trio of delegates on first use, then hands the two arguments to
        /// InvokeAsync and returns without waiting.
        /// </summary>
        public void SubmitPositionsAsync(PositionModel[] lstPositions, string strVehicleNumber, object userState) {
            if ((this.onBeginSubmitPositionsDelegate == null)) {
                this.onBeginSubmitPositionsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginSubmitPositions);
            }
            if ((this.onEndSubmitPositionsDelegate == null)) {
                this.onEndSubmitPositionsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndSubmitPositions);
            }
            if ((this.onSubmitPositionsCompletedDelegate == null)) {
                this.onSubmitPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitPositionsCompleted);
            }
            base.InvokeAsync(this.onBeginSubmitPositionsDelegate, new object[] {
                        lstPositions,
                        strVehicleNumber}, this.onEndSubmitPositionsDelegate, this.onSubmitPositionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both tokens are Guids, so a caller that swaps currentSessionToken and eventSessionToken
        /// gets no compile or cast error; the service simply receives each in the other's place.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitPositionsWithToken(System.Guid currentSessionToken, System.Guid eventSessionToken, PositionModel[] positions, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitPositionsWithToken(currentSessionToken, eventSessionToken, positions, callback, asyncState);
        }
        
        /// <summary>
        /// Ends in the same SubmitPositionsResponse type as SubmitPositionsWithDeviceIdentifier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubmitPositionsResponse IPositioningService.EndSubmitPositionsWithToken(System.IAsyncResult result) {
            return base.Channel.EndSubmitPositionsWithToken(result);
        }
        
        /// <summary>
        /// Indexes 0 and 1 both unbox to Guid, so an array in SubmitPositionsWithTokenAsync with
        /// the tokens swapped passes every cast here; index 2 is the PositionModel array.
        /// </summary>
        private System.IAsyncResult OnBeginSubmitPositionsWithToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid currentSessionToken = ((System.Guid)(inValues[0]));
            System.Guid eventSessionToken = ((System.Guid)(inValues[1]));
            PositionModel[] positions = ((PositionModel[])(inValues[2]));
            return ((IPositioningService)(this)).BeginSubmitPositionsWithToken(currentSessionToken, eventSessionToken, positions, callback, asyncState);
        }
        
        /// <summary>
        /// The SubmitPositionsResponse is carried as Results[0].
        /// </summary>
        private object[] OnEndSubmitPositionsWithToken(System.IAsyncResult result) {
            SubmitPositionsResponse retVal = ((IPositioningService)(this)).EndSubmitPositionsWithToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SubmitPositionsWithTokenCompleted on the captured context, or drops the reply
        /// when nobody listens.
        /// </summary>
        private void OnSubmitPositionsWithTokenCompleted(object state) {
            if ((this.SubmitPositionsWithTokenCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitPositionsWithTokenCompleted(this, new SubmitPositionsWithTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SubmitPositionsWithTokenAsync(System.Guid currentSessionToken, System.Guid eventSessionToken, PositionModel[] positions) {
            this.SubmitPositionsWithTokenAsync(currentSessionToken, eventSessionToken, positions, null);
        }
        
        /// <summary>
        /// Returns at once after queuing the call through InvokeAsync. Several submissions may be
        /// in flight together, and each is reported by its own raise of the event.
        /// </summary>
        public void SubmitPositionsWithTokenAsync(System.Guid currentSessionToken, System.Guid eventSessionToken, PositionModel[] positions, object userState) {
            if ((this.onBeginSubmitPositionsWithTokenDelegate == null)) {
                this.onBeginSubmitPositionsWithTokenDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginSubmitPositionsWithToken);
            }
            if ((this.onEndSubmitPositionsWithTokenDelegate == null)) {
                this.onEndSubmitPositionsWithTokenDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndSubmitPositionsWithToken);
            }
            if ((this.onSubmitPositionsWithTokenCompletedDelegate == null)) {
                this.onSubmitPositionsWithTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitPositionsWithTokenCompleted);
            }
            // The order currentSessionToken, eventSessionToken, positions must stay in step with
            // OnBeginSubmitPositionsWithToken.
            base.InvokeAsync(this.onBeginSubmitPositionsWithTokenDelegate, new object[] {
                        currentSessionToken,
                        eventSessionToken,
                        positions}, this.onEndSubmitPositionsWithTokenDelegate, this.onSubmitPositionsWithTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Like ValidateVehicle, SubmitPositionsCreateVehicle is reachable only through this
        /// interface Begin/End pair; no delegate fields, XxxAsync method or event exist for it
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitPositionsCreateVehicle(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitPositionsCreateVehicle(lstPositions, strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// Ends in an int unboxed from the channel's EndInvoke, the same return type as
        /// SubmitPositions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int IPositioningService.EndSubmitPositionsCreateVehicle(System.IAsyncResult result) {
            return base.Channel.EndSubmitPositionsCreateVehicle(result);
        }
        
        /// <summary>
        /// Five arguments, a DateTime followed by four strings, are forwarded unchanged with
        /// callback and asyncState.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitInspectionComment(System.DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitInspectionComment(dtCreated, strComment, strWeather, strRoadSurfaceCondition, strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// Ends in a bool unboxed from the channel's EndInvoke.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IPositioningService.EndSubmitInspectionComment(System.IAsyncResult result) {
            return base.Channel.EndSubmitInspectionComment(result);
        }
        
        /// <summary>
        /// The four string slots share a type, so a reordered array in SubmitInspectionCommentAsync
        /// would pass every cast. For example, putting strWeather before strComment sends the
        /// weather text as the comment. Only index 0, the DateTime, would catch a shift, with
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSubmitInspectionComment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime dtCreated = ((System.DateTime)(inValues[0]));
            string strComment = ((string)(inValues[1]));
            string strWeather = ((string)(inValues[2]));
            string strRoadSurfaceCondition = ((string)(inValues[3]));
            string strVehicleNumber = ((string)(inValues[4]));
            return ((IPositioningService)(this)).BeginSubmitInspectionComment(dtCreated, strComment, strWeather, strRoadSurfaceCondition, strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The bool result is boxed into Results[0].
        /// </summary>
        private object[] OnEndSubmitInspectionComment(System.IAsyncResult result) {
            bool retVal = ((IPositioningService)(this)).EndSubmitInspectionComment(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the untyped completion into SubmitInspectionCommentCompletedEventArgs when a
        /// handler is attached.
        /// </summary>
        private void OnSubmitInspectionCommentCompleted(object state) {
            if ((this.SubmitInspectionCommentCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitInspectionCommentCompleted(this, new SubmitInspectionCommentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// With a null user state, handlers attached for several comments cannot tell which call
        /// completed.
        /// </summary>
        public void SubmitInspectionCommentAsync(System.DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber) {
            this.SubmitInspectionCommentAsync(dtCreated, strComment, strWeather, strRoadSurfaceCondition, strVehicleNumber, null);
        }
        
        public void SubmitInspectionCommentAsync(System.DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber, object userState) {
            if ((this.onBeginSubmitInspectionCommentDelegate == null)) {
                this.onBeginSubmitInspectionCommentDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginSubmitInspectionComment);
            }
            if ((this.onEndSubmitInspectionCommentDelegate == null)) {
                this.onEndSubmitInspectionCommentDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndSubmitInspectionComment);
            }
            if ((this.onSubmitInspectionCommentCompletedDelegate == null)) {
                this.onSubmitInspectionCommentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitInspectionCommentCompleted);
            }
            // dtCreated, strComment, strWeather, strRoadSurfaceCondition, strVehicleNumber: this
            // is the order OnBeginSubmitInspectionComment expects at indexes 0 to 4.
            base.InvokeAsync(this.onBeginSubmitInspectionCommentDelegate, new object[] {
                        dtCreated,
                        strComment,
                        strWeather,
                        strRoadSurfaceCondition,
                        strVehicleNumber}, this.onEndSubmitInspectionCommentDelegate, this.onSubmitInspectionCommentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// iMaxPositionAgeMinutes goes out as given; the client neither checks nor converts it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetVehicleGroupPositions(string strVehicleNumber, int iMaxPositionAgeMinutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleGroupPositions(strVehicleNumber, iMaxPositionAgeMinutes, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the VehicleModel array from the channel's EndInvoke for the matching begin
        /// result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VehicleModel[] IPositioningService.EndGetVehicleGroupPositions(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleGroupPositions(result);
        }
        
        /// <summary>
        /// Index 1 is unboxed to int, which needs exactly an int in that slot.
        /// GetVehicleGroupPositionsAsync boxes its int parameter there; a boxed long would not
        /// pass.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleGroupPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strVehicleNumber = ((string)(inValues[0]));
            int iMaxPositionAgeMinutes = ((int)(inValues[1]));
            return ((IPositioningService)(this)).BeginGetVehicleGroupPositions(strVehicleNumber, iMaxPositionAgeMinutes, callback, asyncState);
        }
        
        /// <summary>
        /// The whole VehicleModel array travels as one element, Results[0], rather than being
        /// spread over the Results array.
        /// </summary>
        private object[] OnEndGetVehicleGroupPositions(System.IAsyncResult result) {
            VehicleModel[] retVal = ((IPositioningService)(this)).EndGetVehicleGroupPositions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleGroupPositionsCompleted(object state) {
            if ((this.GetVehicleGroupPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleGroupPositionsCompleted(this, new GetVehicleGroupPositionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleGroupPositionsAsync(string strVehicleNumber, int iMaxPositionAgeMinutes) {
            this.GetVehicleGroupPositionsAsync(strVehicleNumber, iMaxPositionAgeMinutes, null);
        }
        
        /// <summary>
        /// Builds the trio on first use, then queues the call with its two arguments and returns
        /// without waiting.
        /// </summary>
        public void GetVehicleGroupPositionsAsync(string strVehicleNumber, int iMaxPositionAgeMinutes, object userState) {
            if ((this.onBeginGetVehicleGroupPositionsDelegate == null)) {
                this.onBeginGetVehicleGroupPositionsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetVehicleGroupPositions);
            }
            if ((this.onEndGetVehicleGroupPositionsDelegate == null)) {
                this.onEndGetVehicleGroupPositionsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetVehicleGroupPositions);
            }
            if ((this.onGetVehicleGroupPositionsCompletedDelegate == null)) {
                this.onGetVehicleGroupPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleGroupPositionsCompleted);
            }
            // strVehicleNumber then iMaxPositionAgeMinutes: the order
            // OnBeginGetVehicleGroupPositions reads.
            base.InvokeAsync(this.onBeginGetVehicleGroupPositionsDelegate, new object[] {
                        strVehicleNumber,
                        iMaxPositionAgeMinutes}, this.onEndGetVehicleGroupPositionsDelegate, this.onGetVehicleGroupPositionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Here the vehicle number comes first and the model second. That is the reverse of
        /// SubmitPositions and SubmitDeviations, which take their array before the vehicle number.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginRegisterMaterialLoad(string strVehicleNumber, MaterialLoadModel materialLoad, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterMaterialLoad(strVehicleNumber, materialLoad, callback, asyncState);
        }
        
        /// <summary>
        /// Ends in a bool unboxed from the channel's EndInvoke.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IPositioningService.EndRegisterMaterialLoad(System.IAsyncResult result) {
            return base.Channel.EndRegisterMaterialLoad(result);
        }
        
        /// <summary>
        /// Index 0 is the vehicle number and 1 the MaterialLoadModel. The reference cast of index 1
        /// lets null through but throws InvalidCastException for any other type.
        /// </summary>
        private System.IAsyncResult OnBeginRegisterMaterialLoad(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strVehicleNumber = ((string)(inValues[0]));
            MaterialLoadModel materialLoad = ((MaterialLoadModel)(inValues[1]));
            return ((IPositioningService)(this)).BeginRegisterMaterialLoad(strVehicleNumber, materialLoad, callback, asyncState);
        }
        
        /// <summary>
        /// The bool result is boxed into Results[0] for RegisterMaterialLoadCompleted.
        /// </summary>
        private object[] OnEndRegisterMaterialLoad(System.IAsyncResult result) {
            bool retVal = ((IPositioningService)(this)).EndRegisterMaterialLoad(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterMaterialLoadCompleted(object state) {
            if ((this.RegisterMaterialLoadCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterMaterialLoadCompleted(this, new RegisterMaterialLoadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterMaterialLoadAsync(string strVehicleNumber, MaterialLoadModel materialLoad) {
            this.RegisterMaterialLoadAsync(strVehicleNumber, materialLoad, null);
        }
        
        /// <summary>
        /// Returns before the reply arrives; success or failure is known only when
        /// RegisterMaterialLoadCompleted fires.
        /// </summary>
        public void RegisterMaterialLoadAsync(string strVehicleNumber, MaterialLoadModel materialLoad, object userState) {
            if ((this.onBeginRegisterMaterialLoadDelegate == null)) {
                this.onBeginRegisterMaterialLoadDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginRegisterMaterialLoad);
            }
            if ((this.onEndRegisterMaterialLoadDelegate == null)) {
                this.onEndRegisterMaterialLoadDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndRegisterMaterialLoad);
            }
            if ((this.onRegisterMaterialLoadCompletedDelegate == null)) {
                this.onRegisterMaterialLoadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterMaterialLoadCompleted);
            }
            // strVehicleNumber then materialLoad, matching the indexes OnBeginRegisterMaterialLoad
            // reads.
            base.InvokeAsync(this.onBeginRegisterMaterialLoadDelegate, new object[] {
                        strVehicleNumber,
                        materialLoad}, this.onEndRegisterMaterialLoadDelegate, this.onRegisterMaterialLoadCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A single-argument query whose reply is a LocoButton array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetVehicleStatusesByVehicleNumber(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleStatusesByVehicleNumber(strVehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocoButton[] IPositioningService.EndGetVehicleStatusesByVehicleNumber(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleStatusesByVehicleNumber(result);
        }
        
        /// <summary>
        /// Only index 0 is read; the array built in GetVehicleStatusesByVehicleNumberAsync holds
        /// just the vehicle number.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleStatusesByVehicleNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strVehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetVehicleStatusesByVehicleNumber(strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The LocoButton array travels as Results[0].
        /// </summary>
        private object[] OnEndGetVehicleStatusesByVehicleNumber(System.IAsyncResult result) {
            LocoButton[] retVal = ((IPositioningService)(this)).EndGetVehicleStatusesByVehicleNumber(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleStatusesByVehicleNumberCompleted(object state) {
            if ((this.GetVehicleStatusesByVehicleNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleStatusesByVehicleNumberCompleted(this, new GetVehicleStatusesByVehicleNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleStatusesByVehicleNumberAsync(string strVehicleNumber) {
            this.GetVehicleStatusesByVehicleNumberAsync(strVehicleNumber, null);
        }
        
        /// <summary>
        /// Builds the trio on first use and queues the call; the reply comes only through
        /// GetVehicleStatusesByVehicleNumberCompleted.
        /// </summary>
        public void GetVehicleStatusesByVehicleNumberAsync(string strVehicleNumber, object userState) {
            if ((this.onBeginGetVehicleStatusesByVehicleNumberDelegate == null)) {
                this.onBeginGetVehicleStatusesByVehicleNumberDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetVehicleStatusesByVehicleNumber);
            }
            if ((this.onEndGetVehicleStatusesByVehicleNumberDelegate == null)) {
                this.onEndGetVehicleStatusesByVehicleNumberDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetVehicleStatusesByVehicleNumber);
            }
            if ((this.onGetVehicleStatusesByVehicleNumberCompletedDelegate == null)) {
                this.onGetVehicleStatusesByVehicleNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleStatusesByVehicleNumberCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleStatusesByVehicleNumberDelegate, new object[] {
                        strVehicleNumber}, this.onEndGetVehicleStatusesByVehicleNumberDelegate, this.onGetVehicleStatusesByVehicleNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Another single-argument query. Its reply is an array of VehicleStatusButtonGroupModel
        /// rather than the LocoButton array of GetVehicleStatusesByVehicleNumber.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetVehicleStatusButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleStatusButtonsForVehicle(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VehicleStatusButtonGroupModel[] IPositioningService.EndGetVehicleStatusButtonsForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleStatusButtonsForVehicle(result);
        }
        
        /// <summary>
        /// Reads the vehicle number from index 0 only.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleStatusButtonsForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetVehicleStatusButtonsForVehicle(vehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The VehicleStatusButtonGroupModel array is wrapped as Results[0].
        /// </summary>
        private object[] OnEndGetVehicleStatusButtonsForVehicle(System.IAsyncResult result) {
            VehicleStatusButtonGroupModel[] retVal = ((IPositioningService)(this)).EndGetVehicleStatusButtonsForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleStatusButtonsForVehicleCompleted(object state) {
            if ((this.GetVehicleStatusButtonsForVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleStatusButtonsForVehicleCompleted(this, new GetVehicleStatusButtonsForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleStatusButtonsForVehicleAsync(string vehicleNumber) {
            this.GetVehicleStatusButtonsForVehicleAsync(vehicleNumber, null);
        }
        
        /// <summary>
        /// Queues the call through InvokeAsync and returns. A second call made before the first
        /// completes raises the same event twice, once per call.
        /// </summary>
        public void GetVehicleStatusButtonsForVehicleAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetVehicleStatusButtonsForVehicleDelegate == null)) {
                this.onBeginGetVehicleStatusButtonsForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetVehicleStatusButtonsForVehicle);
            }
            if ((this.onEndGetVehicleStatusButtonsForVehicleDelegate == null)) {
                this.onEndGetVehicleStatusButtonsForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetVehicleStatusButtonsForVehicle);
            }
            if ((this.onGetVehicleStatusButtonsForVehicleCompletedDelegate == null)) {
                this.onGetVehicleStatusButtonsForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleStatusButtonsForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleStatusButtonsForVehicleDelegate, new object[] {
                        vehicleNumber}, this.onEndGetVehicleStatusButtonsForVehicleDelegate, this.onGetVehicleStatusButtonsForVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Replies with an array of IOStatusModel. Compare GetIOStatusesForVehicle, which takes the
        /// same argument and replies with one IOStatusesModel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetVehicleIOStatuses(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleIOStatuses(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IOStatusModel[] IPositioningService.EndGetVehicleIOStatuses(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleIOStatuses(result);
        }
        
        /// <summary>
        /// Only index 0, the vehicle number, is read.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleIOStatuses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetVehicleIOStatuses(vehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The IOStatusModel array becomes Results[0].
        /// </summary>
        private object[] OnEndGetVehicleIOStatuses(System.IAsyncResult result) {
            IOStatusModel[] retVal = ((IPositioningService)(this)).EndGetVehicleIOStatuses(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleIOStatusesCompleted(object state) {
            if ((this.GetVehicleIOStatusesCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleIOStatusesCompleted(this, new GetVehicleIOStatusesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleIOStatusesAsync(string vehicleNumber) {
            this.GetVehicleIOStatusesAsync(vehicleNumber, null);
        }
        
        /// <summary>
        /// Same lazy setup as the other operations, then a one-element argument array to
        /// InvokeAsync.
        /// </summary>
        public void GetVehicleIOStatusesAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetVehicleIOStatusesDelegate == null)) {
                this.onBeginGetVehicleIOStatusesDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetVehicleIOStatuses);
            }
            if ((this.onEndGetVehicleIOStatusesDelegate == null)) {
                this.onEndGetVehicleIOStatusesDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetVehicleIOStatuses);
            }
            if ((this.onGetVehicleIOStatusesCompletedDelegate == null)) {
                this.onGetVehicleIOStatusesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleIOStatusesCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleIOStatusesDelegate, new object[] {
                        vehicleNumber}, this.onEndGetVehicleIOStatusesDelegate, this.onGetVehicleIOStatusesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same single string argument as GetVehicleIOStatuses, but the reply is one
        /// IOStatusesModel object instead of an array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetIOStatusesForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIOStatusesForVehicle(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IOStatusesModel IPositioningService.EndGetIOStatusesForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetIOStatusesForVehicle(result);
        }
        
        /// <summary>
        /// Reads index 0 as the vehicle number.
        /// </summary>
        private System.IAsyncResult OnBeginGetIOStatusesForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetIOStatusesForVehicle(vehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The single IOStatusesModel is wrapped as Results[0].
        /// </summary>
        private object[] OnEndGetIOStatusesForVehicle(System.IAsyncResult result) {
            IOStatusesModel retVal = ((IPositioningService)(this)).EndGetIOStatusesForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts to GetIOStatusesForVehicleCompletedEventArgs only when a handler is attached.
        /// </summary>
        private void OnGetIOStatusesForVehicleCompleted(object state) {
            if ((this.GetIOStatusesForVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIOStatusesForVehicleCompleted(this, new GetIOStatusesForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetIOStatusesForVehicleAsync(string vehicleNumber) {
            this.GetIOStatusesForVehicleAsync(vehicleNumber, null);
        }
        
        /// <summary>
        /// Queues the call and returns; the IOStatusesModel arrives only through
        /// GetIOStatusesForVehicleCompleted.
        /// </summary>
        public void GetIOStatusesForVehicleAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetIOStatusesForVehicleDelegate == null)) {
                this.onBeginGetIOStatusesForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetIOStatusesForVehicle);
            }
            if ((this.onEndGetIOStatusesForVehicleDelegate == null)) {
                this.onEndGetIOStatusesForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetIOStatusesForVehicle);
            }
            if ((this.onGetIOStatusesForVehicleCompletedDelegate == null)) {
                this.onGetIOStatusesForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIOStatusesForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetIOStatusesForVehicleDelegate, new object[] {
                        vehicleNumber}, this.onEndGetIOStatusesForVehicleDelegate, this.onGetIOStatusesForVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Keyed by vehicle number like the status queries; the reply is a
        /// HandlingOfficerGroupSetting array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetHandlingOfficerGroupSettings(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHandlingOfficerGroupSettings(strVehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HandlingOfficerGroupSetting[] IPositioningService.EndGetHandlingOfficerGroupSettings(System.IAsyncResult result) {
            return base.Channel.EndGetHandlingOfficerGroupSettings(result);
        }
        
        /// <summary>
        /// Index 0 is the only argument, the vehicle number.
        /// </summary>
        private System.IAsyncResult OnBeginGetHandlingOfficerGroupSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strVehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetHandlingOfficerGroupSettings(strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The HandlingOfficerGroupSetting array travels as Results[0].
        /// </summary>
        private object[] OnEndGetHandlingOfficerGroupSettings(System.IAsyncResult result) {
            HandlingOfficerGroupSetting[] retVal = ((IPositioningService)(this)).EndGetHandlingOfficerGroupSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHandlingOfficerGroupSettingsCompleted(object state) {
            if ((this.GetHandlingOfficerGroupSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHandlingOfficerGroupSettingsCompleted(this, new GetHandlingOfficerGroupSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHandlingOfficerGroupSettingsAsync(string strVehicleNumber) {
            this.GetHandlingOfficerGroupSettingsAsync(strVehicleNumber, null);
        }
        
        /// <summary>
        /// Builds the trio on first use and queues the call; no result is returned here.
        /// </summary>
        public void GetHandlingOfficerGroupSettingsAsync(string strVehicleNumber, object userState) {
            if ((this.onBeginGetHandlingOfficerGroupSettingsDelegate == null)) {
                this.onBeginGetHandlingOfficerGroupSettingsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetHandlingOfficerGroupSettings);
            }
            if ((this.onEndGetHandlingOfficerGroupSettingsDelegate == null)) {
                this.onEndGetHandlingOfficerGroupSettingsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetHandlingOfficerGroupSettings);
            }
            if ((this.onGetHandlingOfficerGroupSettingsCompletedDelegate == null)) {
                this.onGetHandlingOfficerGroupSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHandlingOfficerGroupSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetHandlingOfficerGroupSettingsDelegate, new object[] {
                        strVehicleNumber}, this.onEndGetHandlingOfficerGroupSettingsDelegate, this.onGetHandlingOfficerGroupSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Array first and vehicle number second, like SubmitPositions; the reply is a bool.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginSubmitDeviations(DeviationModel[] deviations, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubmitDeviations(deviations, strVehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IPositioningService.EndSubmitDeviations(System.IAsyncResult result) {
            return base.Channel.EndSubmitDeviations(result);
        }
        
        /// <summary>
        /// Index 0 must be the DeviationModel array and 1 the vehicle number; a string at index 0
        /// would fail the array cast.
        /// </summary>
        private System.IAsyncResult OnBeginSubmitDeviations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeviationModel[] deviations = ((DeviationModel[])(inValues[0]));
            string strVehicleNumber = ((string)(inValues[1]));
            return ((IPositioningService)(this)).BeginSubmitDeviations(deviations, strVehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into Results[0] for SubmitDeviationsCompleted.
        /// </summary>
        private object[] OnEndSubmitDeviations(System.IAsyncResult result) {
            bool retVal = ((IPositioningService)(this)).EndSubmitDeviations(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSubmitDeviationsCompleted(object state) {
            if ((this.SubmitDeviationsCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.SubmitDeviationsCompleted(this, new SubmitDeviationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SubmitDeviationsAsync(DeviationModel[] deviations, string strVehicleNumber) {
            this.SubmitDeviationsAsync(deviations, strVehicleNumber, null);
        }
        
        /// <summary>
        /// Returns before the deviations reach the service; SubmitDeviationsCompleted reports the
        /// bool or the error.
        /// </summary>
        public void SubmitDeviationsAsync(DeviationModel[] deviations, string strVehicleNumber, object userState) {
            if ((this.onBeginSubmitDeviationsDelegate == null)) {
                this.onBeginSubmitDeviationsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginSubmitDeviations);
            }
            if ((this.onEndSubmitDeviationsDelegate == null)) {
                this.onEndSubmitDeviationsDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndSubmitDeviations);
            }
            if ((this.onSubmitDeviationsCompletedDelegate == null)) {
                this.onSubmitDeviationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubmitDeviationsCompleted);
            }
            // deviations then strVehicleNumber: the order OnBeginSubmitDeviations reads back.
            base.InvokeAsync(this.onBeginSubmitDeviationsDelegate, new object[] {
                        deviations,
                        strVehicleNumber}, this.onEndSubmitDeviationsDelegate, this.onSubmitDeviationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// One call that replies with a GetVehicleStatusesAndButtonsForVehicleResponse object,
        /// instead of the arrays that the separate status and button queries return.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IPositioningService.BeginGetVehicleStatusesAndButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleStatusesAndButtonsForVehicle(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVehicleStatusesAndButtonsForVehicleResponse IPositioningService.EndGetVehicleStatusesAndButtonsForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleStatusesAndButtonsForVehicle(result);
        }
        
        /// <summary>
        /// Reads the vehicle number from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetVehicleStatusesAndButtonsForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((IPositioningService)(this)).BeginGetVehicleStatusesAndButtonsForVehicle(vehicleNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The response object becomes Results[0].
        /// </summary>
        private object[] OnEndGetVehicleStatusesAndButtonsForVehicle(System.IAsyncResult result) {
            GetVehicleStatusesAndButtonsForVehicleResponse retVal = ((IPositioningService)(this)).EndGetVehicleStatusesAndButtonsForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetVehicleStatusesAndButtonsForVehicleCompleted on the captured context when a
        /// handler is attached.
        /// </summary>
        private void OnGetVehicleStatusesAndButtonsForVehicleCompleted(object state) {
            if ((this.GetVehicleStatusesAndButtonsForVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IPositioningService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleStatusesAndButtonsForVehicleCompleted(this, new GetVehicleStatusesAndButtonsForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleStatusesAndButtonsForVehicleAsync(string vehicleNumber) {
            this.GetVehicleStatusesAndButtonsForVehicleAsync(vehicleNumber, null);
        }
        
        /// <summary>
        /// Last of the event-based wrappers, with the same lazy setup and queuing as the others.
        /// </summary>
        public void GetVehicleStatusesAndButtonsForVehicleAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetVehicleStatusesAndButtonsForVehicleDelegate == null)) {
                this.onBeginGetVehicleStatusesAndButtonsForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.BeginOperationDelegate(this.OnBeginGetVehicleStatusesAndButtonsForVehicle);
            }
            if ((this.onEndGetVehicleStatusesAndButtonsForVehicleDelegate == null)) {
                this.onEndGetVehicleStatusesAndButtonsForVehicleDelegate = new System.ServiceModel.ClientBase<IPositioningService>.EndOperationDelegate(this.OnEndGetVehicleStatusesAndButtonsForVehicle);
            }
            if ((this.onGetVehicleStatusesAndButtonsForVehicleCompletedDelegate == null)) {
                this.onGetVehicleStatusesAndButtonsForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleStatusesAndButtonsForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleStatusesAndButtonsForVehicleDelegate, new object[] {
                        vehicleNumber}, this.onEndGetVehicleStatusesAndButtonsForVehicleDelegate, this.onGetVehicleStatusesAndButtonsForVehicleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// ClientBase obtains the object behind base.Channel from this override, so each explicit
        /// Begin/End member above ends in the nested PositioningServiceClientChannel.
        /// </summary>
        protected override IPositioningService CreateChannel() {
            return new PositioningServiceClientChannel(this);
        }
        
        /// <summary>
        /// Turns each contract method into ChannelBase.BeginInvoke and EndInvoke calls that name
        /// the operation and pass its arguments as an object array. The name string is the
        /// interface method name without its Begin or End prefix. A misspelt name compiles and
        /// fails only when the call is made.
        /// </summary>
        private class PositioningServiceClientChannel : System.ServiceModel.ClientBase<IPositioningService>.ChannelBase<IPositioningService>, IPositioningService {
            
            /// <summary>
            /// Hands the client to ChannelBase so that BeginInvoke and EndInvoke run over the
            /// client's binding, address and inner channel.
            /// </summary>
            public PositioningServiceClientChannel(System.ServiceModel.ClientBase<IPositioningService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Arguments fill the array in parameter order, three slots for three parameters.
            /// </summary>
            public System.IAsyncResult BeginAuthenticateVehicle(System.Guid deviceIdentifier, string strVehicleNumber, bool forceLogin, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = deviceIdentifier;
                _args[1] = strVehicleNumber;
                _args[2] = forceLogin;
                // callback and asyncState pass through unchanged; on the event path they come from
                // InvokeAsync. The returned IAsyncResult is what EndAuthenticateVehicle needs.
                System.IAsyncResult _result = base.BeginInvoke("AuthenticateVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The empty array is the slot for out and ref values, of which AuthenticateVehicle has
            /// none. EndInvoke returns object, which is cast here to the response type.
            /// </summary>
            public AuthenticateVehicleResponse EndAuthenticateVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                AuthenticateVehicleResponse _result = ((AuthenticateVehicleResponse)(base.EndInvoke("AuthenticateVehicle", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One slot for the one parameter; the array length follows the operation's parameter
            /// count.
            /// </summary>
            public System.IAsyncResult BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("ValidateVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the EndInvoke result to VehicleModel. Since ValidateVehicle has no event-based
            /// wrapper, this pair serves only callers that use the interface directly.
            /// </summary>
            public VehicleModel EndValidateVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                VehicleModel _result = ((VehicleModel)(base.EndInvoke("ValidateVehicle", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// positions, deviceIdentifier and vehicleNumber go into slots 0 to 2 in that order.
            /// </summary>
            public System.IAsyncResult BeginSubmitPositionsWithDeviceIdentifier(PositionModel[] positions, System.Guid deviceIdentifier, string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = positions;
                _args[1] = deviceIdentifier;
                _args[2] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("SubmitPositionsWithDeviceIdentifier", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// No out or ref values, so the array is empty again; the result is cast to
            /// SubmitPositionsResponse.
            /// </summary>
            public SubmitPositionsResponse EndSubmitPositionsWithDeviceIdentifier(System.IAsyncResult result) {
                object[] _args = new object[0];
                SubmitPositionsResponse _result = ((SubmitPositionsResponse)(base.EndInvoke("SubmitPositionsWithDeviceIdentifier", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Two slots: the positions array, then the vehicle number.
            /// </summary>
            public System.IAsyncResult BeginSubmitPositions(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = lstPositions;
                _args[1] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("SubmitPositions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// EndInvoke hands back a boxed int, which this cast unboxes.
            /// </summary>
            public int EndSubmitPositions(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("SubmitPositions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The two Guid tokens come first, then the positions; their order must follow the
            /// contract's parameter order.
            /// </summary>
            public System.IAsyncResult BeginSubmitPositionsWithToken(System.Guid currentSessionToken, System.Guid eventSessionToken, PositionModel[] positions, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = currentSessionToken;
                _args[1] = eventSessionToken;
                _args[2] = positions;
                System.IAsyncResult _result = base.BeginInvoke("SubmitPositionsWithToken", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Cast to SubmitPositionsResponse, the same reply type as
            /// SubmitPositionsWithDeviceIdentifier.
            /// </summary>
            public SubmitPositionsResponse EndSubmitPositionsWithToken(System.IAsyncResult result) {
                object[] _args = new object[0];
                SubmitPositionsResponse _result = ((SubmitPositionsResponse)(base.EndInvoke("SubmitPositionsWithToken", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same two slots as SubmitPositions, sent under the operation name
            /// SubmitPositionsCreateVehicle.
            /// </summary>
            public System.IAsyncResult BeginSubmitPositionsCreateVehicle(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = lstPositions;
                _args[1] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("SubmitPositionsCreateVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes an int, like EndSubmitPositions.
            /// </summary>
            public int EndSubmitPositionsCreateVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("SubmitPositionsCreateVehicle", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Five slots in parameter order: the DateTime, then the comment, weather, road surface
            /// condition and vehicle number strings.
            /// </summary>
            public System.IAsyncResult BeginSubmitInspectionComment(System.DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = dtCreated;
                _args[1] = strComment;
                _args[2] = strWeather;
                _args[3] = strRoadSurfaceCondition;
                _args[4] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("SubmitInspectionComment", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the bool result of SubmitInspectionComment.
            /// </summary>
            public bool EndSubmitInspectionComment(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("SubmitInspectionComment", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// iMaxPositionAgeMinutes is boxed into slot 1 beside the vehicle number.
            /// </summary>
            public System.IAsyncResult BeginGetVehicleGroupPositions(string strVehicleNumber, int iMaxPositionAgeMinutes, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = strVehicleNumber;
                _args[1] = iMaxPositionAgeMinutes;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleGroupPositions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to a VehicleModel array.
            /// </summary>
            public VehicleModel[] EndGetVehicleGroupPositions(System.IAsyncResult result) {
                object[] _args = new object[0];
                VehicleModel[] _result = ((VehicleModel[])(base.EndInvoke("GetVehicleGroupPositions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Vehicle number in slot 0, MaterialLoadModel in slot 1.
            /// </summary>
            public System.IAsyncResult BeginRegisterMaterialLoad(string strVehicleNumber, MaterialLoadModel materialLoad, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = strVehicleNumber;
                _args[1] = materialLoad;
                System.IAsyncResult _result = base.BeginInvoke("RegisterMaterialLoad", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the bool result of RegisterMaterialLoad.
            /// </summary>
            public bool EndRegisterMaterialLoad(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("RegisterMaterialLoad", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// A single slot holding the vehicle number.
            /// </summary>
            public System.IAsyncResult BeginGetVehicleStatusesByVehicleNumber(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleStatusesByVehicleNumber", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to a LocoButton array.
            /// </summary>
            public LocoButton[] EndGetVehicleStatusesByVehicleNumber(System.IAsyncResult result) {
                object[] _args = new object[0];
                LocoButton[] _result = ((LocoButton[])(base.EndInvoke("GetVehicleStatusesByVehicleNumber", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// A single slot for vehicleNumber.
            /// </summary>
            public System.IAsyncResult BeginGetVehicleStatusButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleStatusButtonsForVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to a VehicleStatusButtonGroupModel array.
            /// </summary>
            public VehicleStatusButtonGroupModel[] EndGetVehicleStatusButtonsForVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                VehicleStatusButtonGroupModel[] _result = ((VehicleStatusButtonGroupModel[])(base.EndInvoke("GetVehicleStatusButtonsForVehicle", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Operation name GetVehicleIOStatuses, with a single vehicle-number slot.
            /// </summary>
            public System.IAsyncResult BeginGetVehicleIOStatuses(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleIOStatuses", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to an IOStatusModel array.
            /// </summary>
            public IOStatusModel[] EndGetVehicleIOStatuses(System.IAsyncResult result) {
                object[] _args = new object[0];
                IOStatusModel[] _result = ((IOStatusModel[])(base.EndInvoke("GetVehicleIOStatuses", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same argument as GetVehicleIOStatuses but a different operation name,
            /// GetIOStatusesForVehicle.
            /// </summary>
            public System.IAsyncResult BeginGetIOStatusesForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetIOStatusesForVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to a single IOStatusesModel.
            /// </summary>
            public IOStatusesModel EndGetIOStatusesForVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                IOStatusesModel _result = ((IOStatusesModel)(base.EndInvoke("GetIOStatusesForVehicle", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One slot for strVehicleNumber.
            /// </summary>
            public System.IAsyncResult BeginGetHandlingOfficerGroupSettings(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetHandlingOfficerGroupSettings", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to a HandlingOfficerGroupSetting array.
            /// </summary>
            public HandlingOfficerGroupSetting[] EndGetHandlingOfficerGroupSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                HandlingOfficerGroupSetting[] _result = ((HandlingOfficerGroupSetting[])(base.EndInvoke("GetHandlingOfficerGroupSettings", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Deviations array in slot 0, vehicle number in slot 1.
            /// </summary>
            public System.IAsyncResult BeginSubmitDeviations(DeviationModel[] deviations, string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = deviations;
                _args[1] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("SubmitDeviations", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes the bool result of SubmitDeviations.
            /// </summary>
            public bool EndSubmitDeviations(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("SubmitDeviations", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// A single vehicle-number slot under the operation name
            /// GetVehicleStatusesAndButtonsForVehicle.
            /// </summary>
            public System.IAsyncResult BeginGetVehicleStatusesAndButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleStatusesAndButtonsForVehicle", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the result to GetVehicleStatusesAndButtonsForVehicleResponse, closing the last
            /// of the sixteen operation pairs this channel maps.
            /// </summary>
            public GetVehicleStatusesAndButtonsForVehicleResponse EndGetVehicleStatusesAndButtonsForVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetVehicleStatusesAndButtonsForVehicleResponse _result = ((GetVehicleStatusesAndButtonsForVehicleResponse)(base.EndInvoke("GetVehicleStatusesAndButtonsForVehicle", _args, result)));
                return _result;
            }
        }
    }
}
