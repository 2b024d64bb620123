// The back-office stand-in: the REST services under {ServiceUrl}api/{Controller}/{Action} that the 006 clients call.
using System;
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
using Newtonsoft.Json.Linq;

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
            public JArray Array() => JArray.Parse(Body);
        }

        static T Response<T>(AppServiceCode code = AppServiceCode.Ok) where T : AppServiceResponse, new() => new T { Code = code };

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
                return Response<BasicRSchemaFormsResponse>(state.ElrappSchemas.Any(s => s.Customer == v.Customer && ServerState.Distance(ns, ew, s.NS, s.EW) <= distance)
                    ? AppServiceCode.Ok : AppServiceCode.NotFound);
            });
            Get("ElrappService/GetRSchemaForm", (c, v) => Schema(state, v, c.Int("elrappRSchemaId")) != null
                ? Response<ElrappRSchemaResponse>() : Results.NotFound("No such schema"));
            Get("ElrappService/GetElrappMetadata", (c, v) => Response<ElrappMetadataResponse>());
            Get("ElrappService/GetContracts", (c, v) => Response<ElrappContractsResponse>(
                state.Projects.Any(p => p.Customer == v.Customer) ? AppServiceCode.Ok : AppServiceCode.NotFound));
            Post("ElrappService/AddOrUpdateElrappSchema", (c, v) =>
            {
                state.ElrappSchemas.Add(new ElrappSchema
                {
                    Id = state.ElrappSchemas.Select(s => s.Id).DefaultIfEmpty().Max() + 1, Customer = v.Customer, Json = JObject.Parse(c.Body).ToString(),
                    NS = v.NS, EW = v.EW
                });
                return Response<AddOrUpdateElrappResponse>();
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
            Get("ElrappService/GetHandlingOfficerGroups", (c, v) => Response<HandlingOfficerGroupsResponse>(
                state.CustomerOf(v).HandlingOfficerGroups.Count > 0 ? AppServiceCode.Ok : AppServiceCode.NotFound));

            Get("RoadGraphService/DownloadRoadGraphArea", (c, v) =>
            {
                double ns = c.Double("ns"), ew = c.Double("ew"), radius = c.Double("radius");
                var roads = state.Roads.Where(r => r.DistanceTo(ns, ew, out _) <= radius).ToList();
                return Results.Bytes(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(roads)), "application/json");
            });

            Post("VehicleExtraDataService/AddAccelerometerData", (c, v) =>
            {
                v.AccelerometerData.AddRange(c.Array().Select(item => item.ToString(Formatting.None)));
                return Response<AddAccelerometerDataResponse>();
            });
            Post("VehicleExtraDataService/AddMicrophoneData", (c, v) =>
            {
                v.MicrophoneData.AddRange(c.Array().Select(item => item.ToString(Formatting.None)));
                return Response<AddMicrophoneDataResponse>();
            });

            Get("VehicleProjectService/VehicleProjects", (c, v) => Response<VehicleProjectsResponse>(
                state.Projects.Any(p => p.Customer == v.Customer) ? AppServiceCode.Ok : AppServiceCode.NotFound));
            Post("VehicleProjectService/AddVehicleActiveProjects", (c, v) =>
            {
                v.ActiveProjectRequests.AddRange(c.Array().Select(item => item.ToString(Formatting.None)));
                return Response<AddVehicleActiveProjectsResponse>();
            });

            Get("VehicleSessionService/ActiveVehicleSession", (c, v) => Response<ActiveVehicleSessionResponse>(
                v.ActiveDevice.HasValue ? AppServiceCode.Ok : AppServiceCode.NotFound));
            Get("VehicleSessionService/PreviousAutomaticallyFinishedVehicleSession", (c, v) => Response<PreviousAutomaticallyFinishedVehicleSessionResponse>(
                v.PreviousSessionFinishedAutomatically ? AppServiceCode.Ok : AppServiceCode.NotFound));
            Get("VehicleSessionService/SprinklerMaterials", (c, v) => Response<SprinklerMaterialsReponse>(
                state.Materials.Any(m => m.Customer == v.Customer) ? AppServiceCode.Ok : AppServiceCode.NotFound));
            Post("VehicleSessionService/FinishVehicleSession", (c, v) =>
            {
                JObject.Parse(c.Body);
                if (!v.ActiveDevice.HasValue)
                    return Response<FinishVehicleSessionResponse>(AppServiceCode.NotFound);
                v.ActiveDevice = null;
                v.SessionToken = null;
                v.PreviousSessionFinishedAutomatically = false;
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

        static ElrappSchema Schema(ServerState state, Vehicle vehicle, int id) => state.ElrappSchemas.FirstOrDefault(s => s.Id == id && s.Customer == vehicle.Customer);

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
