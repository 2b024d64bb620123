/*
 * Request and response types for adding a before or after image to an action point; the response
 * adds nothing to its base type.
 */
using System;

namespace FenreTor.AppService.RestServices.ActionPoints {
    public class AddActionPointImageRequest : Request {
        public int InternalId { get; set; }
        public int ActionPointId { get; set; }
        public ImageType ImageType { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no Uid.
        /// </summary>
        public Guid? Uid { get; set; }
        public string LocalCachePath { get; set; }
    }
    public class AddActionPointImageResponse : AppServiceResponse {
        public AddActionPointImageResponse() {

        }
    }
    public enum ImageType {
        Before, After
    }
}
