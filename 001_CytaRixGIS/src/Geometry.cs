/*
 * Provides planar geometry on coordinate pairs whose X is the east/west value and whose Y is the
 * north/south value. Point2D adds vector arithmetic, point-to-point and point-to-segment
 * distances, and a ray-crossing test; Line adds segment intersection and the angle between two
 * lines; Area is a polygon with a bounding box. The lat/long variants turn degree differences into
 * approximate meters: latitude uses a fixed MetersPerDegree, and longitude scales it by the cosine
 * of a mean latitude. Area.Inside counts Point2D.Intersect crossings along a ray toward positive
 * X, and Area.Intersects combines Inside with Line.Intersects on each polygon edge, including the
 * edge that closes back to the first point.
 */
using System;
using System.Collections.Generic;

namespace CytaRix.GIS
{
    [Serializable]
    public struct Point2D
    {
        /// <summary>
        /// X and EW read and write this first field, and Y and NS read and write the second, so the
        /// two naming styles are two views of one pair.
        /// </summary>
        private double m_dfX;
        private double m_dfY;

        /// <summary>
        /// Simple Constructor for Point2D
        /// </summary>
        /// <param name="dfXorEW">Latitude or East/West</param>
        /// <param name="dfYorNS">Longitude or North/South</param>
        public Point2D(double dfXorEW, double dfYorNS)
        {
            // The argument order is east/west first, then north/south, matching X then Y.
            m_dfX = dfXorEW;
            m_dfY = dfYorNS;
        }

        public double X
        {
            get { return m_dfX; }
            set { m_dfX = value; }
        }

        public double Y
        {
            get { return m_dfY; }
            set { m_dfY = value; }
        }

        public double EW
        {
            get { return m_dfX; }
            set { m_dfX = value; }
        }

        public double NS
        {
            get { return m_dfY; }
            set { m_dfY = value; }
        }

        public void SetPoint(double dfX, double dfY)
        {
            X = dfX;
            Y = dfY;
        }

        /// <summary>
        /// Takes north/south first, which is the reverse of SetPoint and the constructor.
        /// </summary>
        public void SetCoord(double dfNS, double dfEW)
        {
            EW = dfEW;
            NS = dfNS;
        }

        // Static Operators

        private const double MetersPerDegree = 111317;
        
        /// <summary>
        /// The operators work component by component and treat points as vectors; the two
        /// multiplication operators give the same result whichever side the scalar is on.
        /// </summary>
        public static Point2D operator+(Point2D pnt1, Point2D pnt2)
        {
            return new Point2D(pnt1.EW + pnt2.EW, pnt1.NS + pnt2.NS);
        }

        public static Point2D operator -(Point2D pnt1, Point2D pnt2)
        {
            return new Point2D(pnt1.EW - pnt2.EW, pnt1.NS - pnt2.NS);
        }

        public static Point2D operator *(double dfVal, Point2D pnt)
        {
            return new Point2D(pnt.EW * dfVal, pnt.NS * dfVal);
        }

        public static Point2D operator *(Point2D pnt, double dfVal)
        {
            return new Point2D(pnt.EW * dfVal, pnt.NS * dfVal);
        }

        /// <summary>
        /// Squared distance from this point to the segment pnt0–pnt1 in coordinate units.
        /// DistToLine2 needs only squared component differences, so the signs are dropped here.
        /// dfWhereOnLine gives the foot of the perpendicular as 0 at pnt0 and 1 at pnt1, or the
        /// nearer endpoint's value when the foot falls outside and extrapolation is off.
        /// </summary>
        public double DistanceSquaredToLine(Point2D pnt0, Point2D pnt1, out double dfWhereOnLine, bool bExtrapolateLineForwards = false, bool bExtrapolateLineBackwards = false)
        {
            return DistToLine2(
                (pnt1.X - pnt0.X) * (pnt1.X - pnt0.X),
                (pnt1.Y - pnt0.Y) * (pnt1.Y - pnt0.Y),
                (X - pnt0.X) * (X - pnt0.X),
                (Y - pnt0.Y) * (Y - pnt0.Y),
                (pnt1.X - X) * (pnt1.X - X),
                (pnt1.Y - Y) * (pnt1.Y - Y), bExtrapolateLineForwards, bExtrapolateLineBackwards, out dfWhereOnLine);
        }

