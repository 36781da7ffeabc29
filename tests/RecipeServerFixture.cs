/*
 * Starts the recipe server as a separate dotnet process for one test class and waits until it
 * answers, so tests can use BaseUrl; Dispose kills it together with its child processes. A free
 * port is found by briefly binding a listener to port 0 on the loopback address. The server's DLL
 * is found by climbing from the test output folder and reusing its configuration and framework
 * folder names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Runs the built recipe server stand-in (stubs/RecipeServer) on a free 127.0.0.1 port for the tests of a class.
    /// </summary>
    public class RecipeServerFixture : IDisposable
    {
        private readonly Process _server;

        public Uri BaseUrl { get; }

        /// <summary>
        /// A new, empty data folder for one start of the app.
        /// </summary>
        public static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "brileria-tests", Guid.NewGuid().ToString());

        public RecipeServerFixture() : this(null)
        {
        }

        /// <summary>
        /// A server that accepts only the given sharing token.
        /// </summary>
        protected RecipeServerFixture(string sharingToken)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system pick a free port. The listener is stopped at once so that the
            // server can bind that port.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = new Uri($"http://127.0.0.1:{port}/");

            // tests/bin/<Configuration>/<framework>/ -> stubs/RecipeServer/bin/<Configuration>/<framework>/
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = output.Parent.Parent.Parent.Parent.FullName;
            var dll = Path.Combine(root, "stubs", "RecipeServer", "bin", output.Parent.Name, output.Name, "RecipeServer.dll");
            var arguments = $"\"{dll}\" --urls {BaseUrl.ToString().TrimEnd('/')}" + (sharingToken == null ? "" : $" --sharing-token {sharingToken}");
            _server = Process.Start(new ProcessStartInfo("dotnet", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // The redirected output is read and dropped, so the server does not stall while
            // writing to a full pipe.
            _server.OutputDataReceived += (sender, args) => { };
            _server.ErrorDataReceived += (sender, args) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            using var http = new HttpClient();
            // Polls every 100 ms until a success status. A failed request is swallowed only within
            // 30 seconds of the start and while the process runs; after that the exception leaves
            // the constructor and the fixture fails.
            for (var started = DateTime.UtcNow; ; Thread.Sleep(100))
            {
                try
                {
                    if (http.GetAsync(BaseUrl).Result.IsSuccessStatusCode)
                        return;
                }
                catch (AggregateException) when (DateTime.UtcNow - started < TimeSpan.FromSeconds(30) && !_server.HasExited)
                {
                }
            }
        }

        public void Dispose()
        {
            if (!_server.HasExited)
                _server.Kill(true);
            _server.Dispose();
        }
    }
}
