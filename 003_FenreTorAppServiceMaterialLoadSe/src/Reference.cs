#pragma warning disable 1591

namespace FenreTor.AppService.MaterialLoadServiceConsumer {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoad.MaterialLoadUnloadingType", Namespace="http://schemas.datacontract.org/2004/07/FenreTor.EFDataModel")]
    public enum MaterialLoadMaterialLoadUnloadingType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DistributorVehicle = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Depot = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Self = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FenreTor.AppService.MaterialLoadServiceConsumer.IMaterialLoadService")]
    public interface IMaterialLoadService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/ValidateVehicle", ReplyAction="http://tempuri.org/IMaterialLoadService/ValidateVehicleResponse")]
        System.IAsyncResult BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        VehicleModel EndValidateVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/GetVisibleProjects", ReplyAction="http://tempuri.org/IMaterialLoadService/GetVisibleProjectsResponse")]
        System.IAsyncResult BeginGetVisibleProjects(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        VisibleProjectsResponse EndGetVisibleProjects(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/StartMaterialLoad", ReplyAction="http://tempuri.org/IMaterialLoadService/StartMaterialLoadResponse")]
        System.IAsyncResult BeginStartMaterialLoad(string vehicleNumber, MaterialLoadRequest request, System.AsyncCallback callback, object asyncState);
        
        MaterialLoadResponse EndStartMaterialLoad(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMaterialLoadService/FinishMaterialLoad", ReplyAction = "http://tempuri.org/IMaterialLoadService/FinishMaterialLoadResponse")]
        System.IAsyncResult BeginFinishMaterialLoad(string vehicleNumber, FinishMaterialLoadRequest request, System.AsyncCallback callback, object asyncState);
        
        FinishMaterialLoadResponse EndFinishMaterialLoad(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMaterialLoadService/StartAndFinishMaterialLoads", ReplyAction = "http://tempuri.org/IMaterialLoadService/StartAndFinishMaterialLoadsResponse")]
        System.IAsyncResult BeginStartAndFinishMaterialLoads(string vehicleNumber, MaterialLoggingRequest[] requests, System.AsyncCallback callback, object asyncState);
        
        MaterialLoggingResponse EndStartAndFinishMaterialLoads(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/GetVehicleGroupPositionsAndProximityInfo", ReplyAction="http://tempuri.org/IMaterialLoadService/GetVehicleGroupPositionsAndProximityInfoResponse" +
            "")]
        System.IAsyncResult BeginGetVehicleGroupPositionsAndProximityInfo(string vehicleNumber, int maxPositionAgeMinutes, double ns, double ew, System.AsyncCallback callback, object asyncState);
        
        VehicleProximityInfo[] EndGetVehicleGroupPositionsAndProximityInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/ProjectChange", ReplyAction="http://tempuri.org/IMaterialLoadService/ProjectChangeResponse")]
        System.IAsyncResult BeginProjectChange(string vehicleNumber, ProjectChangeRequest request, System.AsyncCallback callback, object asyncState);
        
        ProjectChangeResponse EndProjectChange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/GetVisibleDistributorsForVehicle", ReplyAction="http://tempuri.org/IMaterialLoadService/GetVisibleDistributorsForVehicleResponse")]
        System.IAsyncResult BeginGetVisibleDistributorsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState);
        
        FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse EndGetVisibleDistributorsForVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/GetVisibleDepotsForVehicle", ReplyAction="http://tempuri.org/IMaterialLoadService/GetVisibleDepotsForVehicleResponse")]
        System.IAsyncResult BeginGetVisibleDepotsForVehicle(string vehicleNumber, System.Nullable<double> nearCoordNS, System.Nullable<double> nearCoordEW, System.AsyncCallback callback, object asyncState);
        
        FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse EndGetVisibleDepotsForVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMaterialLoadService/GetAccumulatedMaterialUnloadedAtVehicle", ReplyAction="http://tempuri.org/IMaterialLoadService/GetAccumulatedMaterialUnloadedAtVehicleResponse")]
        System.IAsyncResult BeginGetAccumulatedMaterialUnloadedAtVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        AccumulatedMaterialResponse EndGetAccumulatedMaterialUnloadedAtVehicle(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMaterialLoadService/GetCloseRoads", ReplyAction = "http://tempuri.org/IMaterialLoadService/GetCloseRoadsResponse")]
        System.IAsyncResult BeginGetCloseRoads(string vehicleNumber, double ns, double ew, System.AsyncCallback callback, object asyncState);
        
        RoadLinkModel[] EndGetCloseRoads(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceResponseCode", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public enum ServiceResponseCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denied = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unauthorized = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidRequest = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotFound = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError = 5,
    }
}
#pragma warning restore 1591
