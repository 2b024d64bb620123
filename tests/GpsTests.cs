/*
 * Tests the position filter and the position-log strategies with synthetic readings at one
 * longitude, then the GPS receivers on the Device. The filter tests feed readings in order and
 * check which ones pass when compared with the readings before them. The strategy tests go through
 * Log, which reports each accepted reading back as logged, so the assertions show thresholds
 * counted from the last logged reading. The receiver tests wait, with a time limit, on a queue
 * filled from the receiver's event.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Android;
using Android.Locations;
using CytaRix.GIS;
using CytaRix.GIS.GPS;
using Xunit;

public class GpsTests
{
    static readonly DateTime T0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);

    // 0.0009 degrees of latitude are about 100 m.
    static GPSReading Reading(double north = 0, double? kmh = null, double? heading = null, int second = 0,
                              GPSReading.GPSFixQuality fixQuality = GPSReading.GPSFixQuality.Standard)
    {
        return new GPSReading
        {
            Coordinate = new Coordinate(59 + north * 0.0009, 18),
            SpeedKmHNullable = kmh,
            HeadingNullable = heading,
            TimeStampGMTNullable = T0.AddSeconds(second),
            FixQuality = fixQuality
        };
    }

    // Asks the strategy as PositioningService does and reports a logged reading back; gives the reason, or null when not logged.
    static string Log(PosLogStrategy strategy, GPSReading reading, DateTime time, float acc = 0)
    {
        string reason;
        if (!strategy.GPSReadingReceived(reading, time, out reason, acc, 0, 9.8f))
        {
            return null;
        }

        strategy.SetGPSReadingLogged(reading, time);
        return reason;
    }

    [Fact]
    public void PositionFilter_PassesReadingsBeyondAnEnabledTolerance()
    {
        var filter = new PositionFilter { AllowedTimeDiffSeconds = 10, AllowedSpeedDiffKmH = 5, AllowedHeadingDiff = 30 };

        // The first reading has nothing to compare with, so it passes.
        Assert.NotNull(filter.FilterPosition(Reading(heading: 350), false));
        Assert.NotNull(filter.FilterPosition(Reading(kmh: 50, heading: 350, second: 1), false));
        // Speed 4 km/h off, heading 20° off across north and 4 s later all lie within the
        // tolerances, so this reading is held back even though it jumped about 5 km; no position
        // tolerance is set.
        Assert.Null(filter.FilterPosition(Reading(north: 50, kmh: 54, heading: 10, second: 5), false));
        // 60 km/h differs by more than 5 km/h from either of the earlier speeds.
        Assert.NotNull(filter.FilterPosition(Reading(kmh: 60, heading: 350, second: 6), false));
        Assert.NotNull(filter.FilterPosition(Reading(kmh: 60, heading: 30, second: 7), false));
        Assert.NotNull(filter.FilterPosition(Reading(kmh: 60, heading: 30, second: 18), false));
        // An identical reading is held back unless the second argument forces it through.
        Assert.Null(filter.FilterPosition(Reading(kmh: 60, heading: 30, second: 18), false));
        Assert.NotNull(filter.FilterPosition(Reading(kmh: 60, heading: 30, second: 18), true));
        Assert.Throws<ArgumentException>(() => filter.FilterPosition(new GPSReading(), false));
    }

    [Fact]
    public void PositionFilter_PositionAndExtrapolatedLine()
    {
        var filter = new PositionFilter { AllowedPositionDiffMeters = 150 };
        filter.FilterPosition(Reading(), false);
        // About 100 m from the first reading is within 150 m; about 200 m is not.
        Assert.Null(filter.FilterPosition(Reading(north: 1), false));
        Assert.NotNull(filter.FilterPosition(Reading(north: 2), false));

        filter = new PositionFilter { AllowedExtrapolatedPositionDiffMeters = 20 };
        filter.FilterPosition(Reading(), false);
        Assert.NotNull(filter.FilterPosition(Reading(north: 1), false));
        // North 3 lies on the line through the two readings that passed, so it is held back. The
        // next point is about 570 m east of that line and passes, though it has no time, speed or
        // heading.
        Assert.Null(filter.FilterPosition(Reading(north: 3), false));
        Assert.NotNull(filter.FilterPosition(new GPSReading { Coordinate = new Coordinate(59.0036, 18.01) }, false));
    }

    [Fact]
    public void TimeIntervalStrategy_IntervalFollowsSpeedAndStandstill()
    {
        var strategy = new TimeIntervalPosLogStrategy(5, 60, 10, 30, 120);
        DateTime t0 = DateTime.UtcNow;

        Assert.Null(Log(strategy, Reading(kmh: 80), t0.AddSeconds(5)));
        // Nothing is logged 5 s in. At 80 km/h the 10 s interval applies, and the reason names the
        // interval, not the 11 s that passed.
        Assert.Equal("dT: 10 s", Log(strategy, Reading(kmh: 80), t0.AddSeconds(11)));
        // An invalid fix is not logged, even 14 s after the last log.
        Assert.Null(Log(strategy, Reading(kmh: 80, fixQuality: GPSReading.GPSFixQuality.Invalid), t0.AddSeconds(25)));
        Assert.Equal("dT: 30 s", Log(strategy, Reading(kmh: 2), t0.AddSeconds(42)));
        // Once a slow reading has been logged the interval grows: 38 s later is not enough, while
        // 121 s later logs with 120 s.
        Assert.Null(Log(strategy, Reading(kmh: 2), t0.AddSeconds(80)));
        Assert.Equal("dT: 120 s", Log(strategy, Reading(kmh: 2), t0.AddSeconds(163)));
        // Speeding up brings back the 10 s interval at once.
        Assert.Equal("dT: 10 s", Log(strategy, Reading(kmh: 80), t0.AddSeconds(174)));
    }

    [Fact]
    public void DebugStrategy_LogsFirstAndAfterTimeThreshold()
    {
        var strategy = new DebugPosLogStrategy(2);

        Assert.Equal("First position", Log(strategy, Reading(), T0));
        // Exactly 2 s is not past the threshold; here the reason gives the 3 s that passed.
        Assert.Null(Log(strategy, Reading(), T0.AddSeconds(2)));
        Assert.Equal("dT: 3 s", Log(strategy, Reading(), T0.AddSeconds(3)));
    }

    [Fact]
    public void BluetexStrategy_TurnDistanceStationaryAndForced()
    {
        var strategy = new BluetexLikePosLogStrategy(5, 60, 30, 250, 300);

        Assert.Equal("First position", Log(strategy, Reading(kmh: 50, heading: 90), T0));
        // A 20° turn and about 100 m are both below the thresholds.
        Assert.Null(Log(strategy, Reading(north: 1, kmh: 50, heading: 110), T0.AddSeconds(10)));
        // The turn is counted from the logged heading of 90°, not from the 110° just before.
        Assert.Equal("Turn: 45 deg", Log(strategy, Reading(north: 1, kmh: 50, heading: 135), T0.AddSeconds(20)));
        // A slow reading gives no turn, even one 165° away.
        Assert.Null(Log(strategy, Reading(north: 1, kmh: 2, heading: 300), T0.AddSeconds(30)));
        // 65 s is the time since the first slow reading, at 30 s.
        Assert.Equal("Stationary: 65 s", Log(strategy, Reading(north: 1, kmh: 0), T0.AddSeconds(95)));
        Assert.Null(Log(strategy, Reading(north: 1, kmh: 0), T0.AddSeconds(200)));
        // 305 s is the time since the stationary log at 95 s.
        Assert.Equal("Forced position: 305 s", Log(strategy, Reading(north: 1, kmh: 0), T0.AddSeconds(400)));
        // North 4 is about 300 m from the logged north 1.
        Assert.StartsWith("dS: ", Log(strategy, Reading(north: 4, kmh: 50, heading: 135), T0.AddSeconds(410)));
    }

    [Fact]
    public void AccelerometerStrategy_MovementKeepsSlowVehicleFromStationaryAndSpeedVariation()
    {
        var strategy = new AccelerometerPosLogStrategy(5, 20, 1, 60, 30, 250);

        Assert.Equal("First position", Log(strategy, Reading(kmh: 0), T0));
        for (int i = 1; i <= 10; i++)
        {
            // A movement value of 3 on every other reading keeps the slow vehicle from being
            // logged as stationary.
            Assert.Null(Log(strategy, Reading(kmh: 2), T0.AddSeconds(i * 10), i % 2 * 3));
        }

        Assert.Null(Log(strategy, Reading(kmh: 2), T0.AddSeconds(110)));
        // 65 s is the time since the reading at 110 s.
        Assert.Equal("Stationary: 65 s", Log(strategy, Reading(kmh: 2), T0.AddSeconds(175)));
        Assert.Null(Log(strategy, Reading(kmh: 15, heading: 0), T0.AddSeconds(180)));
        // The 28 km/h change is counted from the logged 2 km/h, not from the 15 km/h just before.
        Assert.Equal("dV: 28 km/h", Log(strategy, Reading(kmh: 30, heading: 0), T0.AddSeconds(185)));
        // A change from 0° to 270° is counted as 90°, the shorter way round.
        Assert.Equal("Turn: 90 deg", Log(strategy, Reading(kmh: 30, heading: 270), T0.AddSeconds(190)));
        Assert.StartsWith("dS: ", Log(strategy, Reading(north: 3, kmh: 30, heading: 270), T0.AddSeconds(195)));
    }
}

/// <summary>Receivers on the device stand-in; Device.Current is shared, so these run in the app tests' collection.</summary>
[Collection("App")]
public class GpsReceiverTests : IDisposable
{
    static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
    readonly Device device = new Device(Path.Combine(Path.GetTempPath(), "GpsDevice_" + Guid.NewGuid().ToString("N")));
    readonly ConcurrentQueue<GPSReading> received = new ConcurrentQueue<GPSReading>();

    public GpsReceiverTests()
    {
        device.GrantPermission(Manifest.Permission.AccessFineLocation);
    }

    public void Dispose()
    {
        device.Dispose();
    }

    GPSReceiver Open(GPSType gpsType, int positionTimeoutMilliseconds, int sendLatestPositionInterval)
    {
        GPSReceiver receiver = GPSReceiverFactory.CreateGPSReceiver(gpsType, device.Context);
        receiver.PositionTimeoutMilliseconds = positionTimeoutMilliseconds;
        // The handler is attached before Open, so readings that arrive at once are still queued.
        receiver.GPSDataReceived += (gpsReceiver, gpsReading) => received.Enqueue(gpsReading);
        receiver.Open();
        receiver.SendLatestPositionInterval = sendLatestPositionInterval;
        return receiver;
    }

    [Fact]
    public void FactoryReceiver_GetsDeviceFixAndStopsWorkingWithoutFixes()
    {
        GPSReceiver receiver = Open(GPSType.ANDROID_GPS, 300, 0);
        int stateChanges = 0;
        receiver.GPSStateChanged += gpsReceiver => stateChanges++;
        Assert.True(receiver.IsConnected);

        device.Gps(59.33, 18.06, 36, 90);
        // The plain GPS receiver takes only the GPS fix; Assert.Single shows that the network fix
        // never reaches the queue.
        device.Gps(59.34, 18.06, 36, 90, LocationManager.NetworkProvider);

        Assert.True(device.WaitUntil(() => !received.IsEmpty, Timeout));
        GPSReading reading = Assert.Single(received);
        Assert.Equal(59.33, reading.Coordinate.NS);
        Assert.Equal(36, reading.SpeedKmH, 3);
        Assert.Equal(90, reading.Heading);
        Assert.Equal(8, reading.NoOfSatellites);
        Assert.Equal(GPSReading.GPSFixQuality.Standard, reading.FixQuality);
        // With no further fix within the 300 ms timeout, the state changes twice and the receiver
        // stops working.
        Assert.True(device.WaitUntil(() => stateChanges == 2, Timeout));
        Assert.False(receiver.IsWorking);
        receiver.Close();
    }

    [Fact]
    public void NetworkReceiver_ResendsLatestReadingAsDeadReckoning()
    {
        // A long timeout and a one-second resend interval make the receiver send its latest
        // reading again.
        GPSReceiver receiver = Open(GPSType.ANDROID_GPS_AND_NETWORK, 10000, 1);
        device.Gps(59.34, 18.06, 0, 0, LocationManager.NetworkProvider);

        Assert.True(device.WaitUntil(() => received.Count >= 2, Timeout));
        receiver.Close();
        GPSReading[] readings = received.ToArray();
        Assert.Equal(GPSReading.GPSFixQuality.Network, readings[0].FixQuality);
        // The resent reading keeps the position, is marked as dead reckoning and carries a later
        // time.
        Assert.Equal(GPSReading.GPSFixQuality.Dr, readings[1].FixQuality);
        Assert.Equal(59.34, readings[1].Coordinate.NS);
        Assert.True(readings[1].TimeStampGMT > readings[0].TimeStampGMT);
    }
}
