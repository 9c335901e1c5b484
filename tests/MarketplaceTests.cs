using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IntegrationLib;
using Newtonsoft.Json.Linq;
using UnityObjects;
using Xunit;

namespace SMIntegration.Tests
{
    // MivoriaSM and the transfer round against stubs/marketplace (started here with its sample.json), the SQL Server
    // and Logo stand-ins.
    [Collection("Database")]
    public class MarketplaceTests : IDisposable
    {
        /// <summary>
        /// The app id also keys the cleanup. Sales and settings reference the store's database Id,
        /// held in _store, rather than StoreId.
        /// </summary>
        const int AppId = 9501, StoreId = 9501;
        readonly Process _api;
        readonly string _url;
        readonly int _store;

        public MarketplaceTests()
        {
            // Rows are deleted children first. Every statement gets the same nine positional
            // values: @p0 and @p1 are the order ids, @p2 and @p3 the customers, @p4 to @p6 the
            // product ids as strings, @p7 the transfer and @p8 the app. Each statement uses only
            // the values it names.
            using (var db = new DbModel())
            {
                // The rows of this app and of sample.json's orders, customers, products and transfer.
                foreach (var sql in new[] {
                    "DELETE FROM [SMSaleLine] WHERE [SaleId] IN (SELECT [Id] FROM [SMSale] WHERE [WebId] IN (@p0, @p1))",
                    "DELETE FROM [SMCreditCard] WHERE [SaleId] IN (SELECT [Id] FROM [SMSale] WHERE [WebId] IN (@p0, @p1))",
                    "DELETE FROM [SMSale] WHERE [WebId] IN (@p0, @p1)",
                    "DELETE FROM [SMBillingDetail] WHERE [CustomerId] IN (SELECT [Id] FROM [SMCustomer] WHERE [WebId] IN (@p2, @p3))",
                    "DELETE FROM [SMShippingDetail] WHERE [CustomerId] IN (SELECT [Id] FROM [SMCustomer] WHERE [WebId] IN (@p2, @p3))",
                    "DELETE FROM [SMCustomer] WHERE [WebId] IN (@p2, @p3)",
                    "DELETE FROM [SMProduct] WHERE [ProductId] IN (@p4, @p5, @p6)",
                    "DELETE FROM [SMVirmanLines] WHERE [VirmanId] IN (SELECT [Id] FROM [SMVirmans] WHERE [WebId] = @p7)",
                    "DELETE FROM [SMVirmans] WHERE [WebId] = @p7",
                    "DELETE FROM [SMSanalMagazaSetting] WHERE [SanalMagazaId] IN (SELECT [Id] FROM [SMSanalMagaza] WHERE [App_Id] = @p8)",
                    "DELETE FROM [SMSanalMagaza] WHERE [App_Id] = @p8",
                    "DELETE FROM [SMApps] WHERE [App_Id] = @p8" })
                    db.Database.ExecuteSqlCommand(sql, 10001, 10002, 7001, 7002, "301", "302", "303", 4001, AppId);

                db.SMApps.Add(new SMApp { App_Id = AppId, App_Name = "MarketplaceTest", App_Key = "key", App_Token = "token" });
                var store = db.SMSanalMagazas.Add(new SMSanalMagaza { App_Id = AppId, StoreId = StoreId, StoreName = "MarketplaceTest", SanalMagazaAciklamasi = "MarketplaceTest" });
                db.SaveChanges();
                _store = store.Id;
                // Limit 1: the two orders come on two pages.
                db.SMSanalMagazaSettings.Add(new SMSanalMagazaSetting { SanalMagazaId = _store, Limit = 1, SmDateFilter = new DateTime(2024, 1, 1) });
                db.SaveChanges();
            }

            // Port 0 lets the OS pick a free port, which is released at once for the stub to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/marketplace"));
            // python3 is started directly, with the port and the sample file path as its
            // arguments.
            _api = Process.Start(new ProcessStartInfo("python3", $"\"{dir}/marketplace.py\" {port} \"{dir}/sample.json\"") { UseShellExecute = false });
            Agent.CheckStatus(); // Agent's static constructor reads App.config's parameters; the address is set after it
            _url = Helper.ApiBaseAddress = $"http://127.0.0.1:{port}/api/";
            // Polls for up to 100 × 100 ms, about ten seconds, until the stub accepts a TCP
            // connection. If it never does, the loop simply ends and the constructor goes on.
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
        }

        public void Dispose()
        {
            // Skips the kill when the stub has already exited, as it has after the unreachable-API
            // test.
            if (!_api.HasExited)
                _api.Kill();
        }

