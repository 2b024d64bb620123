namespace FenreTor.AppService.PositionServiceConsumer {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthenticateVehicleResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class AuthenticateVehicleResponse : object {
        
        private string AlreadyActiveCurrentDriverNameField;
        
        private string MessageField;
        
        private FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode ResponseCodeField;
        
        private FenreTor.AppService.PositionServiceConsumer.VehicleModel VehicleField;
        
        public bool Authenticated {
            get {
                return (
                        (this.ResponseCode == FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode.Successful) 
                            || (this.ResponseCode == FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode.VehicleAlreadyActive));
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AlreadyActiveCurrentDriverName {
            get {
                return this.AlreadyActiveCurrentDriverNameField;
            }
            set {
                this.AlreadyActiveCurrentDriverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                this.MessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode ResponseCode {
            get {
                return this.ResponseCodeField;
            }
            set {
                this.ResponseCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.VehicleModel Vehicle {
            get {
                return this.VehicleField;
            }
            set {
                this.VehicleField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="AuthenticateVehicleResponse.AuthenticationSuccessCode", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
        public enum AuthenticationSuccessCode {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unknown = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Successful = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Fail = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ServerSideError = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VehicleAlreadyActive = 4,
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviationModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class DeviationModel : object {
        
        private double EWField;
        
        private byte[] ImageDataField;
        
        private double NSField;
        
        private string NoteField;
        
        private System.Nullable<int> RouteIdField;
        
        private System.DateTime TimeField;
        
        private System.Guid UIdField;
        
        private string VehicleNumberField;
        
        public string ImageFilePath
            {
            get;
            set;
        }

        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EW {
            get {
                return this.EWField;
            }
            set {
                this.EWField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ImageData {
            get {
                return this.ImageDataField;
            }
            set {
                this.ImageDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double NS {
            get {
                return this.NSField;
            }
            set {
                this.NSField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Note {
            get {
                return this.NoteField;
            }
            set {
                this.NoteField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RouteId {
            get {
                return this.RouteIdField;
            }
            set {
                this.RouteIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Time {
            get {
                return this.TimeField;
            }
            set {
                this.TimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid UId {
            get {
                return this.UIdField;
            }
            set {
                this.UIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VehicleNumber {
            get {
                return this.VehicleNumberField;
            }
            set {
                this.VehicleNumberField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IOStatusesModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class IOStatusesModel : object {
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor DefaultStatusColorField;
        
        private string DefaultStatusNameField;
        
        private FenreTor.AppService.PositionServiceConsumer.IOStatusModel[] IOStatusesField;
        
        public static FenreTor.AppService.PositionServiceConsumer.IOStatusesModel ReadVehicleIOStatusesFromFile(string filePath) {
            if (!System.IO.File.Exists(filePath))
                return null;

            using (var fileStream = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8)) 
            {
                return (IOStatusesModel)new System.Xml.Serialization.XmlSerializer(typeof(IOStatusesModel)).Deserialize(fileStream);
            }
        }
        
        public void SaveIOStatusesToFile(string filePath) {
            System.IO.File.Delete(filePath);
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(IOStatusesModel));
            using var streamWriter = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.UTF8);
            serializer.Serialize(streamWriter, this);
            streamWriter.Close();
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor DefaultStatusColor {
            get {
                return this.DefaultStatusColorField;
            }
            set {
                this.DefaultStatusColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultStatusName {
            get {
                return this.DefaultStatusNameField;
            }
            set {
                this.DefaultStatusNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.IOStatusModel[] IOStatuses {
            get {
                return this.IOStatusesField;
            }
            set {
                this.IOStatusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VehicleModel : object {
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor cColorField;
        
        private double dfEWField;
        
        private double dfNSField;
        
        private double dfVehicleHeadingField;
        
        private int iVehicleGroupIdField;
        
        private int iVehicleIdField;
        
        private int iVehicleStatusNumberField;
        
        private int iVehicleTypeIdField;
        
        private string strVehicleNameField;
        
        private string strVehicleNumberField;
        
        private string strVehicleRegistrationNrField;
        
        private string strVehicleStatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor cColor {
            get {
                return this.cColorField;
            }
            set {
                this.cColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfEW {
            get {
                return this.dfEWField;
            }
            set {
                this.dfEWField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfNS {
            get {
                return this.dfNSField;
            }
            set {
                this.dfNSField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfVehicleHeading {
            get {
                return this.dfVehicleHeadingField;
            }
            set {
                this.dfVehicleHeadingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleGroupId {
            get {
                return this.iVehicleGroupIdField;
            }
            set {
                this.iVehicleGroupIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleId {
            get {
                return this.iVehicleIdField;
            }
            set {
                this.iVehicleIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleStatusNumber {
            get {
                return this.iVehicleStatusNumberField;
            }
            set {
                this.iVehicleStatusNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iVehicleTypeId {
            get {
                return this.iVehicleTypeIdField;
            }
            set {
                this.iVehicleTypeIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleName {
            get {
                return this.strVehicleNameField;
            }
            set {
                this.strVehicleNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleNumber {
            get {
                return this.strVehicleNumberField;
            }
            set {
                this.strVehicleNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleRegistrationNr {
            get {
                return this.strVehicleRegistrationNrField;
            }
            set {
                this.strVehicleRegistrationNrField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strVehicleStatus {
            get {
                return this.strVehicleStatusField;
            }
            set {
                this.strVehicleStatusField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleColor", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class SimpleColor : object {
        
        private int BField;
        
        private int GField;
        
        private int RField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int B {
            get {
                return this.BField;
            }
            set {
                this.BField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int G {
            get {
                return this.GField;
            }
            set {
                this.GField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int R {
            get {
                return this.RField;
            }
            set {
                this.RField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PositionModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class PositionModel : object {
        
        private System.Nullable<float> DistanceTravelledField;
        
        private string EquipmentDataField;
        
        private System.Nullable<FenreTor.AppService.PositionServiceConsumer.EquipmentType> EquipmentTypeField;
        
        private FenreTor.AppService.PositionServiceConsumer.InspectionTypes InspectionFlagsField;
        
        private string VehicleNumberField;
        
        private bool bMomentalField;
        
        private double dfEWField;
        
        private double dfNSField;
        
        private double dfSpeedField;
        
        private System.DateTime dtTimeField;
        
        private System.Nullable<FenreTor.AppService.PositionServiceConsumer.GPSFixQuality> fixQualityField;
        
        private int iDirectionField;
        
        private System.Nullable<int> iIOStatusField;
        
        private System.Nullable<int> iOriginalStatusField;
        
        private int iStatusField;

        public int iId {
            get;
            set;
        }

        public System.Nullable<System.Guid> EventSessionToken {
            get;
            set;
        }


        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> DistanceTravelled {
            get {
                return this.DistanceTravelledField;
            }
            set {
                this.DistanceTravelledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EquipmentData {
            get {
                return this.EquipmentDataField;
            }
            set {
                this.EquipmentDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<FenreTor.AppService.PositionServiceConsumer.EquipmentType> EquipmentType {
            get {
                return this.EquipmentTypeField;
            }
            set {
                this.EquipmentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.InspectionTypes InspectionFlags {
            get {
                return this.InspectionFlagsField;
            }
            set {
                this.InspectionFlagsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VehicleNumber {
            get {
                return this.VehicleNumberField;
            }
            set {
                this.VehicleNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bMomental {
            get {
                return this.bMomentalField;
            }
            set {
                this.bMomentalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfEW {
            get {
                return this.dfEWField;
            }
            set {
                this.dfEWField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfNS {
            get {
                return this.dfNSField;
            }
            set {
                this.dfNSField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double dfSpeed {
            get {
                return this.dfSpeedField;
            }
            set {
                this.dfSpeedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime dtTime {
            get {
                return this.dtTimeField;
            }
            set {
                this.dtTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<FenreTor.AppService.PositionServiceConsumer.GPSFixQuality> fixQuality {
            get {
                return this.fixQualityField;
            }
            set {
                this.fixQualityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iDirection {
            get {
                return this.iDirectionField;
            }
            set {
                this.iDirectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> iIOStatus {
            get {
                return this.iIOStatusField;
            }
            set {
                this.iIOStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> iOriginalStatus {
            get {
                return this.iOriginalStatusField;
            }
            set {
                this.iOriginalStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iStatus {
            get {
                return this.iStatusField;
            }
            set {
                this.iStatusField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubmitPositionsResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class SubmitPositionsResponse : object {
        
        private string MessageField;
        
        private FenreTor.AppService.PositionServiceConsumer.SubmitPositionsResponse.SubmitPositionSuccessCode ResponseCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                this.MessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SubmitPositionsResponse.SubmitPositionSuccessCode ResponseCode {
            get {
                return this.ResponseCodeField;
            }
            set {
                this.ResponseCodeField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="SubmitPositionsResponse.SubmitPositionSuccessCode", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
        public enum SubmitPositionSuccessCode {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Successful = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unauthorized = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InvalidDeviceIdentifier = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VehicleAlreadyActive = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InternalError = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InvalidRequest = 5,
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialLoadModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class MaterialLoadModel : object {
        
        private double AmountField;
        
        private System.Nullable<double> EWField;
        
        private int IdField;
        
        private string MaterialField;
        
        private System.Nullable<double> NSField;
        
        private System.DateTime TimeStampField;
        
        private string UnitField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Amount {
            get {
                return this.AmountField;
            }
            set {
                this.AmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> EW {
            get {
                return this.EWField;
            }
            set {
                this.EWField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Material {
            get {
                return this.MaterialField;
            }
            set {
                this.MaterialField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> NS {
            get {
                return this.NSField;
            }
            set {
                this.NSField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.TimeStampField;
            }
            set {
                this.TimeStampField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit {
            get {
                return this.UnitField;
            }
            set {
                this.UnitField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocoButton", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class LocoButton : object {
        
        private bool MomentalField;
        
        private System.Nullable<int> OriginalStatusField;
        
        private int StatusField;
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor StatusColorField;
        
        private string TextField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Momental {
            get {
                return this.MomentalField;
            }
            set {
                this.MomentalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> OriginalStatus {
            get {
                return this.OriginalStatusField;
            }
            set {
                this.OriginalStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor StatusColor {
            get {
                return this.StatusColorField;
            }
            set {
                this.StatusColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Text {
            get {
                return this.TextField;
            }
            set {
                this.TextField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleStatusButtonGroupModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VehicleStatusButtonGroupModel : object {
        
        private int IdField;
        
        private string NameField;
        
        private int OrderField;
        
        private FenreTor.AppService.PositionServiceConsumer.VehicleStatusButtonModel[] VehicleStatusButtonsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Order {
            get {
                return this.OrderField;
            }
            set {
                this.OrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.VehicleStatusButtonModel[] VehicleStatusButtons {
            get {
                return this.VehicleStatusButtonsField;
            }
            set {
                this.VehicleStatusButtonsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VehicleStatusButtonModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class VehicleStatusButtonModel : object {
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor ColorField;
        
        private bool MomentalField;
        
        private string NameField;
        
        private int OrderField;
        
        private int StatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor Color {
            get {
                return this.ColorField;
            }
            set {
                this.ColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Momental {
            get {
                return this.MomentalField;
            }
            set {
                this.MomentalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Order {
            get {
                return this.OrderField;
            }
            set {
                this.OrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IOStatusModel", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class IOStatusModel : object {
        
        private System.Nullable<FenreTor.AppService.PositionServiceConsumer.VehicleHistoryServiceAddOnData> AddOnDataTypeField;
        
        private System.Nullable<bool> AsphaltSpreaderActiveField;
        
        private int IOStatusValueField;
        
        private int IdField;
        
        private System.Nullable<int> OriginalVehicleStatusNumberField;
        
        private System.Nullable<FenreTor.AppService.PositionServiceConsumer.VehicleHistoryServiceSprinklerStatus> SprinklerStatusField;
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor StatusColorField;
        
        private string VehicleStatusNameField;
        
        private int VehicleStatusNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<FenreTor.AppService.PositionServiceConsumer.VehicleHistoryServiceAddOnData> AddOnDataType {
            get {
                return this.AddOnDataTypeField;
            }
            set {
                this.AddOnDataTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> AsphaltSpreaderActive {
            get {
                return this.AsphaltSpreaderActiveField;
            }
            set {
                this.AsphaltSpreaderActiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IOStatusValue {
            get {
                return this.IOStatusValueField;
            }
            set {
                this.IOStatusValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> OriginalVehicleStatusNumber {
            get {
                return this.OriginalVehicleStatusNumberField;
            }
            set {
                this.OriginalVehicleStatusNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<FenreTor.AppService.PositionServiceConsumer.VehicleHistoryServiceSprinklerStatus> SprinklerStatus {
            get {
                return this.SprinklerStatusField;
            }
            set {
                this.SprinklerStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor StatusColor {
            get {
                return this.StatusColorField;
            }
            set {
                this.StatusColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VehicleStatusName {
            get {
                return this.VehicleStatusNameField;
            }
            set {
                this.VehicleStatusNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VehicleStatusNumber {
            get {
                return this.VehicleStatusNumberField;
            }
            set {
                this.VehicleStatusNumberField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HandlingOfficerGroupSetting", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class HandlingOfficerGroupSetting : object {
        
        private int HandlingOfficerGroupIdField;
        
        private string HandlingOfficerGroupNameField;
        
        private int ProcessCodeListIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HandlingOfficerGroupId {
            get {
                return this.HandlingOfficerGroupIdField;
            }
            set {
                this.HandlingOfficerGroupIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HandlingOfficerGroupName {
            get {
                return this.HandlingOfficerGroupNameField;
            }
            set {
                this.HandlingOfficerGroupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessCodeListId {
            get {
                return this.ProcessCodeListIdField;
            }
            set {
                this.ProcessCodeListIdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppServiceResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FenreTor.AppService.PositionServiceConsumer.GetVehicleStatusesAndButtonsForVehicleResponse))]
    public class AppServiceResponse : object {
        
        private FenreTor.AppService.PositionServiceConsumer.ServiceResponseStatus StatusField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.ServiceResponseStatus Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceResponseStatus", Namespace="http://schemas.datacontract.org/2004/07/QAAppService")]
    public class ServiceResponseStatus : object {
        
        private FenreTor.AppService.PositionServiceConsumer.ServiceResponseCode CodeField;
        
        private string MessageField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.ServiceResponseCode Code {
            get {
                return this.CodeField;
            }
            set {
                this.CodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                this.MessageField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetVehicleStatusesAndButtonsForVehicleResponse", Namespace="http://schemas.datacontract.org/2004/07/QAAppService.Positioning")]
    public class GetVehicleStatusesAndButtonsForVehicleResponse : FenreTor.AppService.PositionServiceConsumer.AppServiceResponse {
        
        private FenreTor.AppService.PositionServiceConsumer.SimpleColor DefaultStatusColorField;
        
        private string DefaultStatusNameField;
        
        private FenreTor.AppService.PositionServiceConsumer.LocoButton[] LocoButtonsField;
        
        private FenreTor.AppService.PositionServiceConsumer.VehicleStatusButtonGroupModel[] VehicleStatusButtonGroupsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.SimpleColor DefaultStatusColor {
            get {
                return this.DefaultStatusColorField;
            }
            set {
                this.DefaultStatusColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultStatusName {
            get {
                return this.DefaultStatusNameField;
            }
            set {
                this.DefaultStatusNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.LocoButton[] LocoButtons {
            get {
                return this.LocoButtonsField;
            }
            set {
                this.LocoButtonsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FenreTor.AppService.PositionServiceConsumer.VehicleStatusButtonGroupModel[] VehicleStatusButtonGroups {
            get {
                return this.VehicleStatusButtonGroupsField;
            }
            set {
                this.VehicleStatusButtonGroupsField = value;
            }
        }
    }
}