        public double DistanceSquaredToLineLatLong(Point2D pnt0, Point2D pnt1, out double dfWhereOnLine, bool bExtrapolateLineForwards = false, bool bExtrapolateLineBackwards = false)
        {
            // Both factors are squared below because they multiply squared degree differences.
            // Longitude is scaled at the mean latitude of this point and both endpoints, so the
            // result is in square meters.
            double dfMeterPerUnitDist = MetersPerDegree;
            double dfMeterPerUnitLength = MetersPerDegree * Math.Cos((NS+pnt0.NS+pnt1.NS)/3.0 * Math.PI / 180.0);

            dfMeterPerUnitDist *= dfMeterPerUnitDist;
            dfMeterPerUnitLength *= dfMeterPerUnitLength;
            
            return DistToLine2(
                (pnt1.EW - pnt0.EW) * (pnt1.EW - pnt0.EW) * dfMeterPerUnitLength,
                (pnt1.NS - pnt0.NS) * (pnt1.NS - pnt0.NS) * dfMeterPerUnitDist,
                (EW - pnt0.EW) * (EW - pnt0.EW) * dfMeterPerUnitLength,
                (NS - pnt0.NS) * (NS - pnt0.NS) * dfMeterPerUnitDist,
                (pnt1.EW - EW) * (pnt1.EW - EW) * dfMeterPerUnitLength,
                (pnt1.NS - NS) * (pnt1.NS - NS) * dfMeterPerUnitDist, bExtrapolateLineForwards, bExtrapolateLineBackwards, out dfWhereOnLine);
        }

        public static double GetApproxMetersPerLatitude()
        {
            return MetersPerDegree;
        }

        public static double GetApproxMetersPerLongitude(double dfLat)
        {
            // Example: at latitude 60 the cosine is 0.5, so a degree of longitude counts as half
            // of MetersPerDegree.
            return MetersPerDegree*Math.Cos(dfLat * Math.PI / 180.0);
        }

        /// <summary>
        /// Works from three squared lengths: the segment (01), pnt0 to the point (0P) and the point
        /// to pnt1 (P1). Example: pnt0=(0,0), pnt1=(4,0), point=(1,3) gives 16, 10 and 18;
        /// dfIntersect=(16+18-10)/8=3, dfWhereOnLine=1-3/4=0.25, and the result is 18-9=9, a
        /// distance of 3.
        /// </summary>
        private double DistToLine2(double dfX01_2, double dfY01_2, double dfX0P_2, double dfY0P_2, double dfXP1_2, double dfYP1_2, bool bExtrapolateLineForwards, bool bExtrapolateLineBackwards, out double dfWhereOnLine)
        {
            double dfDist01 = dfX01_2 + dfY01_2;
            double dfDist0P = dfX0P_2 + dfY0P_2;
            double dfDistP1 = dfXP1_2 + dfYP1_2;

            // A zero-length segment is a single point, so the distance to pnt0 is returned.
            if( dfDist01 == 0.0 )
            {
                dfWhereOnLine = 0.0;
                return dfDist0P;
            }

            double dfSqrtOfDist01 = Math.Sqrt(dfDist01);
            // By the law of cosines, this is the signed distance from pnt1 toward pnt0 at which
            // the perpendicular from the point meets the line.
            double dfIntersect = (dfDist01 + dfDistP1 - dfDist0P)/(2.0*dfSqrtOfDist01);

            // A foot at or behind pnt1 (away from pnt0) makes pnt1 the nearest point, unless
            // forward extrapolation lets the line run on past pnt1.
            if( dfIntersect <= 0 && !bExtrapolateLineForwards )
            {
                dfWhereOnLine = 1.0;
                return dfDistP1;
            }
            
            double dfIntersect_2 = dfIntersect*dfIntersect;

            // A foot at or beyond pnt0 makes pnt0 the nearest point, unless backward extrapolation
            // lets the line run on past pnt0.
            if( dfIntersect_2 >= dfDist01 && dfIntersect>0 && !bExtrapolateLineBackwards )
            {
                dfWhereOnLine = 0.0;
                return dfDist0P;
            }

            // Converts the distance measured from pnt1 into a fraction measured from pnt0. With
            // extrapolation this can exceed 1 past pnt1 or drop below 0 past pnt0.
            dfWhereOnLine = 1.0 - dfIntersect/dfSqrtOfDist01;

            // By Pythagoras, the squared perpendicular distance equals the squared distance to
            // pnt1 minus the squared run along the line.
            return dfDistP1 - dfIntersect_2;
        }

