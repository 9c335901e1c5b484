// Stand-in for AutoUpdater.NET, which is not served here. It keeps the members UpdateChecker calls:
// Start reads the feed (<item><version>..</version><url>..</url></item>), compares its version with the
// running program's and raises CheckForUpdateEvent (null when the feed can't be read); DownloadUpdate
// downloads the file into the "Update" folder beside the program and logs where it put it.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        ForcedDownload
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public bool IsUpdateAvailable { get; set; }
        public string DownloadURL { get; set; }
        public string CurrentVersion { get; set; }
    }

    public static class AutoUpdater
    {
        public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);
        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        /// <summary>
        /// These settings are never read in this stub; AutoUpdater.NET uses them for its update
        /// dialog.
        /// </summary>
        public static bool ShowRemindLaterButton = true;
        public static bool ReportErrors = false;
        public static bool ShowSkipButton = true;
        public static bool Mandatory;
        public static Mode UpdateMode;

        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("AutoUpdater");

        /// <summary>
        /// Checks synchronously on the calling thread in this stub, unlike AutoUpdater.NET, which
        /// checks in the background.
        /// </summary>
        public static void Start(string appCast)
        {
            UpdateInfoEventArgs args = null;
            try
            {
                var feed = new XmlDocument();
                using (var client = new WebClient())
                    feed.LoadXml(client.DownloadString(appCast));
                var installed = Assembly.GetEntryAssembly().GetName().Version;
                var current = new Version(feed.SelectSingleNode("/item/version").InnerText.Trim());
                args = new UpdateInfoEventArgs
                {
                    CurrentVersion = current.ToString(),
                    DownloadURL = feed.SelectSingleNode("/item/url").InnerText.Trim(),
                    IsUpdateAvailable = current > installed
                };
            }
            catch (Exception ex)
            {
                Log.Debug($"Update feed {appCast} could not be read: {ex.Message}");
            }
            CheckForUpdateEvent?.Invoke(args);
        }

        /// <summary>
        /// Only downloads the file in this stub, whereas AutoUpdater.NET shows its download dialog.
        /// </summary>
        public static bool DownloadUpdate(UpdateInfoEventArgs args)
        {
            try
            {
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
                Directory.CreateDirectory(folder);
                var file = Path.Combine(folder, Path.GetFileName(new Uri(args.DownloadURL).LocalPath));
                using (var client = new WebClient())
                    client.DownloadFile(args.DownloadURL, file);
                Log.Debug($"Update {args.CurrentVersion} downloaded to {file}");
                return true;
            }
            catch (Exception ex)
            {
                Log.Debug($"Update download from {args.DownloadURL} failed: {ex.Message}");
                return false;
            }
        }
    }
}
