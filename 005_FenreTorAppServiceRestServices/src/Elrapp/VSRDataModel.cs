/*
 * Position data for a point or stretch on a road. Nullable members may be absent, while
 * non-nullable ones default to 0, or to Unknown for MeterDirection.
 */
namespace FenreTor.AppService.RestServices.Elrapp {
    public class VSRDataModel {
        public string Category { get; set; }
        public int Number { get; set; }
        public int Section { get; set; }
        public int SectionPart { get; set; }
        /// <summary>
        /// Null when no single meter is given, unlike MeterFrom and MeterTo, which always hold a
        /// value.
        /// </summary>
        public double? Meter { get; set; }
        public int? CrossSystemPart { get; set; }
        public int? SideFacilityPart { get; set; }
        public double MeterFrom { get; set; }
        public double MeterTo { get; set; }
        public Direction MeterDirection { get; set; }
        public int? MetersFromStart { get; set; }
        public double NS { get; set; }
        public double EW { get; set; }
    }
    /// <summary>
    /// Links a road link map id to a VSR sequence and a relative position on that sequence.
    /// </summary>
    public class VSRRoadReferenceBasisModel {
        public int RoadLinkMapId { get; set; }
        public string RoadCategory { get; set; }
        public int VSRSequenceId { get; set; }
        public double RelativePositionOnSequence { get; set; }
    }
}
