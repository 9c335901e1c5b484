/*
 * Runs the integration agent. An HTTP listener answers form-encoded POST requests that carry an
 * API key and either a query or a typed API call. A repeating timer drives the transfer cycle
 * between MivoriaSM and the Helper posting routines. StartService builds the listener and the
 * timer, and StopService halts them; both work through the shared static Ws, MyTimer and Status
 * fields. GetServiceStatus separately maps the Windows service state into the local enum.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using Timer = System.Timers.Timer;

namespace IntegrationLib
{
    public static class Agent
    {
        /// <summary>
        /// Local view of a Windows service state. NotInstalled and Undefined have no
        /// ServiceControllerStatus case of their own and come only from GetServiceStatus's catch
        /// and default branches.
        /// </summary>
        public enum ServiceStatus
        {
            [Description("Servis yüklü değil")]
            NotInstalled,
            [Description("Durduruldu")]
            Stopped,
            [Description("Başlatılıyor")]
            StartPending,
            [Description("Durduruluyor")]
            StopPending,
            [Description("Çalışıyor")]
            Running,
            [Description("Devam ettiriliyor")]
            ContinuePending,
            [Description("Duraklatılıyor")]
            PausePending,
            [Description("Duraklatıldı")]
            Paused,
            [Description("Tanımsız")]
            Undefined
        }

        /// <summary>
        /// Set true once StartService has run the listener and reset by StopService; CheckStatus
        /// reports it as 1 or 0.
        /// </summary>
        public static bool Status = false;
        public static WebServer Ws;
        public static Timer MyTimer;
        public static ServiceStatus ActiveServiceStatus;
        /// <summary>
        /// Reentrancy guard that makes a timer tick skip while the previous transfer is still
        /// running.
        /// </summary>
        private static bool _isActive = false;
        public static bool CheckService = true;
        static Agent()
        {
            // Helper parameters are loaded once, before the first use of any Agent member.
            Helper.GetParameters();
        }

        public static int CheckStatus()
        {
            return (Status) ? 1 : 0;
        }

        public static string SendResponse(HttpListenerRequest request)
        {
            var method = request.HttpMethod;
            // The body is read for every method and parsed as URL-encoded form data whatever the
            // content type. A repeated key yields NameValueCollection's comma-joined values.
            string body = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
            string query = string.Empty, api = string.Empty, type = string.Empty, data = string.Empty;
            NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(body);

            foreach(var key in nameValueCollection.AllKeys){
                if (key == "query")
                    query = nameValueCollection[key];
                if (key == "api")
                    api = nameValueCollection[key];
                if (key == "type")
                    type = nameValueCollection[key];
                if (key == "data")
                    data = nameValueCollection[key];
            }

            // Only POST is served, and query wins over type when both are present. A POST with
            // neither falls through to the same "Invalid method." reply.
            if (method == "POST")
            {
                // The key check comes before both branches, so a missing or wrong key never
                // reaches the query or API helpers.
                if (string.IsNullOrEmpty(api) || api != Helper.ApiKey)
                    return Helper.GetErrorJson("Invalid api");

                if (!string.IsNullOrEmpty(query))
                {
                    string error = string.Empty;
                    // The helper fills error. The json is still saved before error decides whether
                    // the reply is an error object or the json itself.
                    string json = Helper.GetQueryJson(query, ref error);
                    Helper.JsonSave("sorgu", json);
                    return (!string.IsNullOrEmpty(error)) ? Helper.GetErrorJson(error) : json;
                }

                if (!string.IsNullOrEmpty(type))
                {
                    string error = string.Empty;
                    string json = Helper.GetApiJson(type, data, ref error);
                    Helper.JsonSave("api", json);
                    return (!string.IsNullOrEmpty(error)) ? Helper.GetErrorJson(error) : json;
                }
            }

            return "Invalid method.";
        }

        public static void StartService()
        {
            try
            {
                Helper.AddLogger.Info("WS_startService");
                // A restart first stops the running listener and timer before replacing them.
                if (CheckStatus() == 1) { Ws.Stop(); MyTimer?.Stop(); }
                Ws = new WebServer(SendResponse, "http://*:" + Helper.ServicePort + "/");
                Ws.Run();
                Helper.AddLogger.Info("_ws.Run(); OK");
                Status = true;
                CheckStatus();
                // The period is in minutes, and zero or a negative value becomes 1. Example: "5"
                // gives 1000*5*60 = 300000 ms.
                int val = Helper.ObjToInt(Helper.ServiceTimer);
                val = val <= 0 ? 1 : val;
                MyTimer = new Timer
                {
                    Enabled = true,
                    Interval = 1000 * val * 60,
                    AutoReset = true
                };
                MyTimer.AutoReset = true;
                MyTimer.Elapsed += myTimer_Tick;
                MyTimer.Start();

            }
            catch (Exception e)
            {
                // Startup failures are logged, not rethrown, and in that case Status is left
                // unchanged.
                Helper.AddLogger.Info("WS_startService" + e);
            }
        }

        public static void StopService()
        {
            try
            {
                Ws.Stop();
                Helper.AddLogger.Info("WS_Stop");
                Status = false;
                CheckStatus();
                if (MyTimer != null)
                    MyTimer.Stop();
                Helper.AddLogger.Info("Timer_Stop");
            }
            catch (Exception e)
            {
                Helper.AddLogger.Fatal("stopServiceError:" + e);
            }
        }

        /// <summary>
        /// The transfer runs on a pool thread so the timer callback returns at once. The finally
        /// block clears the guard even after a failure, so later ticks resume.
        /// </summary>
        private static void myTimer_Tick(object sender, EventArgs e)
        {
            if (_isActive)
                return;
            _isActive = true;
            Task.Run(() =>
            {
                try
                {
                    StartTransfer();
                }
                catch (Exception e)
                {
                    Helper.AddLogger.Fatal("StartTransferError:" + e);
                }
                finally
                {
                    _isActive = false;
                }
            });

            Helper.AddLogger.Info("Timer Start");
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so the first transfer always includes the virman sync.
        /// </summary>
        private static DateTime lastVirmanSyncDate { get; set; }
        /// <summary>
        /// Orders are fetched first, then orders, invoices and card records are posted, then
        /// statuses are bulk-updated. An exception at any step ends the rest of the cycle.
        /// </summary>
        public static void StartTransfer()
        {
            MivoriaSM.GetOrders();
            Helper.PostOrders();
            Helper.PostInvoices();
            Helper.PostCreditCard();
            MivoriaSM.BulkUpdateOrderStatus();
            
            // The virman sync runs at most once an hour. The time is stamped after GetVirmans
            // returns, so a GetVirmans failure retries on the next tick, while a later failure
            // waits the full hour.
            if(lastVirmanSyncDate.AddHours(1) <= DateTime.Now)
            {
                MivoriaSM.GetVirmans();
                lastVirmanSyncDate = DateTime.Now;
                Helper.PostVirman();
                MivoriaSM.BulkUpdateVirmanStatus();
            }          
        }

        /// <summary>
        /// Any exception from ServiceController, such as a missing service, becomes NotInstalled
        /// and clears CheckService.
        /// </summary>
        public static ServiceStatus GetServiceStatus()
        {
            try
            {
                using ServiceController sc = new ServiceController("SMIntegrationService");

                switch (sc.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        return ServiceStatus.Stopped;

                    case ServiceControllerStatus.StartPending:
                        return ServiceStatus.StartPending;

                    case ServiceControllerStatus.StopPending:
                        return ServiceStatus.StopPending;

                    case ServiceControllerStatus.Running:
                        return ServiceStatus.Running;

                    case ServiceControllerStatus.ContinuePending:
                        return ServiceStatus.ContinuePending;

                    case ServiceControllerStatus.PausePending:
                        return ServiceStatus.PausePending;

                    case ServiceControllerStatus.Paused:
                        return ServiceStatus.Paused;

                    default:
                        return ServiceStatus.Undefined;
                }
            }
            catch
            {
                CheckService = false;
                return ServiceStatus.NotInstalled;
            }
        }
    }
}
