// The back-office stand-in: one ASP.NET Core app on 127.0.0.1 serving the portal, the SOAP services and the REST services.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;

namespace Server
{
    /// <summary>
    /// Started in-process: <c>using var server = StubServer.Start();</c> then hand <see cref="PortalUrl"/> to the app,
    /// <see cref="ServiceUrl"/> to the SOAP clients and the REST clients that expect a trailing slash, and
    /// <see cref="ServiceUrlWithoutSlash"/> to those that add it themselves.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        const string PortalPath = "QAAppPortal/";
        const string ServicePath = "QAAppService/";

        readonly WebApplication app;

        /// <summary><c>http://127.0.0.1:PORT/</c></summary>
        public string BaseUrl { get; private set; }
        public string PortalUrl => BaseUrl + PortalPath;
        public string ServiceUrl => BaseUrl + ServicePath;
        public string ServiceUrlWithoutSlash => ServiceUrl.TrimEnd('/');
        /// <summary>Lock it while reading what clients may still be changing.</summary>
        public ServerState State { get; }

        StubServer(WebApplication app, ServerState state)
        {
            this.app = app;
            State = state;
        }

        /// <summary>Starts on a free port, seeded from data.json beside this assembly.</summary>
        public static StubServer Start()
        {
            var state = ServerState.Load(Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), "data.json"));
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, 0));
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton(state);
            builder.Services.AddSingleton<PositioningService>();
            builder.Services.AddSingleton<MaterialLoadService>();
            var server = new StubServer(builder.Build(), state);
            server.Map();
            server.app.StartAsync().GetAwaiter().GetResult();
            var address = server.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            server.BaseUrl = $"http://127.0.0.1:{new Uri(address).Port}/";
            return server;
        }

        void Map()
        {
            var builder = (IApplicationBuilder)app;
            // A customer's service address is ServiceUrl + its code + "/": the same services, knowing only its vehicles.
            builder.Use((context, next) =>
            {
                string[] segments = context.Request.Path.Value.Split('/', 4);
                Customer customer = null;
                if (segments.Length == 4 && segments[1] + "/" == ServicePath)
                    lock (State)
                        customer = State.Customer(segments[2]);
                if (customer != null)
                {
                    ServerState.RequestCustomer.Value = customer;
                    context.Request.Path = "/" + ServicePath + segments[3];
                }
                return next(context);
            });
            builder.UseRouting();
            builder.UseSoapEndpoint<PositioningService>("/" + ServicePath + "PositioningService.svc/basic", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            builder.UseSoapEndpoint<MaterialLoadService>("/" + ServicePath + "MaterialLoadService.svc/basic", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            app.MapGet(PortalPath + "Apps/{package}/Connect", Connect);
            app.MapGet(PortalPath + "Apps/{package}/Update/{versionCode:int}", Update);
            app.MapGet(PortalPath + "Apps/{package}/GooglePlayInfo/info.txt", (string package) =>
            {
                lock (State)
                    return State.Apps.TryGetValue(package, out var p) && !string.IsNullOrEmpty(p.GooglePlayInfo)
                        ? Results.Text(p.GooglePlayInfo, "text/plain; charset=utf-8") : Results.NotFound();
            });
            RestApi.Map(app, ServicePath, State);
        }

        IResult Connect(string package, string customerCode, string versionCode)
        {
            string resultCode = "Ok", serviceUrl = "", settings = "", newVersion = "", updateUrl = "";
            lock (State)
            {
                var customer = State.Customer(customerCode);
                if (!int.TryParse(versionCode, out int version))
                    resultCode = "UnkownError";
                else if (customer == null || !State.Apps.TryGetValue(package, out var latest))
                    resultCode = "InvalidCustomerProjectOrPackage";
                else
                {
                    serviceUrl = ServiceUrl + customer.Code + "/";
                    var doc = XDocument.Parse(customer.Settings);
                    doc.Root.SetElementValue("ServiceUrl", serviceUrl);
                    settings = doc.ToString(SaveOptions.DisableFormatting);
                    if (version < latest.VersionCode)
                    {
                        newVersion = latest.VersionName;
                        updateUrl = $"{PortalUrl}Apps/{package}/Update/{latest.VersionCode}";
                    }
                }
            }
            var response = new XElement("PortalResponse",
                new XElement("ResultCode", resultCode), new XElement("ServiceUrl", serviceUrl), new XElement("Settings", settings),
                new XElement("NewVersion", newVersion), new XElement("UpdateUrl", updateUrl));
            return Results.Text(new XDeclaration("1.0", "utf-8", null) + Environment.NewLine + response, "application/xml; charset=utf-8");
        }

        /// <summary>The update package: a header naming package and version, then filler up to the package's size.</summary>
        IResult Update(string package, int versionCode)
        {
            AppPackage latest;
            lock (State)
                if (!State.Apps.TryGetValue(package, out latest) || latest.VersionCode != versionCode)
                    return Results.NotFound();
            var header = System.Text.Encoding.UTF8.GetBytes($"Loco update package {package} {latest.VersionName} ({versionCode})\n");
            var bytes = new byte[Math.Max(latest.PackageSize, header.Length)];
            new Random(versionCode).NextBytes(bytes);
            header.CopyTo(bytes, 0);
            return Results.Bytes(bytes, "application/vnd.android.package-archive");
        }

        public void Stop() => app.StopAsync().GetAwaiter().GetResult();

        public void Dispose()
        {
            Stop();
            ((IDisposable)app).Dispose();
        }
    }
}
