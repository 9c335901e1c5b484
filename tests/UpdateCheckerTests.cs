using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SMIntegration.Tests
{
    public class UpdateCheckerTests
    {
        // Update check: a feed with a newer version than UpdateChecker's 1.0.0.0 → the update is downloaded, the log says so, the program exits.
        [Fact]
        public void NewerVersionInFeedIsDownloadedAndLogged()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the HTTP listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var url = $"http://127.0.0.1:{port}/";

            var dir = Path.Combine(Path.GetTempPath(), "UpdateCheckerTest_" + Guid.NewGuid().ToString("N"));
            // This is the checker's Debug output, three levels above the test binaries.
            var built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../UpdateChecker/bin/Debug"));
            Directory.CreateDirectory(dir);
            foreach (var file in Directory.GetFiles(built))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            // This overwrites the copied config so the checker reads its feed from the local
            // server.
            File.WriteAllText(Path.Combine(dir, "UpdateChecker.exe.config"),
                $"<configuration><appSettings><add key=\"UpdateFeedUrl\" value=\"{url}versioncontrol.xml\" /></appSettings></configuration>");

            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                // Once the listener stops, GetContext throws. The catch swallows that, and the
                // loop ends because IsListening is false.
                while (listener.IsListening)
                {
                    try
                    {
                        var ctx = listener.GetContext();
                        var body = Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath == "/versioncontrol.xml"
                            ? $"<item><version>1.2.0.0</version><url>{url}SMIntegrationUpdate.txt</url></item>"
                            : "update 1.2.0.0");
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                    catch { }
                }
            }) { IsBackground = true }.Start();

            try
            {
                using (var process = Process.Start(new ProcessStartInfo("mono", "UpdateChecker.exe") { WorkingDirectory = dir, UseShellExecute = false }))
                {
                    var exited = process.WaitForExit(60000);
                    // A checker that never exits is killed before the assertion fails, so it does
                    // not outlive the test.
                    if (!exited) process.Kill();
                    Assert.True(exited, "UpdateChecker did not exit");
                }
                // Logs and the Update folder are looked up in the temporary copy, which is the
                // working directory the checker ran in.
                var log = File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "logs"), "*_Update.log")[0]);
                Assert.Contains("There is new version 1.2.0.0 available", log);
                Assert.Contains("DownloadUpdate()", log);
                Assert.Equal("update 1.2.0.0", File.ReadAllText(Path.Combine(dir, "Update", "SMIntegrationUpdate.txt")));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
