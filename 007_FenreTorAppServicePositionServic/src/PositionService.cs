namespace FenreTor.AppService.PositionServiceConsumer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleHistoryService.SprinklerStatus", Namespace="http://schemas.datacontract.org/2004/07/FenreTor.Domain.Services.VehicleHistory")]
    public enum VehicleHistoryServiceSprinklerStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SPRINKLER_NONE,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SPRINKLER_ACTIVE,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SPRINKLER_INACTIVE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleHistoryService.AddOnData", Namespace="http://schemas.datacontract.org/2004/07/FenreTor.Domain.Services.VehicleHistory")]
    public enum VehicleHistoryServiceAddOnData {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADD_ON_DATA_NONE,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADD_ON_DATA_FRICTION,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADD_ON_DATA_ASFT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.FlagsAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="InspectionTypes", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public enum InspectionTypes : ulong {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _37 = 1UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _38 = 2UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _48 = 4UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _61_8 = 8UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _62_1 = 16UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _68_3 = 32UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _71_8 = 64UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _72_8 = 128UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_4 = 256UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_6 = 512UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _74_8 = 1024UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_81 = 2048UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_82 = 4096UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_83 = 8192UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_84 = 16384UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_85 = 32768UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _76_8 = 65536UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _77_81 = 131072UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _77_82 = 262144UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _77_85 = 524288UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _77_86 = 1048576UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _78_2 = 2097152UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _78_3 = 4194304UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _79_22 = 8388608UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _79_24 = 16777216UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _79_25 = 33554432UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _79_3 = 67108864UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _88_8 = 134217728UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _94 = 268435456UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _95 = 536870912UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _14_8 = 1073741824UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _18_2 = 2147483648UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _37_1 = 4294967296UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _37_2 = 8589934592UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _38_5 = 17179869184UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_2 = 34359738368UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_3 = 68719476736UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_84 = 137438953472UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_85 = 274877906944UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_86 = 549755813888UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_87 = 1099511627776UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _75_86 = 2199023255552UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _76_85 = 4398046511104UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _76_88 = 8796093022208UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _77_88 = 17592186044416UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _73_22 = 35184372088832UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _74_81 = 70368744177664UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _74_82 = 140737488355328UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _74_84 = 281474976710656UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _88_87 = 562949953421312UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _88_88 = 1125899906842624UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _18_7 = 2251799813685248UL,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        _94_2 = 4503599627370496UL,
    }
    
    /// <summary>
    /// Indicates the success or failure of a call.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceResponseCode", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public enum ServiceResponseCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denied,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unauthorized,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidRequest,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FenreTor.AppService.PositionServiceConsumer.IPositioningService")]
    public interface IPositioningService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/AuthenticateVehicle", ReplyAction="http://tempuri.org/IPositioningService/AuthenticateVehicleResponse")]
        System.IAsyncResult BeginAuthenticateVehicle(System.Guid deviceIdentifier, string strVehicleNumber, bool forceLogin, System.AsyncCallback callback, object asyncState);
        
        AuthenticateVehicleResponse EndAuthenticateVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/ValidateVehicle", ReplyAction="http://tempuri.org/IPositioningService/ValidateVehicleResponse")]
        System.IAsyncResult BeginValidateVehicle(string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        VehicleModel EndValidateVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitPositionsWithDeviceIdentifier", ReplyAction="http://tempuri.org/IPositioningService/SubmitPositionsWithDeviceIdentifierResponse")]
        System.IAsyncResult BeginSubmitPositionsWithDeviceIdentifier(PositionModel[] positions, System.Guid deviceIdentifier, string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        SubmitPositionsResponse EndSubmitPositionsWithDeviceIdentifier(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitPositions", ReplyAction="http://tempuri.org/IPositioningService/SubmitPositionsResponse")]
        System.IAsyncResult BeginSubmitPositions(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        int EndSubmitPositions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitPositionsWithToken", ReplyAction="http://tempuri.org/IPositioningService/SubmitPositionsWithTokenResponse")]
        System.IAsyncResult BeginSubmitPositionsWithToken(System.Guid currentSessionToken, System.Guid eventSessionToken, PositionModel[] positions, System.AsyncCallback callback, object asyncState);
        
        SubmitPositionsResponse EndSubmitPositionsWithToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitPositionsCreateVehicle", ReplyAction="http://tempuri.org/IPositioningService/SubmitPositionsCreateVehicleResponse")]
        System.IAsyncResult BeginSubmitPositionsCreateVehicle(PositionModel[] lstPositions, string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        int EndSubmitPositionsCreateVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitInspectionComment", ReplyAction="http://tempuri.org/IPositioningService/SubmitInspectionCommentResponse")]
        System.IAsyncResult BeginSubmitInspectionComment(System.DateTime dtCreated, string strComment, string strWeather, string strRoadSurfaceCondition, string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        bool EndSubmitInspectionComment(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetVehicleGroupPositions", ReplyAction="http://tempuri.org/IPositioningService/GetVehicleGroupPositionsResponse")]
        System.IAsyncResult BeginGetVehicleGroupPositions(string strVehicleNumber, int iMaxPositionAgeMinutes, System.AsyncCallback callback, object asyncState);
        
        VehicleModel[] EndGetVehicleGroupPositions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/RegisterMaterialLoad", ReplyAction="http://tempuri.org/IPositioningService/RegisterMaterialLoadResponse")]
        System.IAsyncResult BeginRegisterMaterialLoad(string strVehicleNumber, MaterialLoadModel materialLoad, System.AsyncCallback callback, object asyncState);
        
        bool EndRegisterMaterialLoad(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetVehicleStatusesByVehicleNumber", ReplyAction="http://tempuri.org/IPositioningService/GetVehicleStatusesByVehicleNumberResponse")]
        System.IAsyncResult BeginGetVehicleStatusesByVehicleNumber(string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        LocoButton[] EndGetVehicleStatusesByVehicleNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetVehicleStatusButtonsForVehicle", ReplyAction="http://tempuri.org/IPositioningService/GetVehicleStatusButtonsForVehicleResponse")]
        System.IAsyncResult BeginGetVehicleStatusButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        VehicleStatusButtonGroupModel[] EndGetVehicleStatusButtonsForVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetVehicleIOStatuses", ReplyAction="http://tempuri.org/IPositioningService/GetVehicleIOStatusesResponse")]
        System.IAsyncResult BeginGetVehicleIOStatuses(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        IOStatusModel[] EndGetVehicleIOStatuses(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetIOStatusesForVehicle", ReplyAction="http://tempuri.org/IPositioningService/GetIOStatusesForVehicleResponse")]
        System.IAsyncResult BeginGetIOStatusesForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        IOStatusesModel EndGetIOStatusesForVehicle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetHandlingOfficerGroupSettings", ReplyAction="http://tempuri.org/IPositioningService/GetHandlingOfficerGroupSettingsResponse")]
        System.IAsyncResult BeginGetHandlingOfficerGroupSettings(string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        HandlingOfficerGroupSetting[] EndGetHandlingOfficerGroupSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/SubmitDeviations", ReplyAction="http://tempuri.org/IPositioningService/SubmitDeviationsResponse")]
        System.IAsyncResult BeginSubmitDeviations(DeviationModel[] deviations, string strVehicleNumber, System.AsyncCallback callback, object asyncState);
        
        bool EndSubmitDeviations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPositioningService/GetVehicleStatusesAndButtonsForVehicle", ReplyAction="http://tempuri.org/IPositioningService/GetVehicleStatusesAndButtonsForVehicleResponse")]
        System.IAsyncResult BeginGetVehicleStatusesAndButtonsForVehicle(string vehicleNumber, System.AsyncCallback callback, object asyncState);
        
        GetVehicleStatusesAndButtonsForVehicleResponse EndGetVehicleStatusesAndButtonsForVehicle(System.IAsyncResult result);
    }
}
