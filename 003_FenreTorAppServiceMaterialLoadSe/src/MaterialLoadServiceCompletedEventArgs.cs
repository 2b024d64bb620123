/*
 * Gives each service operation's asynchronous completion a typed result. A generic base keeps the
 * raw results array and exposes its first element as TResult, and each subclass only fixes TResult
 * to the matching response or model type. Reading Result first calls RaiseExceptionIfNecessary, so
 * handlers should check Error or Cancelled before touching it.
 */
namespace FenreTor.AppService.MaterialLoadServiceConsumer {
    
    
    /// <summary>
    /// Completion arguments of an operation: Result is the operation's return value (it throws the call's error, if any).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OperationCompletedEventArgs<TResult> : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw values of the call, kept as the reference that was passed in. Only element 0 is ever
        /// read.
        /// </summary>
        private object[] results;
        
        public OperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TResult Result {
            get {
                // Throws on cancellation as well as on an error.
                base.RaiseExceptionIfNecessary();
                // This is a plain cast, not a conversion. A null or empty array throws, and
                // element 0 of the wrong type gives InvalidCastException. A null element comes
                // back as null, since every TResult used here is a reference type.
                return ((TResult)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// VehicleModel does not derive from AppServiceResponse, so it has no Status; a failure shows
    /// only through Error.
    /// </summary>
    public class ValidateVehicleCompletedEventArgs : OperationCompletedEventArgs<VehicleModel> {
        
        public ValidateVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// VisibleProjectsResponse derives from AppServiceResponse, so besides Projects, Result also
    /// carries a Status with Code and Message.
    /// </summary>
    public class GetVisibleProjectsCompletedEventArgs : OperationCompletedEventArgs<VisibleProjectsResponse> {
        
        public GetVisibleProjectsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class StartMaterialLoadCompletedEventArgs : OperationCompletedEventArgs<MaterialLoadResponse> {
        
        public StartMaterialLoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class FinishMaterialLoadCompletedEventArgs : OperationCompletedEventArgs<FinishMaterialLoadResponse> {
        
        public FinishMaterialLoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class StartAndFinishMaterialLoadsCompletedEventArgs : OperationCompletedEventArgs<MaterialLoggingResponse> {
        
        public StartAndFinishMaterialLoadsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Result is a bare array with no Status, so Error is the only failure signal.
    /// </summary>
    public class GetVehicleGroupPositionsAndProximityInfoCompletedEventArgs : OperationCompletedEventArgs<VehicleProximityInfo[]> {
        
        public GetVehicleGroupPositionsAndProximityInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class ProjectChangeCompletedEventArgs : OperationCompletedEventArgs<ProjectChangeResponse> {
        
        public ProjectChangeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// The distributors come back as DepotModel entries, the same type the depots use, with Id
    /// holding the vehicle id.
    /// </summary>
    public class GetVisibleDistributorsForVehicleCompletedEventArgs : OperationCompletedEventArgs<VisibleDistributorsResponse> {
        
        public GetVisibleDistributorsForVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetVisibleDepotsForVehicleCompletedEventArgs : OperationCompletedEventArgs<VisibleDepotsResponse> {
        
        public GetVisibleDepotsForVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public class GetAccumulatedMaterialUnloadedAtVehicleCompletedEventArgs : OperationCompletedEventArgs<AccumulatedMaterialResponse> {
        
        public GetAccumulatedMaterialUnloadedAtVehicleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    /// <summary>
    /// Like the proximity result, this is a bare array without a Status.
    /// </summary>
    public class GetCloseRoadsCompletedEventArgs : OperationCompletedEventArgs<RoadLinkModel[]> {
        
        public GetCloseRoadsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
}
