/*
 * Pairs a parcel location id with its kind.
 */
namespace FenreTor.AppService.RestServices.Jalbenia {
    public class ParcelLocation {
        public int Id { get; set; }
        public ParcelLocationType LocationType { get; set; }
        /// <summary>
        /// Explicit values keep the stored numbers fixed even if members are reordered.
        /// </summary>
        public enum ParcelLocationType {
            Warehouse = 0,
            TranshipmentCenter = 1,
            Vehicle = 2,
            Order = 3
        }
    }
}
