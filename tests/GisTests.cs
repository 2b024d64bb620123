/*
 * Checks the GIS helpers with small hand-worked figures: plane and lat/long distances, segment
 * crossings and directed angles, a five-sided area's containment and bounds, reading a
 * tab-separated HP file and looking up its rows, and pushing coincident points apart. Point2D
 * takes east-west first and north-south second, as the bounds asserted below show.
 */
using System;
using System.IO;
using System.Linq;
using CytaRix.GIS;
using Xunit;

public class GisTests
{
    [Fact]
    public void Point2DDistances()
    {
        Assert.Equal(5, new Point2D(0, 0).DistanceTo(new Point2D(3, 4)), 9);
        // (1,3) projects onto the segment at (1,0), so the squared distance is 3² = 9.
        Assert.Equal(9, new Point2D(1, 3).DistanceSquaredToLine(new Point2D(0, 0), new Point2D(4, 0), out _), 9);
        // (6,3) projects past the end (4,0), so the end is used instead: 2² + 3² = 13.
        Assert.Equal(13, new Point2D(6, 3).DistanceSquaredToLine(new Point2D(0, 0), new Point2D(4, 0), out _), 9);
        // A degree of longitude at latitude 60 is about half of the roughly 111.3 km of a degree
        // at the equator, since cos 60° = 0.5.
        Assert.Equal(55658.5, new Point2D(10, 60).DistanceToLatLong(new Point2D(11, 60)), 1);
    }

    [Fact]
    public void LineIntersectionAndAngle()
    {
        Assert.True(new Line(new Point2D(0, 0), new Point2D(2, 2)).Intersects(new Line(new Point2D(0, 2), new Point2D(2, 0)), out Point2D at));
        Assert.Equal(new Point2D(1, 1), at);
        // The short segment stops at (0.5,0.5), before the crossing at (1,1), so segments are
        // tested, not whole lines.
        Assert.False(new Line(new Point2D(0, 0), new Point2D(0.5, 0.5)).Intersects(new Line(new Point2D(0, 2), new Point2D(2, 0))));
        Line east = new Line(new Point2D(11, 60), new Point2D(10, 60)), north = new Line(new Point2D(10, 61), new Point2D(10, 60));
        Assert.Equal(Math.PI / 2, east.AngleTo(north), 9);
        // Swapping the lines gives 2π minus the first angle, so the angle has a direction of
        // rotation.
        Assert.Equal(3 * Math.PI / 2, north.AngleTo(east), 9);
    }

    [Fact]
    public void AreaInsideIntersectsAndBounds()
    {
        Area area = new Area();
        area.AddPoint(10, 60);
        area.AddPoint(12, 60);
        area.AddPoint(13, 61);
        area.AddPoint(12, 62);
        area.AddPoint(10, 62);
        Assert.True(area.Inside(new Point2D(11, 61)));
        Assert.True(area.Inside(new Point2D(12.5, 61)));
        // At latitude 61.8 the edge from (13,61) to (12,62) lies at 12.2, so 12.9 is outside even
        // though it is within the bounds.
        Assert.False(area.Inside(new Point2D(12.9, 61.8)));
        Assert.True(area.Intersects(new Line(new Point2D(9, 61), new Point2D(13, 61))));
        Assert.False(area.Intersects(new Line(new Point2D(12.9, 61.8), new Point2D(14, 61.8))));
        Assert.True(area.BoundingArea(out double nsMax, out double ewMax, out double nsMin, out double ewMin));
        Assert.Equal((62.0, 13.0, 60.0, 10.0), (nsMax, ewMax, nsMin, ewMin));
        Area equator = new Area();
        equator.AddPoint(10, 0);
        equator.AddPoint(12, 0);
        equator.AddPoint(11, 2);
        Assert.True(equator.BoundingArea(out nsMax, out ewMax, out nsMin, out ewMin));
        Assert.Equal((2.0, 12.0, 0.0, 10.0), (nsMax, ewMax, nsMin, ewMin));
    }

    [Fact]
    public void HPFileReadAndLookups()
    {
        string path = Path.GetTempFileName();
        // Rows give id, municipality, road, HP, start meter and end meter; "250,6" uses a decimal
        // comma and comes back as 251.
        File.WriteAllText(path, "HP File\t2\n\n101\t0301\tEV 6\t1\t0\t250,6\n102\t0301\tEV6\t1\t500\t250\n");
        HPDataHandler handler = new HPDataHandler();
        Assert.True(handler.ReadHPFile(path));
        Assert.True(handler.IsInitialized);
        HPData hp = handler.GetHPData(101);
        Assert.Equal(("0301", "EV 6", "1", 0, 251), (hp.MunicipalityCode, hp.RoadNumber, hp.HPNumber, hp.MeterFromHPStart, hp.MeterFromHPEnd));
        Assert.Null(handler.GetHPData(103));
        // Road numbers match with or without the space. Entry 102 runs from meter 500 down to 250,
        // so 300 falls in it and not in 101's range of 0 to 251.
        Assert.Equal(101, handler.GetHPData("0301", "EV6", "1", 100).Single().RoadMapId);
        Assert.Equal(102, handler.GetHPData("0301", "EV 6", "1", 300).Single().RoadMapId);
        Assert.Null(handler.GetHPData("0301", "EV6", "1", 600));
        Assert.Equal(50, HPDataHandler.DistanceFromHP(50f, hp, 10));
        Assert.Equal(450, HPDataHandler.DistanceFromHP(20f, handler.GetHPData(102), 4));

        // A version other than 2, or a header that does not name an HP file, makes reading fail.
        File.WriteAllText(path, "HP File\t3\n\n");
        Assert.False(new HPDataHandler().ReadHPFile(path));
        File.WriteAllText(path, "Road File\t2\n\n");
        Assert.False(new HPDataHandler().ReadHPFile(path));
        File.Delete(path);
    }

    [Fact]
    public void MakeSpaceSeparatesClosePoints()
    {
        // Two points coincide and the third is about 0.6 m east of them; the fourth, about 5.6 km
        // away, must stay where it is.
        Point2D[] points = { new Point2D(10.7, 59.9), new Point2D(10.7, 59.9), new Point2D(10.70001, 59.9), new Point2D(10.8, 59.9) };
        PointSpacer.MakeSpace(points, true, 10);
        for (int i = 0; i < points.Length; i++)
            for (int j = i + 1; j < points.Length; j++)
                Assert.True(points[i].DistanceToLatLong(points[j]) >= 10, $"{i}-{j}: {points[i].DistanceToLatLong(points[j])}");
        Assert.Equal(new Point2D(10.8, 59.9), points[3]);
    }
}