        /// <summary>
        /// Calculates the squared distance to another Point2D
        /// </summary>
        /// <param name="p">Point2D to calculate distance to</param>
        /// <returns>Squared distance to other Point2D</returns>
        public double DistanceSquaredTo(Point2D p)
        {
            // Plain squared Euclidean distance in coordinate units, with no lat/long scaling.
            return (m_dfX - p.X) * (m_dfX - p.X) + (m_dfY - p.Y) * (m_dfY - p.Y);
        }

        public double DistanceTo(Point2D p)
        {
            return Math.Sqrt(DistanceSquaredTo(p));
        }

        public double DistanceSquaredToLatLong(Point2D p)
        {
            double dfMeterPerUnitDist = MetersPerDegree;
            // The longitude scale uses the mean latitude of the two points; both scale factors are
            // squared because they multiply squared differences.
            double dfMeterPerUnitLength = MetersPerDegree*Math.Cos((m_dfY + p.Y)/2.0 * Math.PI / 180.0);

            dfMeterPerUnitDist *= dfMeterPerUnitDist;
            dfMeterPerUnitLength *= dfMeterPerUnitLength;

            return (m_dfX - p.X) * (m_dfX - p.X) * dfMeterPerUnitLength + (m_dfY - p.Y) * (m_dfY - p.Y) * dfMeterPerUnitDist;
        }

        public double DistanceToLatLong(Point2D p)
        {
            return Math.Sqrt(DistanceSquaredToLatLong(p));
        }

