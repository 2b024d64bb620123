// The back-office stand-in: the REST services under {ServiceUrl}api/{Controller}/{Action} that the 006 clients call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenreTor.AppService.RestServices;
using FenreTor.AppService.RestServices.ActionPoints;
using FenreTor.AppService.RestServices.Elrapp;
using FenreTor.AppService.RestServices.VehicleAppInfo;
using FenreTor.AppService.RestServices.VehicleExtraData;
using FenreTor.AppService.RestServices.VehicleProjects;
using FenreTor.AppService.RestServices.VehicleSessions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Server
{
    /// <summary>
    /// Every action takes the vehicle from the vehicleNumber query parameter: an unknown vehicle is a 404, a missing or
    /// malformed parameter or body a 400. Bodies are JSON (Newtonsoft, as the clients read and write them).
    /// </summary>
    static class RestApi
    {
        const double ClosestRoadMaxMeters = 100;

        /// <summary>One request: its query, and its body as text or as a form with files.</summary>
        sealed class Call
        {
            public HttpRequest Request;
            public string Body;
            public IFormCollection Form;

            public string Text(string name) => Request.Query[name].FirstOrDefault() ?? throw new FormatException("Missing " + name);
            public int Int(string name) => int.Parse(Text(name), CultureInfo.InvariantCulture);
            public double Double(string name) => double.Parse(Text(name), CultureInfo.InvariantCulture);
            public byte[] File(string name)
            {
                var file = Form?.Files[name] ?? throw new FormatException("Missing file " + name);
                using var stream = new MemoryStream();
                file.CopyTo(stream);
                return stream.Length > 0 ? stream.ToArray() : throw new FormatException("Empty file " + name);
            }
            public T Json<T>() => JsonConvert.DeserializeObject<T>(Body) ?? throw new FormatException("Missing body");
        }

        static T Response<T>(AppServiceCode code = AppServiceCode.Ok) where T : AppServiceResponse, new() => new T { Code = code };

        /// <summary>A list's code: Ok with items, NotFound without.</summary>
        static AppServiceCode Found<TItem>(List<TItem> items) => items.Count > 0 ? AppServiceCode.Ok : AppServiceCode.NotFound;

        public static void Map(WebApplication app, string servicePath, ServerState state)
        {
            void Get(string route, Func<Call, Vehicle, object> handler) => app.MapGet(servicePath + "api/" + route, context => Handle(context, state, handler));
            void Post(string route, Func<Call, Vehicle, object> handler) => app.MapPost(servicePath + "api/" + route, context => Handle(context, state, handler));

            Post("ActionPointsService/UploadActionPointImage", (c, v) =>
            {
                var guid = c.Request.Query["guid"].FirstOrDefault();
                v.ActionPointImages.Add(new ActionPointImage
                {
                    ActionPointId = c.Int("actionPointId"), ImageType = c.Int("imageType"), Data = c.File("apimage"),
                    Uid = string.IsNullOrEmpty(guid) ? null : Guid.Parse(guid)
                });
                return Response<AddActionPointImageResponse>();
            });

            Get("ElrappService/GetBasicRSchemaForms", (c, v) =>
            {
                double ns = c.Double("ns"), ew = c.Double("ew");
                int distance = c.Int("distance");
                var forms = state.ElrappSchemas.Where(s => s.Customer == v.Customer && ServerState.Distance(ns, ew, s.Form.Position.Lat, s.Form.Position.Lng) <= distance)
                    .Select(s => new BasicRSchemaFormModel { Id = s.Form.Id, Type = s.Form.Type, Position = s.Form.Position }).ToList();
                return new BasicRSchemaFormsResponse { Code = Found(forms), Forms = forms };
            });
            Get("ElrappService/GetRSchemaForm", (c, v) => Schema(state, v, c.Int("elrappRSchemaId")) is ElrappSchema schema
                ? new ElrappRSchemaResponse { Form = schema.Form } : Results.NotFound("No such schema"));
            Get("ElrappService/GetElrappMetadata", (c, v) => new ElrappMetadataResponse { AttachmentCategories = state.AttachmentCategories });
            Get("ElrappService/GetContracts", (c, v) =>
            {
                var contracts = state.Contracts.Where(k => k.Customer == v.Customer).Select(k => new ElrappContractModel { Id = k.Id, Name = k.Name }).ToList();
                return new ElrappContractsResponse { Code = Found(contracts), Contracts = contracts };
            });
            Post("ElrappService/AddOrUpdateElrappSchema", (c, v) =>
            {
                var form = c.Json<AddOrUpdateElrappRequest>().Form;
                if (form?.Position == null)
                    return Results.BadRequest("A form with a position is needed");
                var schema = form.Id == 0 ? new ElrappSchema { Customer = v.Customer } : Schema(state, v, form.Id);
                if (schema == null)
                    return Results.NotFound("No such schema");
                if (form.Id == 0)
                {
                    form.Id = state.ElrappSchemas.Select(s => s.Form.Id).DefaultIfEmpty().Max() + 1;
                    state.ElrappSchemas.Add(schema);
                }
                schema.Form = form;
                return new AddOrUpdateElrappResponse { Id = form.Id };
            });
            Post("ElrappService/UploadElrappAttachment", (c, v) =>
            {
                var schema = Schema(state, v, c.Int("elrappRSchemaId"));
                if (schema == null)
                    return Results.NotFound("No such schema");
                var category = c.Request.Query["attachmentCategoryId"].FirstOrDefault();
                schema.Attachments.Add(new ElrappAttachment
                {
                    FileName = c.Text("fileName"), MimeType = c.Text("mimeType"), Data = c.File("elrappattachment"),
                    CategoryId = category == null ? null : int.Parse(category, CultureInfo.InvariantCulture)
                });
                return Response<UploadElrappAttachmentResponse>();
            });
            Get("ElrappService/GetClosestRoadReference", (c, v) =>
            {
                double ns = c.Double("ns"), ew = c.Double("ew"), along = 0;
                var road = state.Roads.OrderBy(r => r.DistanceTo(ns, ew, out _)).FirstOrDefault(r => r.DistanceTo(ns, ew, out along) <= ClosestRoadMaxMeters);
                if (road == null)
                    return Response<ClosestRoadReferenceResponse>(AppServiceCode.NotFound);
                var response = Response<ClosestRoadReferenceResponse>();
                response.VSRData = new VSRDataModel
                {
                    Category = road.Category, Number = road.Number, Section = road.Section, SectionPart = road.SectionPart,
                    MeterFrom = road.MeterFrom, MeterTo = road.MeterTo, Meter = Math.Round(road.MeterFrom + along), MetersFromStart = (int)Math.Round(along),
                    MeterDirection = Direction.Forward, NS = ns, EW = ew
                };
                return response;
            });
            Get("ElrappService/GetHandlingOfficerGroups", (c, v) =>
            {
                var groups = state.CustomerOf(v).HandlingOfficerGroups.Select(g => new HandlingOfficerGroupModel
                {
                    HandlingOfficerGroupId = g.HandlingOfficerGroupId, HandlingOfficerGroupName = g.HandlingOfficerGroupName, ProcessCodeListId = g.ProcessCodeListId
                }).ToList();
                return new HandlingOfficerGroupsResponse { Code = Found(groups), HandlingOfficerGroups = groups };
            });

            Get("RoadGraphService/DownloadRoadGraphArea", (c, v) =>
            {
                double ns = c.Double("ns"), ew = c.Double("ew"), radius = c.Double("radius");
                var roads = state.Roads.Where(r => r.DistanceTo(ns, ew, out _) <= radius).ToList();
                return Results.Bytes(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(roads)), "application/json");
            });

            Post("VehicleExtraDataService/AddAccelerometerData", (c, v) =>
            {
                v.AccelerometerData.AddRange(c.Json<List<AddAccelerometerDataRequest>>());
                return Response<AddAccelerometerDataResponse>();
            });
            Post("VehicleExtraDataService/AddMicrophoneData", (c, v) =>
            {
                v.MicrophoneData.AddRange(c.Json<List<AddMicrophoneDataRequest>>());
                return Response<AddMicrophoneDataResponse>();
            });

            Get("VehicleProjectService/VehicleProjects", (c, v) =>
            {
                var projects = state.Projects.Where(p => p.Customer == v.Customer).Select(p => new VehicleProjectModel { Id = p.Id, Name = p.Name }).ToList();
                return new VehicleProjectsResponse { Code = Found(projects), Projects = projects };
            });
            Post("VehicleProjectService/AddVehicleActiveProjects", (c, v) =>
            {
                var requests = c.Json<List<AddVehicleActiveProjectsRequest>>();
                if (requests.Any(r => !state.Projects.Any(p => p.Id == r.ProjectId && p.Customer == v.Customer)))
                    return Response<AddVehicleActiveProjectsResponse>(AppServiceCode.NotFound);
                if (requests.Count > 0)
                    v.ActiveProjectId = requests[^1].ProjectId;
                return Response<AddVehicleActiveProjectsResponse>();
            });

            Get("VehicleSessionService/ActiveVehicleSession", (c, v) => v.SessionToken is Guid token
                ? new ActiveVehicleSessionResponse { SessionToken = token, Started = v.SessionStarted }
                : Response<ActiveVehicleSessionResponse>(AppServiceCode.NotFound));
            Get("VehicleSessionService/PreviousAutomaticallyFinishedVehicleSession", (c, v) => v.FinishedSession is FinishedSession { Automatically: true } finished
                ? new PreviousAutomaticallyFinishedVehicleSessionResponse { SessionToken = finished.Token, Started = finished.Started, Finished = finished.Finished }
                : Response<PreviousAutomaticallyFinishedVehicleSessionResponse>(AppServiceCode.NotFound));
            Get("VehicleSessionService/SprinklerMaterials", (c, v) =>
            {
                var materials = state.Materials.Where(m => m.Customer == v.Customer).Select(m => new SprinklerMaterialModel { Id = m.Id, Name = m.Name, Unit = m.Unit }).ToList();
                return new SprinklerMaterialsReponse { Code = Found(materials), Materials = materials };
            });
            Post("VehicleSessionService/FinishVehicleSession", (c, v) =>
            {
                var request = c.Json<FinishVehicleSessionRequest>();
                if (request.SessionToken != v.SessionToken)
                    return Response<FinishVehicleSessionResponse>(AppServiceCode.NotFound);
                v.FinishedSession = new FinishedSession { Token = request.SessionToken, Started = v.SessionStarted, Finished = request.Finished };
                v.ActiveDevice = null;
                v.SessionToken = null;
                return Response<FinishVehicleSessionResponse>();
            });

            Post("VehicleAppInfoService/AddAppVersion", (c, v) =>
            {
                var request = JsonConvert.DeserializeObject<AddAppVersionRequest>(c.Body);
                if (string.IsNullOrEmpty(request?.Version))
                    return Results.BadRequest("Version missing");
                v.AppVersions.Add(request);
                return Response<AddAppVersionResponse>();
            });
        }

        static ElrappSchema Schema(ServerState state, Vehicle vehicle, int id) => state.ElrappSchemas.FirstOrDefault(s => s.Form.Id == id && s.Customer == vehicle.Customer);

        static async Task Handle(HttpContext context, ServerState state, Func<Call, Vehicle, object> handler)
        {
            var call = new Call { Request = context.Request };
            if (context.Request.HasFormContentType)
                call.Form = await context.Request.ReadFormAsync();
            else
                call.Body = await new StreamReader(context.Request.Body).ReadToEndAsync();
            object result;
            try
            {
                lock (state)
                {
                    var vehicle = state.Vehicle(context.Request.Query["vehicleNumber"].FirstOrDefault());
                    result = vehicle == null ? Results.NotFound("Unknown vehicle") : handler(call, vehicle);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is JsonException || ex is ArgumentException || ex is OverflowException)
            {
                result = Results.BadRequest(ex.Message);
            }
            if (result is IResult httpResult)
                await httpResult.ExecuteAsync(context);
            else
                await Results.Text(JsonConvert.SerializeObject(result), "application/json").ExecuteAsync(context);
        }
    }
}
