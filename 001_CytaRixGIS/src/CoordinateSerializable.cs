/*
 * Copies a Coordinate's NS, EW, Refsys and Valid values into plain settable properties with a
 * parameterless constructor, and GetCoordinate builds a new Coordinate from those same four
 * values.
 */
namespace CytaRix.GIS
{
    /// <summary>
    /// This is a serializable version of Coordinate.
    /// </summary>
    public class CoordinateSerializable
    {
        public double NS { get; set; }

        public double EW { get; set; }

        public RefsysType Refsys { get; set; }

        public bool Valid { get; set; }

        public CoordinateSerializable()
        {
        }

        public CoordinateSerializable(Coordinate coordinate)
        {
            NS = coordinate.NS;
            EW = coordinate.EW;
            Refsys = coordinate.Refsys;
            Valid = coordinate.Valid;
        }

        public Coordinate GetCoordinate()
        {
            return new Coordinate(NS, EW, Refsys, Valid);
        }
    }
}
