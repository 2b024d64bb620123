namespace FenreTor.AppService.RestServices.Elrapp {
    public class BasicRSchemaFormsResponse : AppServiceResponse {
    }
    public class ElrappRSchemaResponse : AppServiceResponse {
    }
    public class ElrappMetadataResponse : AppServiceResponse {
    }
    public class ElrappContractsResponse : AppServiceResponse {
    }
    public class AddOrUpdateElrappRequest : Request {
    }
    public class AddOrUpdateElrappResponse : AppServiceResponse {
    }
    public class UploadElrappAttachmentResponse : AppServiceResponse {
    }
    public class ClosestRoadReferenceResponse : AppServiceResponse {
        public VSRDataModel VSRData { get; set; }
    }
    public class HandlingOfficerGroupsResponse : AppServiceResponse {
    }
}
