/*
 * Hands the outcome of the position service's asynchronous operations to their completion
 * handlers. The generic base keeps the array of return values it is constructed with. Reading
 * Result first lets AsyncCompletedEventArgs throw for a failed or cancelled call, then casts the
 * first element to the operation's type. Each derived class only passes its arguments through and
 * fixes that type for one operation, so a SubmitPositions handler gets an int while a
 * SubmitPositionsWithToken handler gets a SubmitPositionsResponse. Handlers that check Error or
 * Cancelled before touching Result avoid the throw.
 */
namespace FenreTor.AppService.PositionServiceConsumer {
    
    
    /// <summary>
    /// Completion arguments of an operation: Result is the operation's return value (it throws the call's error, if any).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OperationCompletedEventArgs<TResult> : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Return values of the call as plain objects; only element 0 is ever read, and the array
        /// reference is kept as given, not copied.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Exception, cancelled flag and user state go to AsyncCompletedEventArgs, which exposes
        /// them as Error, Cancelled and UserState.
        /// </summary>
        public OperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TResult Result {
            get {
                // Throws a TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled, so nothing is cast from an
                // incomplete result.
                base.RaiseExceptionIfNecessary();
                // For value types such as int or bool, a null element throws
                // NullReferenceException on unboxing, while for array and response types it comes
                // back as null; an empty or null array throws before any cast.
                return ((TResult)(this.results[0]));
            }
        }
    }
    
    public class AuthenticateVehicleCompletedEventArgs : OperationCompletedEventArgs<AuthenticateVehicleResponse> {
        
        public AuthenticateVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class SubmitPositionsWithDeviceIdentifierCompletedEventArgs : OperationCompletedEventArgs<SubmitPositionsResponse> {
        
        public SubmitPositionsWithDeviceIdentifierCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Unlike the device-identifier and token variants, plain SubmitPositions completes with a bare
    /// int rather than a SubmitPositionsResponse.
    /// </summary>
    public class SubmitPositionsCompletedEventArgs : OperationCompletedEventArgs<int> {
        
        public SubmitPositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class SubmitPositionsWithTokenCompletedEventArgs : OperationCompletedEventArgs<SubmitPositionsResponse> {
        
        public SubmitPositionsWithTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class SubmitInspectionCommentCompletedEventArgs : OperationCompletedEventArgs<bool> {
        
        public SubmitInspectionCommentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetVehicleGroupPositionsCompletedEventArgs : OperationCompletedEventArgs<VehicleModel[]> {
        
        public GetVehicleGroupPositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class RegisterMaterialLoadCompletedEventArgs : OperationCompletedEventArgs<bool> {
        
        public RegisterMaterialLoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// This lookup carries LocoButton[], whereas the similar one below carries
    /// VehicleStatusButtonGroupModel[].
    /// </summary>
    public class GetVehicleStatusesByVehicleNumberCompletedEventArgs : OperationCompletedEventArgs<LocoButton[]> {
        
        public GetVehicleStatusesByVehicleNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetVehicleStatusButtonsForVehicleCompletedEventArgs : OperationCompletedEventArgs<VehicleStatusButtonGroupModel[]> {
        
        public GetVehicleStatusButtonsForVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetVehicleIOStatusesCompletedEventArgs : OperationCompletedEventArgs<IOStatusModel[]> {
        
        public GetVehicleIOStatusesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// GetIOStatusesForVehicle yields a single IOStatusesModel, whereas GetVehicleIOStatuses above
    /// yields an array of IOStatusModel.
    /// </summary>
    public class GetIOStatusesForVehicleCompletedEventArgs : OperationCompletedEventArgs<IOStatusesModel> {
        
        public GetIOStatusesForVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetHandlingOfficerGroupSettingsCompletedEventArgs : OperationCompletedEventArgs<HandlingOfficerGroupSetting[]> {
        
        public GetHandlingOfficerGroupSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class SubmitDeviationsCompletedEventArgs : OperationCompletedEventArgs<bool> {
        
        public SubmitDeviationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// The combined status-and-buttons lookup completes with one response object rather than an
    /// array.
    /// </summary>
    public class GetVehicleStatusesAndButtonsForVehicleCompletedEventArgs : OperationCompletedEventArgs<GetVehicleStatusesAndButtonsForVehicleResponse> {
        
        public GetVehicleStatusesAndButtonsForVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
}
