/*
 * Runs as a one-shot console updater: it sets up file logging, asks AutoUpdater.NET to check the
 * update feed, then spins until the check-for-update handler sets wait to false. When the handler
 * sees a newer version, it kills running SMIntegration processes and downloads the update. When
 * there is none, it starts the SMIntegrationService Windows service if that service is stopped.
 * The service helpers compare status strings, so GetServiceStatus must return exactly the enum's
 * name for the Stopped checks to match.
 */
using AutoUpdaterDotNET;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.ServiceProcess;

namespace UpdateChecker
{
    internal class Program
    {
        /// <summary>
        /// Cleared by GetServiceStatus when the service cannot be queried, for example when it is
        /// not installed.
        /// </summary>
        public static bool CheckService = true;
        public static NLog.Logger AddNLog;
        /// <summary>
        /// Volatile because the update handler writes it while Main polls it. The handler clears it
        /// in its finally block, so Main leaves the loop after any outcome of the check, including
        /// an exception.
        /// </summary>
        public static volatile bool wait = true;
        private static void Main()
        {
            // The logger must exist before CheckUpdate, because every later step logs through
            // AddNLog.
            CreateLogger();
            try
            {
                CheckUpdate();
                while (wait)
                {
                    // Wait for Any
                }
                AddNLog.Debug("UpdateChecker Closed");
            }
            catch (Exception ex)
            {
                AddNLog.Debug(ex);
            }
        }
        private static void CreateLogger()
        {
            var config = new NLog.Config.LoggingConfiguration();
            // Writes one file per day under a logs folder beside the executable. Once a file
            // passes 524288 bytes (512 × 1024) it is archived, and at most one archive is kept.
            var logfile = new NLog.Targets.FileTarget("fileTarget")
            {
                FileName = "${basedir}/logs/${shortdate}_Update.log",
                Layout = "${longdate} ${uppercase:${level}} ${message}",
                MaxArchiveFiles = 1,
                ArchiveAboveSize = 524288 // About 500 KB
            };
            config.AddTarget(logfile);
            config.AddRuleForOneLevel(NLog.LogLevel.Debug, logfile, "*");
            NLog.LogManager.Configuration = config;
            AddNLog = NLog.LogManager.GetCurrentClassLogger();
        }
        public static void CheckUpdate()
        {
            AddNLog.Debug("CheckUpdate()");
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Subscribing before Start makes the check result reach the handler, which then
            // chooses between downloading and starting the service.
            AutoUpdater.CheckForUpdateEvent += AutoUpdaterOnCheckForUpdateEvent;
            // The feed address comes from the UpdateFeedUrl app setting and falls back to the
            // built-in address when the key is absent.
            AutoUpdater.Start(ConfigurationManager.AppSettings["UpdateFeedUrl"] ?? "https://download.updates.example/SmIntegrationPackage/versioncontrol.xml");
            AddNLog.Debug("CheckUpdate() End");
        }
        /// <summary>
        /// Any failure to read the status, such as a missing service, returns a fixed message
        /// instead of a status name. That message never equals "Stopped", so no start is attempted.
        /// </summary>
        public static string GetServiceStatus()
        {
            try
            {
                using var sc = new ServiceController("SMIntegrationService");
                return sc.Status.ToString();
            }
            catch
            {
                CheckService = false;
                return "Service is not installed";
            }
        }
        public static void StartWinService()
        {
            try
            {
                AddNLog.Debug("UpdateChecker:WinService Start");
                var serviceStatus = GetServiceStatus();

                // Only a Stopped service is started; Running, StartPending or the not-installed
                // message are just logged.
                if (serviceStatus != ServiceControllerStatus.Stopped.ToString())
                {
                    AddNLog.Debug("ServiceStatus:" + serviceStatus);
                    return;
                }

                using (var process = new Process())
                {
                    // Runs net start through a hidden cmd.exe. The process is not waited on, so
                    // the completion line is logged without knowing whether the service actually
                    // started.
                    var startInfo = new ProcessStartInfo
                    {
                        CreateNoWindow = true,
                        FileName = "cmd.exe",
                        Arguments = "/C net start SMIntegrationService",
                        LoadUserProfile = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };
                    process.StartInfo = startInfo;
                    process.Start();
                }
                AddNLog.Debug("UpdateChecker:WinService Complate");
            }
            catch (Exception ex)
            {
                AddNLog.Fatal($"StartWinService Error:{ex}");
            }
        }
        public static void KillProcess()
        {
            try
            {
                AddNLog.Debug("KillProcess Begin");
                var processlist = Process.GetProcesses();

                // The try surrounds the whole loop, so the first process that fails to be killed
                // ends the loop and the remaining matches keep running.
                foreach (var process in processlist)
                {
                    // Matches "SMIntegration" case-sensitively but excludes names containing
                    // "update" in any case. For example, SMIntegrationService is killed while
                    // SMIntegrationUpdate is spared.
                    if (process.ProcessName.Contains("SMIntegration") &&
                        process.ProcessName.ToLower().Contains("update") == false)
                    {
                        Debug.WriteLine(process.MainWindowTitle);
                        process.Kill();
                    }
                }

                AddNLog.Debug("KillProcess End");
            }
            catch (Exception ex)
            {
                AddNLog.Fatal($"KillProcess Error:{ex}");
            }
        }
        private static void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            try
            {
                // A null argument means the feed could not be checked.
                if (args != null)
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // These settings are applied before DownloadUpdate so the download runs in
                    // forced mode.
                    AutoUpdater.ShowRemindLaterButton = false;
                    AutoUpdater.ReportErrors = false;
                    AutoUpdater.ShowSkipButton = true;
                    AutoUpdater.Mandatory = true;
                    AutoUpdater.UpdateMode = AutoUpdaterDotNET.Mode.ForcedDownload;

                    if (args.IsUpdateAvailable)
                    {
                        AddNLog.Debug("There is new version " + args.CurrentVersion + " available");
                        // Matching processes are stopped before the download begins.
                        KillProcess();

                        // Only a true result is logged; false falls through without a message.
                        if (AutoUpdater.DownloadUpdate(args))
                        {
                            AddNLog.Debug("DownloadUpdate()");
                        }
                    }
                    else
                    {
                        AddNLog.Debug("No update available");
                        var serviceStatus = GetServiceStatus();
                        AddNLog.Debug("Windows Service Status: " + serviceStatus);

                        if (serviceStatus == ServiceControllerStatus.Stopped.ToString())
                        {
                            StartWinService();
                            AddNLog.Debug("StartWinService();");
                        }
                    }
                }
                else
                {
                    AddNLog.Debug("Update check failed");
                }
            }
            catch (Exception ex)
            {
                AddNLog.Fatal(ex);
            }
            finally
            {
                wait = false;
            }
        }
    }
}
