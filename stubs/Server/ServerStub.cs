// Stand-in for the app's servers (licence, ads, location), which can't be had here.
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Text.Json;
using System.Xml.Linq;

namespace RenneLor.Server
{
    public record Ad(string Id, string Country, string Title, string Promo, string Link, string Image, string OtherImage, string ProviderLogo);

    public record Location(uint First, uint Last, string Country, string Region, string City, string Zip);

    public static class ServerStub
    {
        public static readonly ConcurrentDictionary<string, int> Clicks = new();

        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders().AddConsole().SetMinimumLevel(LogLevel.Warning);
            if (!args.Any(a => a.StartsWith("--urls")))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            var app = builder.Build();
            var ads = JsonSerializer.Deserialize<List<Ad>>(File.ReadAllText(DataFile("ads.json")));
            var locations = File.ReadAllLines(DataFile("locations.csv")).Skip(1)
                .Where(line => line.Trim() != "")
                .Select(line => line.Split(','))
                .Select(f => new Location(ToNumber(IPAddress.Parse(f[0])), ToNumber(IPAddress.Parse(f[1])), f[2], f[3], f[4], f[5]))
                .ToList();

            app.MapPost("/api/applicationhandler/AppCom", async (HttpRequest request) =>
            {
                var body = await ReadList(request);
                return Results.Json(new List<string> { "Refused", $"Licence refused: no licence for product {At(body, 2) ?? "(none)"} on this server." });
            });

            app.MapPost("/api/applicationhandler/GetAds", async (HttpRequest request) =>
            {
                var country = At(await ReadList(request), 2);
                var ad = ads.FirstOrDefault(a => a.Country == country) ?? ads.FirstOrDefault(a => a.Country == "");
                if (ad == null)
                {
                    var none = Enumerable.Repeat("", 16).ToList();
                    none[0] = "NoAd";
                    none[15] = "No ad is available for your country.";
                    return Results.Json(none);
                }
                return Results.Json(new List<string>
                {
                    "Success", "1", ad.Link, "1", ad.Image, "1", ad.OtherImage, "1", ad.Title,
                    "1", ad.Promo, "1", ad.Id, "1", ad.ProviderLogo, "",
                });
            });

            app.MapPost("/api/applicationhandler/AdClicked", async (HttpRequest request) =>
            {
                var adId = At(await ReadList(request), 0);
                if (adId == null || !ads.Any(a => a.Id == adId))
                {
                    return Results.Json("UnknownAd");
                }
                Clicks.AddOrUpdate(adId, 1, (k, n) => n + 1);
                return Results.Json("Counted");
            });

            app.MapPost("/api/location", (HttpContext context) =>
            {
                var ip = context.Connection.RemoteIpAddress;
                if (ip == null)
                {
                    return Results.NotFound();
                }
                if (ip.Equals(IPAddress.IPv6Loopback))
                {
                    ip = IPAddress.Loopback;
                }
                else if (ip.IsIPv4MappedToIPv6)
                {
                    ip = ip.MapToIPv4();
                }
                if (ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return Results.NotFound();
                }
                var n = ToNumber(ip);
                var row = locations.FirstOrDefault(l => l.First <= n && n <= l.Last);
                if (row == null)
                {
                    return Results.NotFound();
                }
                var xml = new XElement("Response",
                    new XElement("IP", ip.ToString()),
                    new XElement("CountryName", row.Country),
                    new XElement("RegionName", row.Region),
                    new XElement("City", row.City),
                    new XElement("ZipCode", row.Zip));
                return Results.Content(xml.ToString(SaveOptions.DisableFormatting), "application/xml; charset=utf-8");
            });

            return app;
        }

        private static string DataFile(string name) => Path.Combine(AppContext.BaseDirectory, name);

        private static uint ToNumber(IPAddress ip) => BinaryPrimitives.ReadUInt32BigEndian(ip.GetAddressBytes());

        private static string At(List<string> list, int index) => index < list.Count ? list[index] : null;

        // The app posts with Newtonsoft.Json and may not say application/json, so the body is read by hand.
        private static async Task<List<string>> ReadList(HttpRequest request)
        {
            try
            {
                var text = await new StreamReader(request.Body).ReadToEndAsync();
                var items = JsonSerializer.Deserialize<List<JsonElement>>(text) ?? new List<JsonElement>();
                return items.Select(e => e.ValueKind == JsonValueKind.Null ? null : e.ToString()).ToList();
            }
            catch (JsonException)
            {
                return new List<string>();
            }
        }
    }
}
