/*
 * Exercises PositionServiceClient against the shared server. It covers login and forced login,
 * three ways of submitting positions, material-load registration, status and button lookups, group
 * positions, IO statuses with an XML file round trip, officer group settings, deviations and
 * inspection comments. Client builds a new client per call with a fresh device guid unless given
 * one, so two clients of one vehicle count as two devices. Results come back through events or
 * callbacks: each test subscribes and starts the call inside ServerFixture.Wait, which blocks
 * until done is called. Server effects are read while fixture.Server.State is locked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FenreTor.AppService.PositionServiceConsumer;
using Xunit;
using LoginCode = FenreTor.AppService.PositionServiceConsumer.AuthenticateVehicleResponse.AuthenticationSuccessCode;
using SubmitCode = FenreTor.AppService.PositionServiceConsumer.SubmitPositionsResponse.SubmitPositionSuccessCode;

public class PositionServiceTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture fixture;

    public PositionServiceTests(ServerFixture fixture)
    {
        this.fixture = fixture;
    }

    PositionServiceClient Client(string vehicleNumber, Guid device = default)
    {
        // A default Guid means none was given, so passing Guid.Empty also gets a fresh one.
        var client = new PositionServiceClient(fixture.Logger) { VehicleNumber = vehicleNumber, DeviceIdentifier = device == default ? Guid.NewGuid() : device };
        client.SetServiceUrl(fixture.Server.ServiceUrl);
        return client;
    }

    /// <summary>
    /// The handler is attached before the call so the reply cannot arrive unheard. Handlers build
    /// up on a client that logs in more than once.
    /// </summary>
    static AuthenticateVehicleResponse Login(PositionServiceClient client, bool force = false) => ServerFixture.Wait<AuthenticateVehicleResponse>(done =>
    {
        client.LoggedIn += response => done(response);
        if (force)
            client.ForceLogin(client.VehicleNumber);
        else
            client.Login(client.VehicleNumber);
    });

    /// <summary>
    /// Each id becomes one position with status 2 and speed 30, its latitude shifted by id/1000; id
    /// 7 gives 57.707.
    /// </summary>
    static List<PositionModel> Positions(params int[] ids) => ids.Select(id => new PositionModel
    {
        iId = id, dtTime = DateTime.UtcNow, dfNS = 57.7 + id / 1000.0, dfEW = 11.97, iStatus = 2, dfSpeed = 30
    }).ToList();

    static SubmitPositionsWithDeviceIdentifierCompletedEventArgs SubmitWithDevice(PositionServiceClient client, List<PositionModel> positions) =>
        ServerFixture.Wait<SubmitPositionsWithDeviceIdentifierCompletedEventArgs>(done =>
        {
            client.PositionsWithDeviceIdentifierSubmitted += (sender, e) => done(e);
            client.SubmitPositionsWithDeviceIdentifier(positions);
        });

    [Fact]
    public void LoginIsRefusedWhileAnotherDeviceIsActiveUntilForced()
    {
        // The first device of 1001 logs in and gets vehicle name "Truck 1".
        var first = Login(Client("1001"));
        Assert.Equal(LoginCode.Successful, first.ResponseCode);
        Assert.Equal("Truck 1", first.Vehicle.strVehicleName);
        var second = Client("1001");
        // A second device of the same vehicle is refused until it forces the login.
        Assert.Equal(LoginCode.VehicleAlreadyActive, Login(second).ResponseCode);
        Assert.Equal(LoginCode.Successful, Login(second, force: true).ResponseCode);
    }

    /// <summary>Runs each completion on the pool and keeps what it threw.</summary>
    sealed class CompletionContext : SynchronizationContext
    {
        /// <summary>
        /// Thrown holds null if the posted callback returns and the exception if it throws.
        /// TrySetResult keeps only the first outcome. RunContinuationsAsynchronously keeps waiters
        /// from resuming on the pool thread inside Post.
        /// </summary>
        public readonly TaskCompletionSource<Exception> Thrown = new TaskCompletionSource<Exception>(TaskCreationOptions.RunContinuationsAsynchronously);

        public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ =>
        {
            try { d(state); Thrown.TrySetResult(null); }
            catch (Exception e) { Thrown.TrySetResult(e); }
        });
    }

    [Fact]
    public void LoginReplyWithNobodySubscribedIsDropped()
    {
        var client = Client("1004");
        var context = new CompletionContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(context);
        // The context is current only around Login. The test expects the reply to be posted to it
        // and to run without throwing, although no LoggedIn handler is attached.
        try { client.Login("1004"); }
        finally { SynchronizationContext.SetSynchronizationContext(previous); }
        Assert.True(context.Thrown.Task.Wait(ServerFixture.Timeout));
        Assert.Null(context.Thrown.Task.Result);
    }

    [Fact]
    public void PositionsWithDeviceIdentifierAreStoredUntilAnotherDeviceForcesItsWayIn()
    {
        var device = Client("2001");
        Login(device);
        var sent = SubmitWithDevice(device, Positions(7, 8));
        Assert.Equal(SubmitCode.Successful, sent.Result.ResponseCode);
        // UserState carries back the ids of the submitted positions, 7 and 8.
        Assert.Equal(new List<int> { 7, 8 }, sent.UserState);
        lock (fixture.Server.State)
            Assert.Equal(2, fixture.Server.State.Vehicle("2001").Positions.Count);

        Login(Client("2001"), force: true);
        // Once another device forces its way in to 2001, the first device's submit is answered
        // with VehicleAlreadyActive.
        Assert.Equal(SubmitCode.VehicleAlreadyActive, SubmitWithDevice(device, Positions(9)).Result.ResponseCode);
    }

    [Fact]
    public void PlainAndTokenSubmitsStorePositions()
    {
        var client = Client("2002");
        var plain = ServerFixture.Wait<SubmitPositionsCompletedEventArgs>(done =>
        {
            client.PositionsSubmitted += (sender, e) => done(e);
            client.SubmitPositions(Positions(1, 2, 3));
        });
        // The plain submit needs no login and reports the stored count, 3, as its result.
        Assert.Equal(3, plain.Result);

        Login(client);
        lock (fixture.Server.State)
            client.CurrentSessionToken = fixture.Server.State.Vehicle("2002").SessionToken.Value;
        var withToken = ServerFixture.Wait<SubmitPositionsWithTokenCompletedEventArgs>(done =>
        {
            client.PositionsWithTokenSubmitted += (sender, e) => done(e);
            client.SubmitPositionsWithToken(Positions(4));
        });
        Assert.Equal(SubmitCode.Successful, withToken.Result.ResponseCode);
        lock (fixture.Server.State)
            Assert.Equal(4, fixture.Server.State.Vehicle("2002").Positions.Count);
    }

    [Fact]
    public void RegisteredMaterialLoadIsReportedWithItsId()
    {
        var client = Client("1002");
        var load = new MaterialLoadModel { Id = 42, Amount = 7.5, Material = "Gravel", Unit = "t", TimeStamp = DateTime.UtcNow };
        var registered = ServerFixture.Wait<(bool, int)>(done =>
        {
            client.MaterialLoadRegistered += (success, id) => done((success, id));
            client.RegisterMaterialLoad(load);
        });
        // The registration reports success together with the model's own Id, 42.
        Assert.Equal((true, 42), registered);
        lock (fixture.Server.State)
            Assert.Equal("Gravel", fixture.Server.State.Vehicle("1002").RegisteredMaterialLoads.Single().Material);
    }

    [Fact]
    public void VehicleStatusesAndStatusButtons()
    {
        var client = Client("1002");
        var statuses = ServerFixture.Wait<List<LocoButton>>(done =>
        {
            client.VehicleStatusesByVehicleNumberReceived += s => done(s);
            client.GetVehicleStatusesByVehicleNumber();
        });
        Assert.Equal(new[] { "Driving", "Plowing", "Salting", "Break" }, statuses.Select(s => s.Text));
        // Of the four statuses, the fourth, "Break", is momentary.
        Assert.True(statuses[3].Momental);

        var groups = ServerFixture.Wait<IEnumerable<VehicleStatusButtonGroupModel>>(done =>
        {
            client.VehicleStatusButtonsByVehicleNumberReceived += g => done(g);
            client.GetVehicleStatusButtonsByVehicleNumber();
        });
        Assert.Equal(new[] { "Work", "Other" }, groups.Select(g => g.Name));

        var both = ServerFixture.Wait<GetVehicleStatusesAndButtonsForVehicleResponse>(done =>
        {
            client.VehicleStatusesAndButtonsByVehicleNumberReceived += r => done(r);
            client.GetVehicleStatusesAndButtonsByVehicleNumber();
        });
        // The combined call returns the default status name, the four loco buttons and the button
        // groups in one response.
        Assert.Equal(ServiceResponseCode.Ok, both.Status.Code);
        Assert.Equal("Idle", both.DefaultStatusName);
        Assert.Equal(4, both.LocoButtons.Length);
        Assert.Equal(2, both.VehicleStatusButtonGroups[0].VehicleStatusButtons.Length);
    }

    [Fact]
    public void GroupPositionsReachBothEvents()
    {
        var client = Client("1001");
        VehicleModel[] colleagues = null;
        // Group positions raise two events. The colleague event may come after done, so it is
        // waited for by spinning, and it must carry the very same array.
        client.ColleagueVehicleModelsReceived += (sender, vehicles) => colleagues = vehicles;
        var group = ServerFixture.Wait<VehicleModel[]>(done =>
        {
            client.VehicleGroupPositionsReceived += vehicles => done(vehicles);
            client.GetVehicleGroupPositions(10);
        });
        Assert.Equal(new[] { "1002", "1003" }, group.Select(v => v.strVehicleNumber));
        Assert.Equal("Plowing", group[0].strVehicleStatus);
        Assert.True(SpinWaitFor(() => colleagues != null));
        Assert.Same(group, colleagues);
    }

    /// <summary>
    /// SpinUntil gives up after ServerFixture.Timeout and then returns false, which the caller
    /// asserts against.
    /// </summary>
    static bool SpinWaitFor(Func<bool> condition) => System.Threading.SpinWait.SpinUntil(condition, ServerFixture.Timeout);

    [Fact]
    public void IOStatusesByBothCallsAndTheModelFileRoundTrip()
    {
        var client = Client("1001");
        var list = ServerFixture.Wait<(bool, List<IOStatusModel>)>(done =>
        {
            client.GetVehicleIOStatuses((ok, statuses) => done((ok, statuses)));
        });
        Assert.True(list.Item1);
        Assert.Equal(new[] { "Plowing", "Salting" }, list.Item2.Select(s => s.VehicleStatusName));

        var model = ServerFixture.Wait<(bool, IOStatusesModel)>(done => client.GetIOStatusesForVehicle((ok, m) => done((ok, m))));
        Assert.True(model.Item1);
        // A guid file name keeps runs from clashing in the temp folder.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        model.Item2.SaveIOStatusesToFile(file);
        var read = IOStatusesModel.ReadVehicleIOStatusesFromFile(file);
        File.Delete(file);
        Assert.Equal("Idle", read.DefaultStatusName);
        // The default colour, the name and the second status's sprinkler state must survive the
        // XML save and read.
        Assert.Equal(128, read.DefaultStatusColor.R);
        Assert.Equal(VehicleHistoryServiceSprinklerStatus.SPRINKLER_ACTIVE, read.IOStatuses[1].SprinklerStatus);
        // Reading a file that no longer exists returns null rather than throwing.
        Assert.Null(IOStatusesModel.ReadVehicleIOStatusesFromFile(file));
    }

    [Fact]
    public void HandlingOfficerGroupSettingsOfTheCustomer()
    {
        var settings = ServerFixture.Wait<(bool, List<HandlingOfficerGroupSetting>)>(done =>
            Client("1001").GetHandlingOfficerGroupsSettings((ok, groups) => done((ok, groups))));
        Assert.True(settings.Item1);
        Assert.Equal(new[] { "Roads north", "Roads south" }, settings.Item2.Select(g => g.HandlingOfficerGroupName));
    }

    [Fact]
    public void DeviationsAndInspectionCommentsAreStored()
    {
        var client = Client("1003");
        var deviation = new DeviationModel { UId = Guid.NewGuid(), Time = DateTime.UtcNow, NS = 59.34, EW = 18.05, Note = "Pothole", ImageData = new byte[] { 1, 2, 3 } };
        var submitted = ServerFixture.Wait<(bool, Exception)>(done => client.SubmitDeviations(new List<DeviationModel> { deviation }, (ok, ex) => done((ok, ex))));
        // The callback reports success and a null exception when the deviation is stored.
        Assert.Equal((true, (Exception)null), submitted);

        Assert.True(ServerFixture.Wait<bool>(done => client.SubmitInspectionComment(DateTime.UtcNow, "Ice on the bridge", "Snow", "Icy", done)));
        lock (fixture.Server.State)
        {
            var vehicle = fixture.Server.State.Vehicle("1003");
            // The server keeps the image bytes and stamps the deviation with the client's vehicle
            // number.
            Assert.Equal(new byte[] { 1, 2, 3 }, vehicle.Deviations.Single().ImageData);
            Assert.Equal("1003", vehicle.Deviations.Single().VehicleNumber);
            Assert.Equal("Ice on the bridge", vehicle.InspectionComments.Single().Comment);
        }
    }
}
