/*
 * Holds a position as north/south and east/west values, with a reference system (WGS84 by default
 * and the only one defined) and a validity flag that defaults to true. Every distance call builds
 * Point2D values from both coordinates and leaves the arithmetic to Point2D.
 */
namespace CytaRix.GIS
{
    public enum RefsysType
    {
        WGS84
    }

    /// <summary>
    /// A position, north/south and east/west, in a reference system. Distances are in meters,
    /// measured through Point2D's latitude/longitude math.
    /// </summary>
    public class Coordinate
    {
        public double NS { get; set; }

        public double EW { get; set; }

        public RefsysType Refsys { get; set; }

        public bool Valid { get; set; }

        public Coordinate(double ns, double ew, RefsysType refsys = RefsysType.WGS84, bool valid = true)
        {
            NS = ns;
            EW = ew;
            Refsys = refsys;
            Valid = valid;
        }

        private Point2D Point
        {
            // Built anew on every access, with EW as the first argument and NS as the second.
            // Later changes to NS or EW therefore always take effect.
            get { return new Point2D(EW, NS); }
        }

        public double SimpleDistanceToSquared(Coordinate other)
        {
            return Point.DistanceSquaredToLatLong(other.Point);
        }

        public double SimpleDistanceTo(Coordinate other)
        {
            return Point.DistanceToLatLong(other.Point);
        }

        public double DistanceSquaredToLineLatLong(Coordinate pnt0, Coordinate pnt1, out double dfWhereOnLine, bool bExtrapolateLineForwards = false, bool bExtrapolateLineBackwards = false)
        {
            // Both line ends, the out value and the two extrapolation flags pass unchanged to
            // Point2D. Both flags default to false.
            return Point.DistanceSquaredToLineLatLong(pnt0.Point, pnt1.Point, out dfWhereOnLine, bExtrapolateLineForwards, bExtrapolateLineBackwards);
        }
    }
}
