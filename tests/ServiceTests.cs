/*
 * Starts the service's listener and timer through Agent on a free port, sends real form posts and
 * GET requests, and stops the service again in each test. The constructor touches Agent first, so
 * that Agent's static setup has already run before ServicePort is overwritten. The request test
 * seeds a firm for its duration and removes it in finally. The failing-round test points
 * ServerName at an unreachable address, shortens the timer and counts StartTransferError lines in
 * the day's log.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using IntegrationLib;
using Xunit;

namespace SMIntegration.Tests
{
    /// <summary>
    /// The service's jobs through Agent and WebServer as SMIntegrationService joins them: StartService, real HTTP
    /// requests to 127.0.0.1, StopService. The queries go to the SQL Server and Logo stand-ins.
    /// </summary>
    public class ServiceTests
    {
        readonly int _port;

        public ServiceTests()
        {
            Agent.CheckStatus(); // Agent's static constructor reads the parameters; the port is set after it
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Helper.ServicePort = _port.ToString();
        }

        /// <summary>
        /// Builds a form from alternating name and value arguments, posts it to the root path and
        /// returns the response body as UTF-8 text.
        /// </summary>
        string Post(params string[] pairs)
        {
            var form = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2) form.Add(pairs[i], pairs[i + 1]);
            using (var client = new WebClient())
                return Encoding.UTF8.GetString(client.UploadValues("http://127.0.0.1:" + _port + "/", form));
        }

        /// <summary>
        /// Returns true when a TCP connection to the port succeeds.
        /// </summary>
        bool Listening()
        {
            try { using (new TcpClient("127.0.0.1", _port)) return true; }
            catch (SocketException) { return false; }
        }

        // StartService binds the port and starts the timer; StopService ends both.
        [Fact]
        public void StartService_BindsPortAndTimer_StopServiceEndsBoth()
        {
            Agent.StartService();
            Assert.True(Listening());
            Assert.True(Agent.MyTimer.Enabled);
            Assert.Equal(60000, Agent.MyTimer.Interval);

            Agent.StopService();
            Assert.False(Listening());
            Assert.False(Agent.MyTimer.Enabled);
        }

        // The web server answers each kind of request.
        [Fact]
        public void Requests_AreAnsweredByKind()
        {
            var logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            using (var db = new DbModel())
            {
                db.SMFirms.Add(new SMFirm { Name = "ServiceTests", Status = Helper.AktifPasif.Aktif, Logo_CompanyNr = 1, Logo_PeriodNr = 1 });
                db.SaveChanges();
            }
            Agent.StartService();
            try
            {
                // Set one second back so that a log file written in the same second as the start
                // still counts.
                var started = DateTime.Now.AddSeconds(-1);
                var rows = Post("api", "change-this-key", "query", "SELECT CODE FROM LG_001_ITEMS WHERE CODE = 'ITEM001'");
                Assert.Equal("[{\"CODE\":\"ITEM001\"}]", rows);
                // The query's rows are also expected in a sorgu_*.json file under logs that was
                // written during this test.
                Assert.Contains(Directory.GetFiles(logs, "sorgu_*.json"), f => File.GetLastWriteTime(f) >= started && File.ReadAllText(f) == rows);

                Assert.StartsWith("{\"error\":\"", Post("api", "change-this-key", "query", "SELECT * FROM LG_001_NOPE"));
                // A type and data pair runs a built-in query for that item in place of free SQL.
                Assert.Equal("[{\"ADET\":25.0}]", Post("api", "change-this-key", "type", "stock", "data", "ITEM002"));
                Assert.Equal("[{\"PRICE\":99.9}]", Post("api", "change-this-key", "type", "lastpurchaseprice", "data", "ITEM001"));
                Assert.Equal("{\"error\":\"Invalid type\"}", Post("api", "change-this-key", "type", "nope", "data", "ITEM001"));
                Assert.Equal("{\"error\":\"Invalid api\"}", Post("query", "SELECT 1"));
                // A key that doesn't match is refused in the same way as a missing one.
                Assert.Equal("{\"error\":\"Invalid api\"}", Post("api", "1", "query", "SELECT 1"));
                using (var client = new WebClient())
                    Assert.Equal("Invalid method.", client.DownloadString("http://127.0.0.1:" + _port + "/"));
            }
            finally
            {
                Agent.StopService();
                using (var db = new DbModel())
                {
                    db.SMFirms.RemoveRange(db.SMFirms.Where(f => f.Name == "ServiceTests"));
                    db.SaveChanges();
                }
            }
        }

        // A round that throws (the database can't be reached) is logged, and the next timer tick runs again.
        [Fact]
        public void FailingTransferRound_IsLoggedAndTheNextTickRuns()
        {
            Func<int> failures = () => MarketplaceTests.Log().Split('\n').Count(l => l.Contains("StartTransferError:"));
            int before = failures();
            var server = Helper.ServerName;
            var active = typeof(Agent).GetField("_isActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Points at port 1 on loopback, using SQL Server's host,port form, so every round's
            // connection fails.
            Helper.ServerName = "127.0.0.1,1";
            Agent.StartService();
            try
            {
                // Shortened after StartService so that ticks come every 200 ms. The wait below
                // runs for up to 100 × 200 ms while it looks for two new failures.
                Agent.MyTimer.Interval = 200;
                for (int i = 0; i < 100 && failures() < before + 2; i++) System.Threading.Thread.Sleep(200);
                Assert.True(failures() >= before + 2);
            }
            finally
            {
                Agent.StopService();
                // Waits for any round still in flight to finish, read through the private static
                // _isActive flag, before the server name is restored for other tests.
                System.Threading.Thread.Sleep(500);
                for (int i = 0; i < 100 && (bool)active.GetValue(null); i++) System.Threading.Thread.Sleep(100);
                Helper.ServerName = server;
            }
        }

        // Agent.GetServiceStatus: Mono's ServiceController does not implement the service status here, so the service reads as not installed.
        [Fact]
        public void GetServiceStatus_UnderMono_IsNotInstalled()
        {
            Assert.Equal(Agent.ServiceStatus.NotInstalled, Agent.GetServiceStatus());
            Assert.False(Agent.CheckService);
        }
    }
}
