/*
 * Integration tests that drive each REST service client against the StubServer from ServerFixture.
 * Each test builds a client with the fixture's logger and a vehicle number, points it at one of
 * the stub's two URL forms, and makes calls. It then checks either the responses or the
 * per-vehicle state the stub recorded, always reading that state under a lock on Server.State.
 * Most tests end by switching to vehicle "9999" and checking the client's failure result, which is
 * null, 0 or NotFound depending on the client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using FenreTor.AppService.RestServices;
using FenreTor.AppService.RestServices.ActionPoints;
using FenreTor.AppService.RestServices.Clients;
using FenreTor.AppService.RestServices.Clients.Droid;
using FenreTor.AppService.RestServices.CommonModels;
using FenreTor.AppService.RestServices.Elrapp;
using FenreTor.AppService.RestServices.VehicleAppInfo;
using FenreTor.AppService.RestServices.VehicleExtraData;
using FenreTor.AppService.RestServices.VehicleProjects;
using FenreTor.AppService.RestServices.VehicleSessions;
using Server;
using Xunit;

/// <summary>
/// Through IClassFixture, xUnit creates one ServerFixture for the whole class and disposes it after
/// the last test, so every test here talks to the same running stub and sees the same state.
/// </summary>
public class RestClientTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture fixture;
    StubServer Server => fixture.Server;

    public RestClientTests(ServerFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// Takes the state lock itself; since C# locks are re-entrant, tests can also call it inside
    /// their own lock block, which they do whenever they read several fields of the returned record
    /// together.
    /// </summary>
    Vehicle Vehicle(string number)
    {
        lock (Server.State)
            return Server.State.Vehicle(number);
    }

    [Fact]
    public async Task ActionPointImageUpload()
    {
        var client = new ActionPointsServiceClient(fixture.Logger) { CurrentVehicleNumber = "1001" };
        // Some tests use ServiceUrlWithoutSlash and others ServiceUrl, so both URL forms reach the
        // stub.
        client.SetServiceUrl(Server.ServiceUrlWithoutSlash);
        var request = new AddActionPointImageRequest { ActionPointId = 12, Uid = Guid.NewGuid(), ImageType = ImageType.After };
        Assert.Equal(AppServiceCode.Ok, (await client.UploadActionPointImage(request, new byte[] { 0xFF, 0xD8, 0xFF })).Code);
        // Expects the stub to have stored id 12, the ImageType.After request as the number 1, and
        // all three uploaded bytes.
        lock (Server.State)
            Assert.Equal((12, 1, 3), (Vehicle("1001").ActionPointImages[0].ActionPointId, Vehicle("1001").ActionPointImages[0].ImageType, Vehicle("1001").ActionPointImages[0].Data.Length));
        client.CurrentVehicleNumber = "9999";
        // Upload failures come back as a null response, not as a response carrying an error code.
        Assert.Null(await client.UploadActionPointImage(request, new byte[] { 1 }));
    }

    [Fact]
    public async Task ElrappCalls()
    {
        var client = new ElrappRestServiceClient(fixture.Logger) { CurrentVehicleNumber = "1001" };
        client.SetServiceUrl(Server.ServiceUrl);
        var form = new ElrappRSchemaModel
        {
            Type = RSchemaType.R5, Position = new CoordinateModel { Lat = 59.3357, Lng = 18.0508 }, RoadReference = new VSRDataModel { Category = "K", Number = 12 },
            ContractId = 2, HandlingOfficerGroupId = 2, Text = "Crack in the bridge barrier"
        };
        // The id the stub assigns is reused by every later Elrapp call in this test.
        int id = (await client.SendElrapp(new AddOrUpdateElrappRequest { Form = form })).Id;
        var sent = (await client.GetRSchemaForm(id)).Form;
        Assert.Equal((RSchemaType.R5, 12, 2, 2, "Crack in the bridge barrier"), (sent.Type, sent.RoadReference.Number, sent.ContractId, sent.HandlingOfficerGroupId, sent.Text));
        // A search around the form's own position must find it again, with its latitude intact.
        Assert.Contains((await client.GetBasicRSchemaForms(59.3357, 18.0508, 100)).Forms, f => f.Id == id && f.Position.Lat == 59.3357);
        Assert.Equal(AppServiceCode.Ok, (await client.UploadElrappAttachment(id, "photo.jpg", new byte[] { 1, 2 }, 48, "image/jpeg")).Code);
        // The expected metadata, contract and officer-group values come from data already seeded
        // in the stub.
        Assert.Equal(R5AttachmentCategory.Damage, (await client.GetElrappMetadata()).AttachmentCategories[0].Id);
        Assert.Equal("Bridge maintenance 2025", (await client.GetElrappContracts()).Contracts[1].Name);
        Assert.Equal(11, (await client.GetHandlingOfficerGroups()).HandlingOfficerGroups[1].ProcessCodeListId);
        // GetClosestVSRData reports through a callback rather than a Task, so Wait runs it on the
        // thread pool and blocks until its first value arrives.
        var closest = ServerFixture.Wait<VSRDataModel>(done => client.GetClosestVSRData(59.3355, 18.051, done));
        Assert.Equal("K", closest.Category);
        // A point well away from the seeded road yields null through the callback.
        Assert.Null(ServerFixture.Wait<VSRDataModel>(done => client.GetClosestVSRData(59.5, 18.5, done)));
        // An unknown form id gives a null response.
        Assert.Null(await client.GetRSchemaForm(99));
    }

    [Fact]
    public async Task RoadGraphDownloadReportsProgress()
    {
        var client = new RoadGraphServiceClient(fixture.Logger) { CurrentVehicleNumber = "1001" };
        client.SetServiceUrl(Server.ServiceUrl);
        // A ConcurrentBag because Report may run on whatever thread the download continues on.
        var reported = new ConcurrentBag<double>();
        // Unlike Progress<T>, which posts each report, SyncProgress calls the delegate straight
        // away, so the 1.0 report is in the bag when the await returns.
        var progress = new SyncProgress(reported.Add);
        using var destination = new MemoryStream();
        long length = await client.DownloadRoadGraphArea(progress, 59.331, 18.065, 1000, destination);
        // The returned length must match the bytes actually written to the destination stream.
        Assert.Equal(destination.Length, length);
        Assert.Contains(1.0, reported);
        string graph = Encoding.UTF8.GetString(destination.ToArray());
        Assert.Contains("Ringroad", graph);
        using var cancelled = new MemoryStream();
        // With an already-cancelled token the client returns 0 and writes nothing; a null progress
        // is accepted here.
        Assert.Equal(0, await client.DownloadRoadGraphArea(null, 59.331, 18.065, 1000, cancelled, new System.Threading.CancellationToken(true)));
        Assert.Equal(0, cancelled.Length);
        client.CurrentVehicleNumber = "9999";
        // A failed download is also reported as 0, so callers cannot tell it apart from
        // cancellation by the result alone.
        Assert.Equal(0, await client.DownloadRoadGraphArea(progress, 59.331, 18.065, 1000, new MemoryStream()));
    }

    /// <summary>Reports on the calling thread, so the final report is in when the download returns.</summary>
    sealed class SyncProgress : IProgress<double>
    {
        readonly Action<double> report;
        public SyncProgress(Action<double> report) => this.report = report;
        public void Report(double value) => report(value);
    }

    [Fact]
    public async Task VehicleExtraDataUploads()
    {
        var client = new VehicleExtraDataServiceClient(fixture.Logger) { CurrentVehicleNumber = "1002" };
        client.SetServiceUrl(Server.ServiceUrlWithoutSlash);
        // The same DateTime is sent in both lists, so the stored times can be compared exactly.
        var time = DateTime.UtcNow;
        Assert.Equal(AppServiceCode.Ok, (await client.AddAccelerometerData(new List<AddAccelerometerDataRequest> { new AddAccelerometerDataRequest { Time = time, X = 0.3, Y = -0.1, Z = 9.8 } })).Code);
        Assert.Equal(AppServiceCode.Ok, (await client.AddMicrophoneData(new List<AddMicrophoneDataRequest> { new AddMicrophoneDataRequest { Time = time, SoundLevel = 71.5 } })).Code);
        lock (Server.State)
            Assert.Equal((time, 9.8, time, 71.5), (Vehicle("1002").AccelerometerData[0].Time, Vehicle("1002").AccelerometerData[0].Z, Vehicle("1002").MicrophoneData[0].Time, Vehicle("1002").MicrophoneData[0].SoundLevel));
        client.CurrentVehicleNumber = "9999";
        // Even an empty list gets a null response for this vehicle.
        Assert.Null(await client.AddMicrophoneData(new List<AddMicrophoneDataRequest>()));
    }

    [Fact]
    public async Task VehicleProjects()
    {
        var client = new VehicleProjectServiceClient(fixture.Logger) { CurrentVehicleNumber = "2001" };
        client.SetServiceUrl(Server.ServiceUrlWithoutSlash);
        // Assert.Single requires the stub to offer exactly one project for vehicle 2001.
        var project = Assert.Single((await client.GetVehicleProjects()).Projects);
        Assert.Equal("Town streets", project.Name);
        Assert.Equal(AppServiceCode.Ok, (await client.AddVehicleActiveProjects(new List<AddVehicleActiveProjectsRequest> { new AddVehicleActiveProjectsRequest { ProjectId = project.Id } })).Code);
        lock (Server.State)
            Assert.Equal(project.Id, Vehicle("2001").ActiveProjectId);
        client.CurrentVehicleNumber = "9999";
        Assert.Null(await client.GetVehicleProjects());
    }

    [Fact]
    public async Task VehicleSessionCalls()
    {
        var client = new VehicleSessionServiceClient(fixture.Logger) { CurrentVehicleNumber = "2002" };
        client.SetServiceUrl(Server.ServiceUrl);
        Guid previous = Guid.NewGuid(), token = Guid.NewGuid();
        // The tokens are written straight into the stub's state under the lock, before any client
        // call reads them.
        lock (Server.State)
        {
            Vehicle("2002").FinishedSession = new FinishedSession { Token = previous, Automatically = true };
            Vehicle("2002").SessionToken = token;
        }
        Assert.Equal(previous, (await client.GetPreviousAutomaticallyFinishedVehicleSession()).SessionToken);
        Assert.Equal(token, (await client.GetActiveVehicleSession()).SessionToken);
        Assert.Equal("Brine", Assert.Single((await client.GetSprinklerMaterials()).Materials).Name);
        var finished = DateTime.UtcNow;
        // Finishing the session must replace the seeded FinishedSession with the active token and
        // this finish time.
        Assert.Equal(AppServiceCode.Ok, (await client.FinishVehicleSession(new FinishVehicleSessionRequest { SessionToken = token, Finished = finished })).Code);
        lock (Server.State)
            Assert.Equal((token, finished), (Vehicle("2002").FinishedSession.Token, Vehicle("2002").FinishedSession.Finished));
        client.CurrentVehicleNumber = "9999";
        Assert.Null(await client.GetActiveVehicleSession());
    }

    [Fact]
    public async Task AppVersionIsReported()
    {
        var client = new VehicleAppInfoServiceClient(fixture.Logger) { CurrentVehicleNumber = "1003" };
        client.SetServiceUrl(Server.ServiceUrl);
        var request = new AddAppVersionRequest { MobileApp = 0, MobilePlatform = 0, Version = "50704300", Hardware = "Pixel", OSVersion = "14" };
        Assert.Equal(AppServiceCode.Ok, (await client.AddAppVersion(request)).Code);
        // This overload is not awaited, so the test polls the stub until a second version is
        // recorded or Timeout runs out.
        client.AddAppVersion(0, 0, "50704301", "Pixel", "14");
        Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (Server.State) return Vehicle("1003").AppVersions.Count == 2; }, ServerFixture.Timeout));
        client.CurrentVehicleNumber = "9999";
        // This client reports an unknown vehicle as a response with NotFound, where the other
        // clients here return null.
        Assert.Equal(AppServiceCode.NotFound, (await client.AddAppVersion(request)).Code);
    }
}
