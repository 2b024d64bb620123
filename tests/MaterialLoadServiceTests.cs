/*
 * Calls the material-load service wrapper directly against the server of the shared ServerFixture.
 * It checks each operation's response code and, where needed, what the server stored for the
 * vehicle. xUnit builds a new instance for each test, so each test gets a fresh wrapper for
 * vehicle 1001, and switching VehicleNumber affects only that test. Most calls use the callback
 * overloads, turned into blocking results by ServerFixture.Wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenreTor.AppService.MaterialLoadServiceConsumer;
using Xunit;

public class MaterialLoadServiceTests : IClassFixture<ServerFixture>
{
    /// <summary>
    /// One fixture is shared by every test in the class, so server state carries over from test to
    /// test.
    /// </summary>
    readonly ServerFixture fixture;
    readonly MaterialLoadServiceWrapper wrapper;

    public MaterialLoadServiceTests(ServerFixture fixture)
    {
        this.fixture = fixture;
        wrapper = new MaterialLoadServiceWrapper(fixture.Logger) { VehicleNumber = "1001" };
        wrapper.SetServiceUrl(fixture.Server.ServiceUrl);
    }

    /// <summary>
    /// Load gives each start request a fresh identifier, fixed coordinates, a maximum weight of 20
    /// and load type 1.
    /// </summary>
    static MaterialLoadRequest Load(double amount) => new MaterialLoadRequest
    {
        Identifier = Guid.NewGuid(), TimeStamp = DateTime.UtcNow, NS = 59.33, EW = 18.06, Amount = amount, MaxWeight = 20, MaterialLoadLoadTypeId = 1
    };

    /// <summary>
    /// UnloadAtDistributor finishes the current load by unloading into the distributor vehicle with
    /// the given id.
    /// </summary>
    static FinishMaterialLoadRequest UnloadAtDistributor(int vehicleId) => new FinishMaterialLoadRequest
    {
        Identifier = Guid.NewGuid(), DateTimeUtc = DateTime.UtcNow, UnloadingType = MaterialLoadMaterialLoadUnloadingType.DistributorVehicle, DistributorVehicleId = vehicleId
    };

    [Fact]
    public void VisibleProjectsAreTheCustomers()
    {
        var response = ServerFixture.Wait<VisibleProjectsResponse>(wrapper.GetVisibleProjects);
        Assert.Equal(ServiceResponseCode.Ok, response.Status.Code);
        Assert.Equal(new[] { "Highway 73 resurfacing", "Bridge 12 repair" }, response.Projects.Select(p => p.Name));
    }

    [Fact]
    public async Task LoadsStartedAndFinishedAtADistributor()
    {
        // Vehicle 1002 runs two full cycles: start 10 and finish at distributor 103, then start
        // 2.5 and finish there again.
        wrapper.VehicleNumber = "1002";
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<MaterialLoadResponse>(done => wrapper.StartMaterialLoad(Load(10), done)).Status.Code);
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<FinishMaterialLoadResponse>(done => wrapper.FinishMaterialLoad(UnloadAtDistributor(103), done)).Status.Code);
        // This StartMaterialLoad overload returns the response itself. Running it on the pool
        // under WaitAsync makes the test fail after ServerFixture.Timeout instead of hanging.
        var blocking = await Task.Run(() => wrapper.StartMaterialLoad(Load(2.5))).WaitAsync(ServerFixture.Timeout);
        Assert.Equal(ServiceResponseCode.Ok, blocking.Status.Code);
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<FinishMaterialLoadResponse>(done => wrapper.FinishMaterialLoad(UnloadAtDistributor(103), done)).Status.Code);

        // Vehicle 1003 asks for its accumulated material after 1002's unloads at distributor 103.
        wrapper.VehicleNumber = "1003";
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<AccumulatedMaterialResponse>(wrapper.GetAccumulatedMaterial).Status.Code);
    }

    [Fact]
    public void MaterialLoggingsAreTakenAsOneBatch()
    {
        var loggings = new List<MaterialLoggingRequest>
        {
            new MaterialLoggingRequest { Identifier = Guid.NewGuid(), DateTimeUtc = DateTime.UtcNow, Amount = 3, MaterialLoadLoadTypeId = 2, MaterialLoadProjectId = 1, RoadLink = "73" },
            new MaterialLoggingRequest { Identifier = Guid.NewGuid(), DateTimeUtc = DateTime.UtcNow, Amount = 4, MaterialLoadLoadTypeId = 1 }
        };
        // Both loggings go in one call. The second has no project or road link. The server must
        // hold exactly these identifiers for 1001, in the order sent.
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<MaterialLoggingResponse>(done => wrapper.StartAndFinishMaterialLoad(loggings, done)).Status.Code);
        lock (fixture.Server.State)
            Assert.Equal(loggings.Select(l => l.Identifier), fixture.Server.State.Vehicle("1001").MaterialLoggings.Select(l => l.Identifier));
    }

    [Fact]
    public void ProjectChangeInBothForms()
    {
        var change = new ProjectChangeRequest { ChangeToProjectId = 2, ChangeTime = DateTime.UtcNow };
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<ProjectChangeResponse>(done => wrapper.ProjectChange(change, done)).Status.Code);
        // The first form uses the wrapper's VehicleNumber, 1001; this form names vehicle 1004
        // explicitly, and each vehicle keeps its own active project.
        Assert.Equal(ServiceResponseCode.Ok, ServerFixture.Wait<ProjectChangeResponse>(done => wrapper.ProjectChange(new ProjectChangeRequest { ChangeToProjectId = 1 }, "1004", done)).Status.Code);
        lock (fixture.Server.State)
        {
            Assert.Equal(2, fixture.Server.State.Vehicle("1001").ActiveProjectId);
            Assert.Equal(1, fixture.Server.State.Vehicle("1004").ActiveProjectId);
        }
    }

    [Fact]
    public void DistributorsAndDepots()
    {
        var distributors = ServerFixture.Wait<VisibleDistributorsResponse>(done => wrapper.GetDistributors(done, 59.30, 18.10));
        Assert.Contains(distributors.Distributors, d => d.Id == 103);
        // The depot coordinates differ slightly from the distributor ones; the test expects "North
        // depot" within the depots returned for them.
        var depots = ServerFixture.Wait<VisibleDepotsResponse>(done => wrapper.GetDepots(done, 59.30, 18.08));
        Assert.Contains(depots.Depots, d => d.Name == "North depot");
    }

    [Fact]
    public void GroupProximityInfo()
    {
        var info = ServerFixture.Wait<List<VehicleProximityInfo>>(done => wrapper.GetVehicleGroupInfo(10, 59.332, 18.07, done));
        Assert.Contains(info, i => i.Vehicle.strVehicleNumber == "1002");
    }

    [Fact]
    public void CloseRoads()
    {
        Assert.Contains(ServerFixture.Wait<List<RoadLinkModel>>(done => wrapper.GetCloseRoads(59.3305, 18.0625, done)), r => r.iRoadLinkId == 5001);
    }
}
