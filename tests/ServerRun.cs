using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

namespace DormeNia.Tests
{
    /// <summary>
    /// The server stand-in in a process of its own on a free loopback port, with the shipped data
    /// and a user of the tests' own who holds both licences.
    /// </summary>
    static class ServerRun
    {
        static readonly Lazy<string> address = new Lazy<string>(Start);

        public static string Address => address.Value;

        public static string Uploads { get; } = Directory.CreateTempSubdirectory("dormenia-uploads").FullName;

        /// <summary>A loopback address where nothing listens.</summary>
        public static string Nowhere => $"http://127.0.0.1:{FreePort()}";

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string Start()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "DormeNia.sln")))
                root = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(root));
            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var server = Path.Combine(root, "stubs", "Server", "bin", configuration, "net10.0", "Server.dll");

            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "stubs", "Server", "data.json")));
            data["Users"].AsArray().Add(new JsonObject
            {
                ["Username"] = "baas", ["Password"] = "beide", ["Naam"] = "De Baas", ["LicentieGarage"] = true, ["LicentieCarosserie"] = true,
            });
            var dataFile = Path.Combine(Directory.CreateTempSubdirectory("dormenia-data").FullName, "data.json");
            File.WriteAllText(dataFile, data.ToJsonString());

            var url = $"http://127.0.0.1:{FreePort()}";
            var process = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { server, "--urls", url, "--data", dataFile, "--uploads", Uploads },
                RedirectStandardOutput = true,
            });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => process.Kill();
            using var client = new HttpClient();
            for (var deadline = DateTime.Now.AddSeconds(30); DateTime.Now < deadline; Thread.Sleep(100))
            {
                try
                {
                    if (client.GetAsync(url + "/api/ping").Result.IsSuccessStatusCode)
                        return url;
                }
                catch (AggregateException)
                {
                }
            }
            throw new TimeoutException("The server stand-in did not start.");
        }
    }
}
