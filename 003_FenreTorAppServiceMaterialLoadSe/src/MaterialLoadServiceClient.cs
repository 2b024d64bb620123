namespace FenreTor.AppService.MaterialLoadServiceConsumer {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MaterialLoadServiceClient : System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>, FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService {
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginValidateVehicleDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndValidateVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onValidateVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetVisibleProjectsDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetVisibleProjectsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVisibleProjectsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginStartMaterialLoadDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndStartMaterialLoadDelegate;
        
        private System.Threading.SendOrPostCallback onStartMaterialLoadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginFinishMaterialLoadDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndFinishMaterialLoadDelegate;
        
        private System.Threading.SendOrPostCallback onFinishMaterialLoadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginStartAndFinishMaterialLoadsDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndStartAndFinishMaterialLoadsDelegate;
        
        private System.Threading.SendOrPostCallback onStartAndFinishMaterialLoadsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetVehicleGroupPositionsAndProximityInfoDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetVehicleGroupPositionsAndProximityInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetVehicleGroupPositionsAndProximityInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginProjectChangeDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndProjectChangeDelegate;
        
        private System.Threading.SendOrPostCallback onProjectChangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetVisibleDistributorsForVehicleDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetVisibleDistributorsForVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetVisibleDistributorsForVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetVisibleDepotsForVehicleDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetVisibleDepotsForVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetVisibleDepotsForVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetAccumulatedMaterialUnloadedAtVehicleDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetAccumulatedMaterialUnloadedAtVehicleDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccumulatedMaterialUnloadedAtVehicleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginGetCloseRoadsDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndGetCloseRoadsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCloseRoadsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MaterialLoadServiceClient() {
        }
        
        public MaterialLoadServiceClient(string endpointConfigurationName) : 
                this() {
        }
        
        public MaterialLoadServiceClient(string endpointConfigurationName, string remoteAddress) : 
                this(endpointConfigurationName, new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        public MaterialLoadServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new System.ServiceModel.BasicHttpBinding(), remoteAddress) {
        }
        
        public MaterialLoadServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.ValidateVehicleCompletedEventArgs> ValidateVehicleCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleProjectsCompletedEventArgs> GetVisibleProjectsCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.StartMaterialLoadCompletedEventArgs> StartMaterialLoadCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadCompletedEventArgs> FinishMaterialLoadCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.StartAndFinishMaterialLoadsCompletedEventArgs> StartAndFinishMaterialLoadsCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetVehicleGroupPositionsAndProximityInfoCompletedEventArgs> GetVehicleGroupPositionsAndProximityInfoCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeCompletedEventArgs> ProjectChangeCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleDistributorsForVehicleCompletedEventArgs> GetVisibleDistributorsForVehicleCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleDepotsForVehicleCompletedEventArgs> GetVisibleDepotsForVehicleCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetAccumulatedMaterialUnloadedAtVehicleCompletedEventArgs> GetAccumulatedMaterialUnloadedAtVehicleCompleted;
        
        public event System.EventHandler<FenreTor.AppService.MaterialLoadServiceConsumer.GetCloseRoadsCompletedEventArgs> GetCloseRoadsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateVehicle(strVehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndValidateVehicle(System.IAsyncResult result) {
            return base.Channel.EndValidateVehicle(result);
        }
        
        private System.IAsyncResult OnBeginValidateVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strVehicleNumber = ((string)(inValues[0]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginValidateVehicle(strVehicleNumber, callback, asyncState);
        }
        
        private object[] OnEndValidateVehicle(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndValidateVehicle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateVehicleCompleted(object state) {
            if ((this.ValidateVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateVehicleCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.ValidateVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateVehicleAsync(string strVehicleNumber) {
            this.ValidateVehicleAsync(strVehicleNumber, null);
        }
        
        public void ValidateVehicleAsync(string strVehicleNumber, object userState) {
            if ((this.onBeginValidateVehicleDelegate == null)) {
                this.onBeginValidateVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginValidateVehicle);
            }
            if ((this.onEndValidateVehicleDelegate == null)) {
                this.onEndValidateVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndValidateVehicle);
            }
            if ((this.onValidateVehicleCompletedDelegate == null)) {
                this.onValidateVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginValidateVehicleDelegate, new object[] {
                        strVehicleNumber}, this.onEndValidateVehicleDelegate, this.onValidateVehicleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetVisibleProjects(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVisibleProjects(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetVisibleProjects(System.IAsyncResult result) {
            return base.Channel.EndGetVisibleProjects(result);
        }
        
        private System.IAsyncResult OnBeginGetVisibleProjects(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetVisibleProjects(vehicleNumber, callback, asyncState);
        }
        
        private object[] OnEndGetVisibleProjects(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetVisibleProjects(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVisibleProjectsCompleted(object state) {
            if ((this.GetVisibleProjectsCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVisibleProjectsCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleProjectsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVisibleProjectsAsync(string vehicleNumber) {
            this.GetVisibleProjectsAsync(vehicleNumber, null);
        }
        
        public void GetVisibleProjectsAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetVisibleProjectsDelegate == null)) {
                this.onBeginGetVisibleProjectsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetVisibleProjects);
            }
            if ((this.onEndGetVisibleProjectsDelegate == null)) {
                this.onEndGetVisibleProjectsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetVisibleProjects);
            }
            if ((this.onGetVisibleProjectsCompletedDelegate == null)) {
                this.onGetVisibleProjectsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVisibleProjectsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVisibleProjectsDelegate, new object[] {
                        vehicleNumber}, this.onEndGetVisibleProjectsDelegate, this.onGetVisibleProjectsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginStartMaterialLoad(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMaterialLoad(vehicleNumber, request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndStartMaterialLoad(System.IAsyncResult result) {
            return base.Channel.EndStartMaterialLoad(result);
        }
        
        private System.IAsyncResult OnBeginStartMaterialLoad(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest request = ((FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest)(inValues[1]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginStartMaterialLoad(vehicleNumber, request, callback, asyncState);
        }
        
        private object[] OnEndStartMaterialLoad(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndStartMaterialLoad(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartMaterialLoadCompleted(object state) {
            if ((this.StartMaterialLoadCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartMaterialLoadCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.StartMaterialLoadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartMaterialLoadAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest request) {
            this.StartMaterialLoadAsync(vehicleNumber, request, null);
        }
        
        public void StartMaterialLoadAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest request, object userState) {
            if ((this.onBeginStartMaterialLoadDelegate == null)) {
                this.onBeginStartMaterialLoadDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginStartMaterialLoad);
            }
            if ((this.onEndStartMaterialLoadDelegate == null)) {
                this.onEndStartMaterialLoadDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndStartMaterialLoad);
            }
            if ((this.onStartMaterialLoadCompletedDelegate == null)) {
                this.onStartMaterialLoadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMaterialLoadCompleted);
            }
            base.InvokeAsync(this.onBeginStartMaterialLoadDelegate, new object[] {
                        vehicleNumber,
                        request}, this.onEndStartMaterialLoadDelegate, this.onStartMaterialLoadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginFinishMaterialLoad(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFinishMaterialLoad(vehicleNumber, request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndFinishMaterialLoad(System.IAsyncResult result) {
            return base.Channel.EndFinishMaterialLoad(result);
        }
        
        private System.IAsyncResult OnBeginFinishMaterialLoad(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest request = ((FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest)(inValues[1]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginFinishMaterialLoad(vehicleNumber, request, callback, asyncState);
        }
        
        private object[] OnEndFinishMaterialLoad(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndFinishMaterialLoad(result);
            return new object[] {
                    retVal};
        }
        
        private void OnFinishMaterialLoadCompleted(object state) {
            if ((this.FinishMaterialLoadCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.FinishMaterialLoadCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void FinishMaterialLoadAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest request) {
            this.FinishMaterialLoadAsync(vehicleNumber, request, null);
        }
        
        public void FinishMaterialLoadAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest request, object userState) {
            if ((this.onBeginFinishMaterialLoadDelegate == null)) {
                this.onBeginFinishMaterialLoadDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginFinishMaterialLoad);
            }
            if ((this.onEndFinishMaterialLoadDelegate == null)) {
                this.onEndFinishMaterialLoadDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndFinishMaterialLoad);
            }
            if ((this.onFinishMaterialLoadCompletedDelegate == null)) {
                this.onFinishMaterialLoadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFinishMaterialLoadCompleted);
            }
            base.InvokeAsync(this.onBeginFinishMaterialLoadDelegate, new object[] {
                        vehicleNumber,
                        request}, this.onEndFinishMaterialLoadDelegate, this.onFinishMaterialLoadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginStartAndFinishMaterialLoads(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[] requests, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartAndFinishMaterialLoads(vehicleNumber, requests, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndStartAndFinishMaterialLoads(System.IAsyncResult result) {
            return base.Channel.EndStartAndFinishMaterialLoads(result);
        }
        
        private System.IAsyncResult OnBeginStartAndFinishMaterialLoads(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[] requests = ((FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[])(inValues[1]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginStartAndFinishMaterialLoads(vehicleNumber, requests, callback, asyncState);
        }
        
        private object[] OnEndStartAndFinishMaterialLoads(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndStartAndFinishMaterialLoads(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartAndFinishMaterialLoadsCompleted(object state) {
            if ((this.StartAndFinishMaterialLoadsCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartAndFinishMaterialLoadsCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.StartAndFinishMaterialLoadsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartAndFinishMaterialLoadsAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[] requests) {
            this.StartAndFinishMaterialLoadsAsync(vehicleNumber, requests, null);
        }
        
        public void StartAndFinishMaterialLoadsAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[] requests, object userState) {
            if ((this.onBeginStartAndFinishMaterialLoadsDelegate == null)) {
                this.onBeginStartAndFinishMaterialLoadsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginStartAndFinishMaterialLoads);
            }
            if ((this.onEndStartAndFinishMaterialLoadsDelegate == null)) {
                this.onEndStartAndFinishMaterialLoadsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndStartAndFinishMaterialLoads);
            }
            if ((this.onStartAndFinishMaterialLoadsCompletedDelegate == null)) {
                this.onStartAndFinishMaterialLoadsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartAndFinishMaterialLoadsCompleted);
            }
            base.InvokeAsync(this.onBeginStartAndFinishMaterialLoadsDelegate, new object[] {
                        vehicleNumber,
                        requests}, this.onEndStartAndFinishMaterialLoadsDelegate, this.onStartAndFinishMaterialLoadsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetVehicleGroupPositionsAndProximityInfo(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVehicleGroupPositionsAndProximityInfo(vehicleNumber, maxPositionAgeMinutes, ns, ew, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.VehicleProximityInfo[] FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetVehicleGroupPositionsAndProximityInfo(System.IAsyncResult result) {
            return base.Channel.EndGetVehicleGroupPositionsAndProximityInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetVehicleGroupPositionsAndProximityInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            int maxPositionAgeMinutes = ((int)(inValues[1]));
            double ns = ((double)(inValues[2]));
            double ew = ((double)(inValues[3]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetVehicleGroupPositionsAndProximityInfo(vehicleNumber, maxPositionAgeMinutes, ns, ew, callback, asyncState);
        }
        
        private object[] OnEndGetVehicleGroupPositionsAndProximityInfo(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.VehicleProximityInfo[] retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetVehicleGroupPositionsAndProximityInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVehicleGroupPositionsAndProximityInfoCompleted(object state) {
            if ((this.GetVehicleGroupPositionsAndProximityInfoCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVehicleGroupPositionsAndProximityInfoCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetVehicleGroupPositionsAndProximityInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVehicleGroupPositionsAndProximityInfoAsync(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew) {
            this.GetVehicleGroupPositionsAndProximityInfoAsync(vehicleNumber, maxPositionAgeMinutes, ns, ew, null);
        }
        
        public void GetVehicleGroupPositionsAndProximityInfoAsync(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew, object userState) {
            if ((this.onBeginGetVehicleGroupPositionsAndProximityInfoDelegate == null)) {
                this.onBeginGetVehicleGroupPositionsAndProximityInfoDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetVehicleGroupPositionsAndProximityInfo);
            }
            if ((this.onEndGetVehicleGroupPositionsAndProximityInfoDelegate == null)) {
                this.onEndGetVehicleGroupPositionsAndProximityInfoDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetVehicleGroupPositionsAndProximityInfo);
            }
            if ((this.onGetVehicleGroupPositionsAndProximityInfoCompletedDelegate == null)) {
                this.onGetVehicleGroupPositionsAndProximityInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVehicleGroupPositionsAndProximityInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetVehicleGroupPositionsAndProximityInfoDelegate, new object[] {
                        vehicleNumber,
                        maxPositionAgeMinutes,
                        ns,
                        ew}, this.onEndGetVehicleGroupPositionsAndProximityInfoDelegate, this.onGetVehicleGroupPositionsAndProximityInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginProjectChange(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProjectChange(vehicleNumber, request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndProjectChange(System.IAsyncResult result) {
            return base.Channel.EndProjectChange(result);
        }
        
        private System.IAsyncResult OnBeginProjectChange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest request = ((FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest)(inValues[1]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginProjectChange(vehicleNumber, request, callback, asyncState);
        }
        
        private object[] OnEndProjectChange(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndProjectChange(result);
            return new object[] {
                    retVal};
        }
        
        private void OnProjectChangeCompleted(object state) {
            if ((this.ProjectChangeCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.ProjectChangeCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ProjectChangeAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest request) {
            this.ProjectChangeAsync(vehicleNumber, request, null);
        }
        
        public void ProjectChangeAsync(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest request, object userState) {
            if ((this.onBeginProjectChangeDelegate == null)) {
                this.onBeginProjectChangeDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginProjectChange);
            }
            if ((this.onEndProjectChangeDelegate == null)) {
                this.onEndProjectChangeDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndProjectChange);
            }
            if ((this.onProjectChangeCompletedDelegate == null)) {
                this.onProjectChangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProjectChangeCompleted);
            }
            base.InvokeAsync(this.onBeginProjectChangeDelegate, new object[] {
                        vehicleNumber,
                        request}, this.onEndProjectChangeDelegate, this.onProjectChangeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetVisibleDistributorsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVisibleDistributorsForVehicle(vehicleNumber, nearCoordNS, nearCoordEW, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetVisibleDistributorsForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetVisibleDistributorsForVehicle(result);
        }
        
        private System.IAsyncResult OnBeginGetVisibleDistributorsForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            System.Nullable<double> nearCoordNS = ((System.Nullable<double>)(inValues[1]));
            System.Nullable<double> nearCoordEW = ((System.Nullable<double>)(inValues[2]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetVisibleDistributorsForVehicle(vehicleNumber, nearCoordNS, nearCoordEW, callback, asyncState);
        }
        
        private object[] OnEndGetVisibleDistributorsForVehicle(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetVisibleDistributorsForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVisibleDistributorsForVehicleCompleted(object state) {
            if ((this.GetVisibleDistributorsForVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVisibleDistributorsForVehicleCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleDistributorsForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVisibleDistributorsForVehicleAsync(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW) {
            this.GetVisibleDistributorsForVehicleAsync(vehicleNumber, nearCoordNS, nearCoordEW, null);
        }
        
        public void GetVisibleDistributorsForVehicleAsync(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, object userState) {
            if ((this.onBeginGetVisibleDistributorsForVehicleDelegate == null)) {
                this.onBeginGetVisibleDistributorsForVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetVisibleDistributorsForVehicle);
            }
            if ((this.onEndGetVisibleDistributorsForVehicleDelegate == null)) {
                this.onEndGetVisibleDistributorsForVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetVisibleDistributorsForVehicle);
            }
            if ((this.onGetVisibleDistributorsForVehicleCompletedDelegate == null)) {
                this.onGetVisibleDistributorsForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVisibleDistributorsForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetVisibleDistributorsForVehicleDelegate, new object[] {
                        vehicleNumber,
                        nearCoordNS,
                        nearCoordEW}, this.onEndGetVisibleDistributorsForVehicleDelegate, this.onGetVisibleDistributorsForVehicleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetVisibleDepotsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVisibleDepotsForVehicle(vehicleNumber, nearCoordNS, nearCoordEW, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetVisibleDepotsForVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetVisibleDepotsForVehicle(result);
        }
        
        private System.IAsyncResult OnBeginGetVisibleDepotsForVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            System.Nullable<double> nearCoordNS = ((System.Nullable<double>)(inValues[1]));
            System.Nullable<double> nearCoordEW = ((System.Nullable<double>)(inValues[2]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetVisibleDepotsForVehicle(vehicleNumber, nearCoordNS, nearCoordEW, callback, asyncState);
        }
        
        private object[] OnEndGetVisibleDepotsForVehicle(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetVisibleDepotsForVehicle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVisibleDepotsForVehicleCompleted(object state) {
            if ((this.GetVisibleDepotsForVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVisibleDepotsForVehicleCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetVisibleDepotsForVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVisibleDepotsForVehicleAsync(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW) {
            this.GetVisibleDepotsForVehicleAsync(vehicleNumber, nearCoordNS, nearCoordEW, null);
        }
        
        public void GetVisibleDepotsForVehicleAsync(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, object userState) {
            if ((this.onBeginGetVisibleDepotsForVehicleDelegate == null)) {
                this.onBeginGetVisibleDepotsForVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetVisibleDepotsForVehicle);
            }
            if ((this.onEndGetVisibleDepotsForVehicleDelegate == null)) {
                this.onEndGetVisibleDepotsForVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetVisibleDepotsForVehicle);
            }
            if ((this.onGetVisibleDepotsForVehicleCompletedDelegate == null)) {
                this.onGetVisibleDepotsForVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVisibleDepotsForVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetVisibleDepotsForVehicleDelegate, new object[] {
                        vehicleNumber,
                        nearCoordNS,
                        nearCoordEW}, this.onEndGetVisibleDepotsForVehicleDelegate, this.onGetVisibleDepotsForVehicleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetAccumulatedMaterialUnloadedAtVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccumulatedMaterialUnloadedAtVehicle(vehicleNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetAccumulatedMaterialUnloadedAtVehicle(System.IAsyncResult result) {
            return base.Channel.EndGetAccumulatedMaterialUnloadedAtVehicle(result);
        }
        
        private System.IAsyncResult OnBeginGetAccumulatedMaterialUnloadedAtVehicle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetAccumulatedMaterialUnloadedAtVehicle(vehicleNumber, callback, asyncState);
        }
        
        private object[] OnEndGetAccumulatedMaterialUnloadedAtVehicle(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetAccumulatedMaterialUnloadedAtVehicle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAccumulatedMaterialUnloadedAtVehicleCompleted(object state) {
            if ((this.GetAccumulatedMaterialUnloadedAtVehicleCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAccumulatedMaterialUnloadedAtVehicleCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetAccumulatedMaterialUnloadedAtVehicleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAccumulatedMaterialUnloadedAtVehicleAsync(string vehicleNumber) {
            this.GetAccumulatedMaterialUnloadedAtVehicleAsync(vehicleNumber, null);
        }
        
        public void GetAccumulatedMaterialUnloadedAtVehicleAsync(string vehicleNumber, object userState) {
            if ((this.onBeginGetAccumulatedMaterialUnloadedAtVehicleDelegate == null)) {
                this.onBeginGetAccumulatedMaterialUnloadedAtVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetAccumulatedMaterialUnloadedAtVehicle);
            }
            if ((this.onEndGetAccumulatedMaterialUnloadedAtVehicleDelegate == null)) {
                this.onEndGetAccumulatedMaterialUnloadedAtVehicleDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetAccumulatedMaterialUnloadedAtVehicle);
            }
            if ((this.onGetAccumulatedMaterialUnloadedAtVehicleCompletedDelegate == null)) {
                this.onGetAccumulatedMaterialUnloadedAtVehicleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccumulatedMaterialUnloadedAtVehicleCompleted);
            }
            base.InvokeAsync(this.onBeginGetAccumulatedMaterialUnloadedAtVehicleDelegate, new object[] {
                        vehicleNumber}, this.onEndGetAccumulatedMaterialUnloadedAtVehicleDelegate, this.onGetAccumulatedMaterialUnloadedAtVehicleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.BeginGetCloseRoads(string vehicleNumber, double ns, double ew, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCloseRoads(vehicleNumber, ns, ew, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FenreTor.AppService.MaterialLoadServiceConsumer.RoadLinkModel[] FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService.EndGetCloseRoads(System.IAsyncResult result) {
            return base.Channel.EndGetCloseRoads(result);
        }
        
        private System.IAsyncResult OnBeginGetCloseRoads(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string vehicleNumber = ((string)(inValues[0]));
            double ns = ((double)(inValues[1]));
            double ew = ((double)(inValues[2]));
            return ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).BeginGetCloseRoads(vehicleNumber, ns, ew, callback, asyncState);
        }
        
        private object[] OnEndGetCloseRoads(System.IAsyncResult result) {
            FenreTor.AppService.MaterialLoadServiceConsumer.RoadLinkModel[] retVal = ((FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService)(this)).EndGetCloseRoads(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCloseRoadsCompleted(object state) {
            if ((this.GetCloseRoadsCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCloseRoadsCompleted(this, new FenreTor.AppService.MaterialLoadServiceConsumer.GetCloseRoadsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCloseRoadsAsync(string vehicleNumber, double ns, double ew) {
            this.GetCloseRoadsAsync(vehicleNumber, ns, ew, null);
        }
        
        public void GetCloseRoadsAsync(string vehicleNumber, double ns, double ew, object userState) {
            if ((this.onBeginGetCloseRoadsDelegate == null)) {
                this.onBeginGetCloseRoadsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginGetCloseRoads);
            }
            if ((this.onEndGetCloseRoadsDelegate == null)) {
                this.onEndGetCloseRoadsDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndGetCloseRoads);
            }
            if ((this.onGetCloseRoadsCompletedDelegate == null)) {
                this.onGetCloseRoadsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCloseRoadsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCloseRoadsDelegate, new object[] {
                        vehicleNumber,
                        ns,
                        ew}, this.onEndGetCloseRoadsDelegate, this.onGetCloseRoadsCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService CreateChannel() {
            return new MaterialLoadServiceClientChannel(this);
        }
        
        private class MaterialLoadServiceClientChannel : System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>.ChannelBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService>, FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService {
            
            public MaterialLoadServiceClientChannel(System.ServiceModel.ClientBase<FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = strVehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("ValidateVehicle", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel EndValidateVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel)(base.EndInvoke("ValidateVehicle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetVisibleProjects(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetVisibleProjects", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse EndGetVisibleProjects(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse)(base.EndInvoke("GetVisibleProjects", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStartMaterialLoad(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = vehicleNumber;
                _args[1] = request;
                System.IAsyncResult _result = base.BeginInvoke("StartMaterialLoad", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse EndStartMaterialLoad(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse)(base.EndInvoke("StartMaterialLoad", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginFinishMaterialLoad(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = vehicleNumber;
                _args[1] = request;
                System.IAsyncResult _result = base.BeginInvoke("FinishMaterialLoad", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse EndFinishMaterialLoad(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse)(base.EndInvoke("FinishMaterialLoad", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStartAndFinishMaterialLoads(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingRequest[] requests, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = vehicleNumber;
                _args[1] = requests;
                System.IAsyncResult _result = base.BeginInvoke("StartAndFinishMaterialLoads", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse EndStartAndFinishMaterialLoads(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse)(base.EndInvoke("StartAndFinishMaterialLoads", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetVehicleGroupPositionsAndProximityInfo(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = vehicleNumber;
                _args[1] = maxPositionAgeMinutes;
                _args[2] = ns;
                _args[3] = ew;
                System.IAsyncResult _result = base.BeginInvoke("GetVehicleGroupPositionsAndProximityInfo", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.VehicleProximityInfo[] EndGetVehicleGroupPositionsAndProximityInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.VehicleProximityInfo[] _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.VehicleProximityInfo[])(base.EndInvoke("GetVehicleGroupPositionsAndProximityInfo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginProjectChange(string vehicleNumber, FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = vehicleNumber;
                _args[1] = request;
                System.IAsyncResult _result = base.BeginInvoke("ProjectChange", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse EndProjectChange(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse)(base.EndInvoke("ProjectChange", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetVisibleDistributorsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = vehicleNumber;
                _args[1] = nearCoordNS;
                _args[2] = nearCoordEW;
                System.IAsyncResult _result = base.BeginInvoke("GetVisibleDistributorsForVehicle", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse EndGetVisibleDistributorsForVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse)(base.EndInvoke("GetVisibleDistributorsForVehicle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetVisibleDepotsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = vehicleNumber;
                _args[1] = nearCoordNS;
                _args[2] = nearCoordEW;
                System.IAsyncResult _result = base.BeginInvoke("GetVisibleDepotsForVehicle", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse EndGetVisibleDepotsForVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse)(base.EndInvoke("GetVisibleDepotsForVehicle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAccumulatedMaterialUnloadedAtVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = vehicleNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetAccumulatedMaterialUnloadedAtVehicle", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse EndGetAccumulatedMaterialUnloadedAtVehicle(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse)(base.EndInvoke("GetAccumulatedMaterialUnloadedAtVehicle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCloseRoads(string vehicleNumber, double ns, double ew, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = vehicleNumber;
                _args[1] = ns;
                _args[2] = ew;
                System.IAsyncResult _result = base.BeginInvoke("GetCloseRoads", _args, callback, asyncState);
                return _result;
            }
            
            public FenreTor.AppService.MaterialLoadServiceConsumer.RoadLinkModel[] EndGetCloseRoads(System.IAsyncResult result) {
                object[] _args = new object[0];
                FenreTor.AppService.MaterialLoadServiceConsumer.RoadLinkModel[] _result = ((FenreTor.AppService.MaterialLoadServiceConsumer.RoadLinkModel[])(base.EndInvoke("GetCloseRoads", _args, result)));
                return _result;
            }
        }
    }
}