        /// <summary>
        /// This method returns 1 if a ray from this point in positive X direction
        /// intersects the line, otherwise it returns 0
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public int Intersect(Point2D p1, Point2D p2)
        {
            // A horizontal edge never counts as a crossing, which also avoids dividing by zero
            // below.
            if ( p1.Y == p2.Y )
            {
                return 0;
            }
            // r is where along p1→p2 the edge reaches this point's Y. The half-open range 0 <= r <
            // 1 counts a vertex shared by two edges only once. The crossing's X must lie strictly
            // to the right of this point.
            double r = (Y - p1.Y) / (p2.Y - p1.Y);
            if ( ((p1.X + (p2.X - p1.X) * r - X) > 0) && ( r >= 0 && r < 1 ) )
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// A segment between two points. Intersects tests segment against segment, not infinite lines.
    /// </summary>
    public struct Line
    {
        private Point2D pnt1;
        private Point2D pnt2;

        public Line(Point2D pnt1, Point2D pnt2)
        {
            this.pnt1 = pnt1;
            this.pnt2 = pnt2;
        }

        public Point2D Point1
        {
            get { return pnt1; }
            set { pnt1 = value; }
        }

        public Point2D Point2
        {
            get { return pnt2; }
            set { pnt2 = value; }
        }

        public Point2D MiddleCoordinate
        {
            get
            {
                return new Point2D( ( pnt1.EW + pnt2.EW ) / 2, ( pnt1.NS + pnt2.NS ) / 2 );
            }
        }

        public bool Intersects(Line line)
        {
            Point2D intersection;
            return Intersects(line, out intersection);
        }

        public bool Intersects(Line line, out Point2D intersection)
        {
            intersection = new Point2D(0, 0);

            // Divisor
            double dfDivisor = ((Point2.EW - Point1.EW) * (line.Point2.NS - line.Point1.NS)) - ((Point2.NS - Point1.NS) * (line.Point2.EW - line.Point1.EW));

            // A zero divisor means parallel or collinear segments, or a zero-length segment; all
            // of these report no intersection, even when collinear segments overlap.
            if (dfDivisor == 0.0)
            {
                return false;
            }

            // r is the parameter along this segment and s the parameter along the other; each is 0
            // at Point1 and 1 at Point2.
            double r = (((Point1.NS - line.Point1.NS) * (line.Point2.EW - line.Point1.EW)) - ((Point1.EW - line.Point1.EW) * (line.Point2.NS - line.Point1.NS))) / dfDivisor;
            double s = (((Point1.NS - line.Point1.NS) * (Point2.EW - Point1.EW)) - ((Point1.EW - line.Point1.EW) * (Point2.NS - Point1.NS))) / dfDivisor;

            // Both bounds are inclusive, so segments that only touch at an endpoint count as
            // intersecting.
            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            // When the method returns false, intersection stays (0,0).
            intersection.X = Point1.X + r * (Point2.X - Point1.X);
            intersection.Y = Point1.Y + r * (Point2.Y - Point1.Y);

            return true;
        }

        /// <summary>
        /// Calculates the angle between this line and another line, measured counter-clockwise
        /// </summary>
        /// <param name="line">The other line</param>
        /// <returns>Angle between lines in radians, from 0 to 2*PI</returns>
        public double AngleTo(Line line)
        {
            // Vectors run from Point2 to Point1 in approximate meters. The longitude difference is
            // scaled at the line's mean latitude.
            double dfLine1_X = (Point1.EW - Point2.EW) * Point2D.GetApproxMetersPerLongitude((Point1.NS + Point2.NS) / 2);
            double dfLine1_Y = Point1.NS * Point2D.GetApproxMetersPerLatitude() - Point2.NS * Point2D.GetApproxMetersPerLatitude();

            double dfLine2_X = (line.Point1.EW - line.Point2.EW) * Point2D.GetApproxMetersPerLongitude((line.Point1.NS + line.Point2.NS) / 2);
            double dfLine2_Y = line.Point1.NS * Point2D.GetApproxMetersPerLatitude() - line.Point2.NS * Point2D.GetApproxMetersPerLatitude();

            // The angle turns from this line's direction to the other line's direction,
            // counter-clockwise. The raw difference lies between -2π and 2π, and adding 2π to a
            // negative value brings it into [0, 2π). Example: this line pointing east (0) and the
            // other pointing south (-π/2) gives 3π/2.
            double dfAngle = Math.Atan2(dfLine2_Y, dfLine2_X) - Math.Atan2(dfLine1_Y, dfLine1_X);
            if( dfAngle < 0 ) 
            {
                dfAngle += 2 * Math.PI;
            }
            return dfAngle;
        }
    }

    /// <summary>
    /// A polygon held as an ordered vertex list, with a bounding box updated as each vertex is
    /// added. The closing edge from the last vertex back to the first is implied and never stored.
    /// </summary>
    public class Area
    {
        private double m_dfMaxX;
        private double m_dfMaxY;
        private double m_dfMinX;
        private double m_dfMinY;
        List<Point2D> lstPoints = new List<Point2D>();

        public System.Collections.ObjectModel.ReadOnlyCollection<Point2D> Points
        {
            // Wraps the live list, so later AddPoint calls show up in a collection already handed
            // out, but callers cannot modify it.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Point2D>(lstPoints); }
        }

        public double MinX { get { return m_dfMinX; } }
        public double MaxX { get { return m_dfMaxX; } }
        public double MinY { get { return m_dfMinY; } }
        public double MaxY { get { return m_dfMaxY; } }

        public Area()
        {

        }

        public void AddPoint(double dfX, double dfY)
        {
            // The first point sets all four bounds because the fields start at 0, which would
            // otherwise act as a false bound.
            bool bFirst = lstPoints.Count == 0;

            if (bFirst || dfX < m_dfMinX)
            {
                m_dfMinX = dfX;
            }
            if (bFirst || dfX > m_dfMaxX)
            {
                m_dfMaxX = dfX;
            }

            if (bFirst || dfY < m_dfMinY)
            {
                m_dfMinY = dfY;
            }
            if (bFirst || dfY > m_dfMaxY)
            {
                m_dfMaxY = dfY;
            }

            lstPoints.Add(new Point2D(dfX, dfY));
        }

        public bool Inside(Point2D pnt)
        {
            // A point outside the bounding box cannot be inside, so the edge walk is skipped. The
            // box test is inclusive.
            if (pnt.X > m_dfMaxX || pnt.X < m_dfMinX || pnt.Y > m_dfMaxY || pnt.Y < m_dfMinY )
            {
                return false;
            }

            Point2D tmp1 = new Point2D(0, 0);
            Point2D tmp2 = new Point2D(0, 0);
            Point2D p = new Point2D(0, 0);

            int j = 0;
            bool bFirst = true;
            for( int i = 0; i < lstPoints.Count; i++ )
            {
                if (!bFirst)
                {
                    // The previous vertex, already nudged if needed, becomes the start of this
                    // edge, so both edges that meet at a vertex see the same Y.
                    tmp1 = tmp2;
                }
                tmp2 = lstPoints[i];
                // A vertex lying exactly on the ray's Y is scaled by a tiny relative amount so the
                // ray does not pass exactly through it.
                if (tmp2.Y == pnt.Y)
                {
                    tmp2.Y *= (1.0f + 0.00000011920928955078125f);// machine epsilon
                }
                if (bFirst)
                {
                    // The first vertex only starts the first edge; p keeps it, possibly nudged,
                    // for the closing edge.
                    p = tmp2;
                    bFirst = false;
                    continue;
                }
                else
                {
                    j += pnt.Intersect(tmp1, tmp2);
                }
            }
            // Adds the closing edge from the last vertex to the first. An odd crossing count means
            // inside. With no vertices bFirst stays true, and the result is false.
            if (!bFirst)
            {
                j += pnt.Intersect(tmp2, p);
                if (j % 2 == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool Intersects(Line line)
        {
            // A segment with an end inside the polygon counts even if it crosses no edge.
            if (Inside(line.Point1) || Inside(line.Point2))
            {
                return true;
            }
            for (int i = 0; i < lstPoints.Count; i++)
            {
                // The modulo wraps the last index to 0, so the closing edge is tested too.
                int j = (i + 1) % lstPoints.Count;

                if (line.Intersects(new Line(lstPoints[i], lstPoints[j])))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes the bounds from the vertices instead of using the cached fields, with NS for
        /// Y and EW for X. The outputs are filled even when false is returned, and stay 0 when
        /// there are no points.
        /// </summary>
        public bool BoundingArea(out double dfNSMax, out double dfEWMax, out double dfNSMin, out double dfEWMin)
        {
            bool bFound = false;
            dfNSMax = 0;
            dfEWMax = 0;
            dfNSMin = 0;
            dfEWMin = 0;

            for (int i = 0; i < lstPoints.Count; i++)
            {
                double dfEW = lstPoints[i].EW;
                double dfNS = lstPoints[i].NS;

                // The first point sets all four bounds. Returns true only when there are at least
                // three points.
                if (i == 0 || dfEW < dfEWMin)
                {
                    dfEWMin = dfEW;
                }

                if (i == 0 || dfEW > dfEWMax)
                {
                    dfEWMax = dfEW;
                }

                if (i == 0 || dfNS < dfNSMin)
                {
                    dfNSMin = dfNS;
                }

                if (i == 0 || dfNS > dfNSMax)
                {
                    dfNSMax = dfNS;
                }
            }

            if (lstPoints.Count > 2)
            {
                bFound = true;
            }
            return bFound;
        }
    }
}
