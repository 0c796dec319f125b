/*
 * Starts the Node dashboard script from the repository's stubs folder on a free loopback port,
 * connects the plug-in's WebSocket client to it, waits until all five responses are set and checks
 * values from the sample data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LormeDor.Front.Plugin.KitchenScreenRating;
using LormeDor.Front.Plugin.KitchenScreenRating.Properties;
using Xunit;

namespace KitchenScreenRating.Tests
{
    public class DashboardFeedTests
    {
        [Fact]
        public async Task FeedIdentifiesKitchenOneAndKeepsEachEventOfTheDashboardStandIn()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped at once so the Node
            // process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // Climbs from the test output folder to the first ancestor holding
            // stubs/dashboard/server.js, so the test works at any build output depth.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "dashboard", "server.js")))
            {
                dir = dir.Parent;
            }
            var start = new ProcessStartInfo("node", $"server.js {port} sample-data.json")
            {
                WorkingDirectory = Path.Combine(dir.FullName, "stubs", "dashboard"),
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var server = Process.Start(start))
            {
                try
                {
                    // Blocks until the server prints its first line, so the connection is not
                    // tried before it listens.
                    Assert.Contains("dashboard stand-in", server.StandardOutput.ReadLine());

                    Settings.Default.DashboardUrl = $"ws://127.0.0.1:{port}/dashboard";
                    var connect = WebSocket.Ws();
                    // WhenAny returns the connect task only if it finishes within 20 seconds;
                    // otherwise the delay wins and the assertion fails.
                    Assert.Same(connect, await Task.WhenAny(connect, Task.Delay(20000)));

                    // Polls every 100 ms until all five responses are set or 20 seconds pass.
                    var deadline = DateTime.UtcNow.AddSeconds(20);
                    while ((WebSocket.AuditResponse == null || WebSocket.ReviewInitResponse == null
                            || WebSocket.OrderClosedResponse == null || WebSocket.RevenueResponse == null
                            || WebSocket.CsrResponse == null) && DateTime.UtcNow < deadline)
                    {
                        await Task.Delay(100);
                    }

                    Assert.Equal(2, WebSocket.RevenueResponse.current.rating);
                    Assert.Equal(2, WebSocket.RevenueResponse.closest_high.kitchen_id);
                    Assert.Equal(15, WebSocket.OrderClosedResponse.average_ticket_time);
                    Assert.Equal(1043, WebSocket.OrderClosedResponse.recent_orders[0].receipt_number);
                    Assert.Equal(91.2, WebSocket.AuditResponse.current_audit.value);
                    // Single also fails if the KITCHEN area appears zero times or more than once.
                    Assert.Equal(88.4, WebSocket.CsrResponse.current_csr.Single(c => c.area == "KITCHEN").value);
                    Assert.Equal("Fast and tasty, thank you!", WebSocket.ReviewInitResponse.reviews[0].text);
                }
                finally
                {
                    // Killing in finally keeps the Node process from outliving a failed assertion.
                    server.Kill();
                }
            }
        }
    }
}
