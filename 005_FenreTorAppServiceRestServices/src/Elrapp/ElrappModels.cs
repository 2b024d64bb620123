/*
 * Request and response shapes for the Elrapp endpoints: each response derives from
 * AppServiceResponse and carries Code beside its payload, and the add-or-update request derives
 * from Request. A form comes in two layers: BasicRSchemaFormModel holds id, type and position for
 * listings, and ElrappRSchemaModel adds road reference, contract, handling officer group and text
 * for a single form that is fetched, added or updated.
 */
using System.Collections.Generic;
using FenreTor.AppService.RestServices.CommonModels;

namespace FenreTor.AppService.RestServices.Elrapp {
    /// <summary>
    /// On a non-success HTTP status, ServiceClientBase.HandleResponse builds these responses with
    /// only Code set, so list properties such as Forms are then null; check Code before reading
    /// them.
    /// </summary>
    public class BasicRSchemaFormsResponse : AppServiceResponse {
        public List<BasicRSchemaFormModel> Forms { get; set; }
    }
    public class BasicRSchemaFormModel {
        public int Id { get; set; }
        public RSchemaType Type { get; set; }
        public CoordinateModel Position { get; set; }
    }
    /// <summary>
    /// Id is 0 for a form that is not added yet.
    /// </summary>
    public class ElrappRSchemaModel : BasicRSchemaFormModel {
        public VSRDataModel RoadReference { get; set; }
        public int ContractId { get; set; }
        public int HandlingOfficerGroupId { get; set; }
        public string Text { get; set; }
    }
    public class ElrappRSchemaResponse : AppServiceResponse {
        public ElrappRSchemaModel Form { get; set; }
    }
    public class ElrappMetadataResponse : AppServiceResponse {
        public List<AttachmentCategoryModel> AttachmentCategories { get; set; }
    }
    public class AttachmentCategoryModel {
        public R5AttachmentCategory Id { get; set; }
        public string Name { get; set; }
    }
    public class ElrappContractsResponse : AppServiceResponse {
        public List<ElrappContractModel> Contracts { get; set; }
    }
    public class ElrappContractModel {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public class AddOrUpdateElrappRequest : Request {
        public ElrappRSchemaModel Form { get; set; }
    }
    /// <summary>
    /// Id is the form's id, which UploadElrappAttachment takes.
    /// </summary>
    public class AddOrUpdateElrappResponse : AppServiceResponse {
        public int Id { get; set; }
    }
    /// <summary>
    /// Carries nothing but Code, so whether the upload succeeded is read from Code alone.
    /// </summary>
    public class UploadElrappAttachmentResponse : AppServiceResponse {
    }
    public class ClosestRoadReferenceResponse : AppServiceResponse {
        public VSRDataModel VSRData { get; set; }
    }
    public class HandlingOfficerGroupsResponse : AppServiceResponse {
        public List<HandlingOfficerGroupModel> HandlingOfficerGroups { get; set; }
    }
    public class HandlingOfficerGroupModel {
        public int HandlingOfficerGroupId { get; set; }
        public string HandlingOfficerGroupName { get; set; }
        public int ProcessCodeListId { get; set; }
    }
}