        /// <summary>
        /// Returns today's log text, or an empty string when no log exists yet. FileShare.ReadWrite
        /// lets it open a file that the logger may still hold open for writing. ServiceTests also
        /// counts its failures through this method.
        /// </summary>
        internal static string Log()
        {
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            if (!File.Exists(log))
                return "";
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// The stub's statuses endpoint reports what the code under test sent back, in orders and
        /// transfers arrays.
        /// </summary>
        JObject Received()
        {
            using (var client = new WebClient())
                return JObject.Parse(client.DownloadString(_url + "statuses"));
        }

        [Fact]
        public void OrdersAreStoredOnce()
        {
            // Two rounds over the same two pages. The second must not duplicate any sale, line,
            // card payment, product or customer.
            MivoriaSM.GetOrders();
            MivoriaSM.GetOrders();

            using (var db = new DbModel())
            {
                var sales = db.SMSales.Where(p => p.SanalMagazaId == _store).OrderBy(p => p.WebId).ToList();
                Assert.Equal(new[] { 10001, 10002 }, sales.Select(p => p.WebId));
                Assert.Equal(329.90m, sales[0].Total);
                Assert.Equal("Yurtiçi Kargo", sales[0].CargoFirm);
                Assert.All(sales, p => Assert.Equal(2, p.SaleLines.Count));
                // Only the first order carries a card payment, and its amount equals that order's
                // Total of 329.90.
                Assert.Equal(new[] { 1, 0 }, sales.Select(p => p.CreditCards.Count));
                Assert.Equal(329.90, sales[0].CreditCards.Single().TaxInTotalPrice, 2);
                var products = db.SMProducts.Where(p => p.SanalMagazaId == _store).ToList();
                Assert.Equal(3, products.Count);
                // The earliest line of order 10002 points at product 301, matched through the
                // product's database Id.
                Assert.Equal("301", products.Single(p => p.Id == sales[1].SaleLines.OrderBy(l => l.Id).First().ProductId).ProductId);
                var customers = db.SMCustomers.Where(p => p.SanalMagazaId == _store).Select(p => p.Id).ToList();
                Assert.Equal(2, customers.Count);
                var demir = sales[1].CustomerId;
                Assert.Equal("Demir Ltd. Şti.", db.SMBillingDetails.Single(p => p.CustomerId == demir).CompanyTitle);
                Assert.Equal(2, db.SMShippingDetails.Where(p => customers.Contains(p.CustomerId)).ToList().Count);
            }
        }

        [Fact]
        public void Round_PostsOrdersByPaymentType_AndReportsASaleRefusedOnceThenPosted()
        {
            // The firm is recreated by name and the store's setting is pointed at it, with a bag
            // customer and separate payment plans for card orders and bank-transfer orders.
            using (var db = new DbModel())
            {
                db.SMFirms.RemoveRange(db.SMFirms.Where(p => p.Name == "MarketplaceTest"));
                var firm = db.SMFirms.Add(new SMFirm { Name = "MarketplaceTest", Logo_CompanyNr = 1, Logo_PeriodNr = 1 });
                db.SaveChanges();
                var setting = db.SMSanalMagazaSettings.Single(p => p.SanalMagazaId == _store);
                setting.FirmaId = firm.Id;
                setting.LogoTorbaCariStatus = true;
                setting.LogoTorbaCariCode = "TEST.TORBA";
                setting.SRVCARD_CODE = "TEST-YOK"; // no such card: 10001, with a shipping charge, is refused
                setting.PayPlanKrediKarti = "PP.KK";
                setting.PayPlanHavale = "PP.HV";
                db.SaveChanges();
            }

            // The first round reports 10001 as refused. After the service card is corrected, the
            // second round posts it and reports it again, so the stub holds two statuses for 10001
            // in that order and one for 10002.
            Agent.StartTransfer();
            using (var db = new DbModel())
            {
                db.SMSanalMagazaSettings.Single(p => p.SanalMagazaId == _store).SRVCARD_CODE = "SRV001";
                db.SaveChanges();
            }
            Agent.StartTransfer();

            var orders = Received()["orders"];
            Assert.Equal(new[] { false, true }, orders.Where(p => (int)p["order"] == 10001).Select(p => (bool)p["status"]));
            Assert.True((bool)orders.Single(p => (int)p["order"] == 10002)["status"]);
            using (var db = new DbModel())
            {
                var sales = db.SMSales.Where(p => p.SanalMagazaId == _store).OrderBy(p => p.WebId).ToList();
                Assert.All(sales, p => Assert.True(p.LogoStatus && p.UpdateOrderStatus));
                // The sales are ordered by WebId, so the card-paid 10001 is expected on PP.KK and
                // 10002 on PP.HV.
                Assert.Equal(new object[] { "PP.KK", "PP.HV" }, sales.Select(p => Data.Posted.Last(o => o.Type == DataObjectType.doSalesOrderSlip && o.LOGICALREF == p.ERPID).Fields["PAYMENT_CODE"]));
                // The transfer was fetched in the first round, while 10001 was not in Logo yet.
                Assert.False(db.SMVirman.Single(p => p.SanalMagazaId == _store).LogoStatus);
            }
        }

        [Fact]
        public void TransfersAreStoredAndStatusesSent()
        {
            // Fetched twice to check that the transfer is stored only once.
            MivoriaSM.GetVirmans();
            MivoriaSM.GetVirmans();
            using (var db = new DbModel())
            {
                var virman = db.SMVirman.Single(p => p.SanalMagazaId == _store);
                Assert.Equal(4001, virman.WebId);
                Assert.Equal(new[] { 317.40, 232.00 }, virman.VirmanLines.OrderBy(p => p.WebId).Select(p => p.Total));
                // Marked as posted by hand, so the status push below has a code to send.
                virman.LogoStatus = true;
                virman.LogoCode = "VR0001";
                db.SaveChanges();
            }

            MivoriaSM.BulkUpdateVirmanStatus();

            Assert.Equal("VR0001", (string)Received()["transfers"].Single(p => (int)p["Transfer"] == 4001)["status_message"]);
            using (var db = new DbModel())
                Assert.True(db.SMVirman.Single(p => p.SanalMagazaId == _store).UpdateVirmanStatus);
        }

        [Fact]
        public void UnreachableApiIsLoggedAndTheRoundGoesOn()
        {
            // WaitForExit ensures the stub is gone before the round runs.
            _api.Kill();
            _api.WaitForExit();
            // Only log text written after this point is searched below.
            var before = Log().Length;

            MivoriaSM.GetOrders();

            // The error entry names the method and the store's description. GetOrders returns
            // rather than throwing, and no sales are stored.
            Assert.Contains("MivoriaSM.GetOrders (MarketplaceTest)", Log().Substring(before));
            using (var db = new DbModel())
                Assert.False(db.SMSales.Any(p => p.SanalMagazaId == _store));
        }
    }
}
