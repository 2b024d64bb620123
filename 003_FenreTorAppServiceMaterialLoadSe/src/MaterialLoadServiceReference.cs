#pragma warning disable 1591

namespace FenreTor.AppService.MaterialLoadServiceConsumer {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceResponseStatus", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class ServiceResponseStatus : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.ServiceResponseCode Code { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppServiceResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.VisibleProjectsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.FinishMaterialLoadResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoggingResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.ProjectChangeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDistributorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.VisibleDepotsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.MaterialLoadServiceConsumer.AccumulatedMaterialResponse))]
    public class AppServiceResponse : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.ServiceResponseStatus Status { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VehicleModel : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfEW { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfNS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleGroupId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleNumber { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleProximityInfo", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VehicleProximityInfo : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double DistanceMeters { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.VehicleModel Vehicle { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProjectModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class ProjectModel : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProjectId { get; set; }
    }
    
    /// <summary>
    /// A depot, or a distributor vehicle (Id is then the vehicle id); both are picked from the same list.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DepotModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class DepotModel : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VisibleProjectsResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VisibleProjectsResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.ProjectModel[] Projects { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VisibleDistributorsResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VisibleDistributorsResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.DepotModel[] Distributors { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VisibleDepotsResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VisibleDepotsResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.DepotModel[] Depots { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccumulatedMaterialResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class AccumulatedMaterialResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Amount { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoadRequest", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class MaterialLoadRequest : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Amount { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EW { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Identifier { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaterialLoadLoadTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxWeight { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoadResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class MaterialLoadResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FinishMaterialLoadRequest", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class FinishMaterialLoadRequest : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTimeUtc { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DepotId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DistributorVehicleId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EW { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Identifier { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MaterialLoadProjectId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.MaterialLoadServiceConsumer.MaterialLoadMaterialLoadUnloadingType UnloadingType { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FinishMaterialLoadResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class FinishMaterialLoadResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoggingRequest", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class MaterialLoggingRequest : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Amount { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTimeUtc { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EW { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Identifier { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaterialLoadLoadTypeId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MaterialLoadProjectId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NS { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadLink { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoggingResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class MaterialLoggingResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProjectChangeRequest", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class ProjectChangeRequest : object {
        
        /// <summary>Local queue row id, not sent.</summary>
        public int Id { get; set; }
        
        /// <summary>Local only: the vehicle number travels as the operation's own parameter.</summary>
        public string VehicleNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ChangeTime { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChangeToProjectId { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProjectChangeResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class ProjectChangeResponse : FenreTor.AppService.MaterialLoadServiceConsumer.AppServiceResponse {
    }
}
#pragma warning restore 1591
