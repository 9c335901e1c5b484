using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IntegrationLib;
using UnityObjects;
using Xunit;

namespace SMIntegration.Tests
{
    /// <summary>
    /// Helper.PostOrders/PostInvoices/PostCreditCard/PostVirman through the SQL Server and Logo
    /// stand-ins: the SM rows are written here, what Logo received is read back from Data.Posted.
    /// </summary>
    public class LogoTransferTests
    {
        const string Item = "ITEM001", Service = "SRV001";
        /// <summary>
        /// Store ids reserved for these tests. Every cleanup statement is keyed on them, so rows
        /// belonging to other tests are left alone.
        /// </summary>
        const int StoreA = 9601, StoreB = 9602, StoreC = 9603;
        /// <summary>
        /// Id of the firm created in the constructor; each store setting's FirmaId points at it.
        /// </summary>
        readonly int _firmId;

        public LogoTransferTests()
        {
            var stores = new object[] { StoreA, StoreB, StoreC };
            const string inStores = "SanalMagazaId IN (@p0, @p1, @p2)";
            // Child rows go first: sale lines, transfer lines and the customer address rows are
            // deleted before the sales, transfers and customers they hang from, and they are
            // selected through the parent's store id.
            Exec(false, "DELETE FROM SMSaleLine WHERE SaleId IN (SELECT Id FROM SMSale WHERE " + inStores + ")", stores);
            Exec(false, "DELETE FROM SMVirmanLines WHERE VirmanId IN (SELECT Id FROM SMVirmans WHERE " + inStores + ")", stores);
            Exec(false, "DELETE FROM SMBillingDetail WHERE CustomerId IN (SELECT Id FROM SMCustomer WHERE " + inStores + ")", stores);
            Exec(false, "DELETE FROM SMShippingDetail WHERE CustomerId IN (SELECT Id FROM SMCustomer WHERE " + inStores + ")", stores);
            foreach (var table in new[] { "SMCreditCard", "SMSale", "SMCustomer", "SMVirmans", "SMProduct", "SMBank", "SMSanalMagazaSetting", "SMSanalMagazaEslestirme" })
                Exec(false, "DELETE FROM " + table + " WHERE " + inStores, stores);
            // The firm is removed by name, since its id changes with every run.
            Exec(false, "DELETE FROM SMFirm WHERE Name = @p0", "LogoTransferTests");
            // With true as the first argument these statements go to the ERP database. Only cards
            // starting with TEST. and items starting with TEST- are cleared, which covers every
            // code the tests create or expect to be created.
            Exec(true, "DELETE FROM LG_001_CLCARD WHERE CODE LIKE @p0", "TEST.%");
            Exec(true, "DELETE FROM LG_001_ITEMS WHERE CODE LIKE @p0", "TEST-%");
            // This card's email equals the matched sale's customer email, so the customer-matching
            // store is expected to find TEST.M01 rather than open a new card.
            Exec(true, "INSERT INTO LG_001_CLCARD (CODE, DEFINITION_, EMAILADDR, ACTIVE) VALUES (@p0, @p1, @p2, 1)", "TEST.M01", "Eşleşen Müşteri", "eslesen@test.local");
            using (var db = new DbModel())
            {
                var firm = db.SMFirms.Add(new SMFirm { Name = "LogoTransferTests", Status = Helper.AktifPasif.Aktif, Logo_CompanyNr = 1, Logo_PeriodNr = 1 });
                db.SaveChanges();
                _firmId = firm.Id;
            }
        }

        [Fact]
        public void Round_PostsSalesCardAndTransfer_AndKeepsLogosRefusal()
        {
            using (var db = new DbModel())
            {
                // Store A posts as orders with customer matching on. New cards take
                // CUSTOMERSTARTCODE plus CUSTOMERCODENEXTNUMBER, which the test expects to yield
                // TEST.0001 and then to advance the counter to 0002.
                db.SMSanalMagazaSettings.Add(new SMSanalMagazaSetting
                {
                    SanalMagazaId = StoreA, FirmaId = _firmId, LOGO_POST_TYPE = (short)Helper.LogoPostType.Siparis,
                    CUSTOMER_MATCH = true, CUSTOMERSTARTCODE = "TEST.", CUSTOMERCODENEXTNUMBER = "0001", GL_CODE = "120.01",
                    SevkAdresiOlustur = true, SRVCARD_CODE = Service, Warehouse = "0", SPECODE = "WEB", C_CURR = 2,
                    OdemePlani = "TEST.GENEL", PayPlanKapidaOdeme = "TEST.KO", SRVPAY_PRICE_CODE = Service, VadeFarkiKodu = "ITEM002", VadeFarkiTuru = 1,
                    CreditCart_Post = true, VirmanCustomerCode = "TEST.PAZAR", VirmanYetkiKodu = "VY", VirmanIsyeri = "0"
                });
                // Fills NOTES1 with the label followed by the sale's Number, giving "Sipariş:
                // N96011" for the first sale.
                db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme { SanalMagazaId = StoreA, TYPE_ = Helper.EslestirmeTipi.Notes1, ESLESTIRMEALAN = Helper.EslestirmeAlani.SiparisNo, Etiket = "Sipariş: " });
                // Takes the transfer line description from the sale's StoreNumber, for example
                // S96011.
                db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme { SanalMagazaId = StoreA, TYPE_ = Helper.EslestirmeTipi.VirmanAciklama, ESLESTIRMEALAN = Helper.EslestirmeAlani.MagazaSiparisNo });
                // A card payment is tied to this bank through its PaymentDescription. The test
                // expects the bank's ERPHesapKodu and OdemePlani on the card voucher line.
                db.SMBanks.Add(new SMBank { SanalMagazaId = StoreA, BankDefinition = "TEST Bank", ERPHesapKodu = "TEST.BANKA", OdemePlani = "TEST.PP" });
                db.SaveChanges();
            }
            // This customer is found by email. 2 × 50 plus 10 shipping plus a remainder of 5 gives
            // a Total of 115, and that 5 is expected back as the price of the ITEM002 line.
            var matched = AddSale(StoreA, 1, "eslesen@test.local", Item, 2, 50, 0, 10, "credit_card", 5);
            // A new email, so a new card must be opened. 100 less a discount of 10 gives the line
            // price of 90, and the 7 shipping becomes the service line.
            var created = AddSale(StoreA, 2, "yeni@test.local", Item, 1, 100, 10, 0, "cash_on_delivery", 7);
            // TEST-YOK is cleared from the ERP items in the constructor, so this sale is expected
            // to be refused while the other sales still go through.
            var refused = AddSale(StoreA, 3, "eslesen@test.local", "TEST-YOK", 1, 10, 0, 0);
            using (var db = new DbModel())
            {
                // PaymentDescription matches the BankDefinition of the bank added above.
                db.SMCreditCards.Add(new SMCreditCard { SaleId = matched, SanalMagazaId = StoreA, PaymentDescription = "TEST Bank", TaxInTotalPrice = 110, PaymentDate = DateTime.Today });
                var virman = new SMVirman { SanalMagazaId = StoreA, Number = "V1", Description = "Hakediş" };
                // WebOrderId 960101 and 960102 are the WebIds that AddSale gives the first two
                // sales. This ties each transfer line to a posted sale and its customer.
                virman.VirmanLines.Add(new SMVirmanLine { WebOrderId = StoreA * 100 + 1, Total = 100 });
                virman.VirmanLines.Add(new SMVirmanLine { WebOrderId = StoreA * 100 + 2, Total = 80 });
                db.SMVirman.Add(virman);
                db.SaveChanges();
            }

            // Orders run first because the card voucher and the transfer lines are expected to
            // carry the customer codes and sale data resolved by the order round.
            Helper.PostOrders();
            Helper.PostInvoices();
            Helper.PostCreditCard();
            Helper.PostVirman();

            using (var db = new DbModel())
            {
                var sales = db.SMSales.Where(p => p.SanalMagazaId == StoreA).ToList();
                var order1 = Posted(DataObjectType.doSalesOrderSlip, sales.Single(p => p.Id == matched).ERPID);
                Assert.Equal("TEST.M01", order1["ARP_CODE"]);
                Assert.Equal("Sipariş: N" + StoreA + "1", order1["NOTES1"]);
                Assert.Equal("WEB", order1["AUXIL_CODE"]);
                var lines1 = Lines(order1);
                // The card plan is empty: the general plan; the remainder of a card order goes on the Vade Farkı item.
                Assert.Equal("TEST.GENEL", order1["PAYMENT_CODE"]);
                // The lines are the item, the shipping service and the remainder, in that order;
                // only the service line carries TYPE 4.
                Assert.Equal(new object[] { Item, Service, "ITEM002" }, lines1.Select(l => l["MASTER_CODE"]).ToArray());
                Assert.Equal(new[] { 0, 4, 0 }, lines1.Select(l => Convert.ToInt32(l["TYPE"])).ToArray());
                Assert.Equal(5m, Convert.ToDecimal(lines1[2]["PRICE"]));
                // The seeded card was inserted with ACTIVE 1, and the test expects 0 after the
                // round.
                Assert.Equal("0", Helper.ObjToStr(Scalar("SELECT ACTIVE FROM LG_001_CLCARD WHERE CODE = @p0", "TEST.M01")));

                var order2 = Posted(DataObjectType.doSalesOrderSlip, sales.Single(p => p.Id == created).ERPID);
                Assert.Equal("TEST.0001", order2["ARP_CODE"]);
                Assert.Equal("001", order2["SHIPLOC_CODE"]);
                // The line price is taken after the discount: 100 − 10 = 90.
                Assert.Equal(90m, Convert.ToDecimal(Lines(order2)[0]["PRICE"]));
                Assert.Equal("TEST.KO", order2["PAYMENT_CODE"]);
                Assert.Equal(new object[] { Service, 7m }, new[] { Lines(order2)[1]["MASTER_CODE"], Convert.ToDecimal(Lines(order2)[1]["PRICE"]) });
                // Of the card records posted under TEST.0001, the last one is expected to carry
                // CURRENCY 20 for this store's C_CURR of 2.
                Assert.Equal(20, Convert.ToInt32(Data.Posted.Last(p => p.Type == DataObjectType.doArpCard && (string)p.Fields["CODE"] == "TEST.0001").Fields["CURRENCY"]));
                Assert.Equal("yeni@test.local", Helper.ObjToStr(Scalar("SELECT EMAILADDR FROM LG_001_CLCARD WHERE CODE = @p0", "TEST.0001")));
                Assert.Contains(Data.Posted, p => p.Type == DataObjectType.doShipAddress && (string)p.Fields["ARP_CODE"] == "TEST.0001");
                Assert.Equal("TEST.0001", db.SMCustomers.Single(p => p.eMail == "yeni@test.local" && p.SanalMagazaId == StoreA).LogoCode);
                // Using 0001 advanced the store's counter, so the next new customer would get
                // TEST.0002.
                Assert.Equal("0002", db.SMSanalMagazaSettings.Single(p => p.SanalMagazaId == StoreA).CUSTOMERCODENEXTNUMBER);

                // Every sale except the refused one is expected to be posted with an ERP
                // reference, a code and no error.
                foreach (var sale in sales.Where(p => p.Id != refused))
                    Assert.True(sale.LogoStatus && sale.ERPID > 0 && !string.IsNullOrEmpty(sale.LogoCode) && sale.LogoError == null);
                var refusedSale = sales.Single(p => p.Id == refused);
                Assert.False(refusedSale.LogoStatus);
                // The refusal keeps the ERP's message, which names the missing item.
                Assert.Contains("TEST-YOK", refusedSale.LogoError);

                var card = db.SMCreditCards.Single(p => p.SaleId == matched);
                Assert.True(card.ERPStatus);
                // Takes the first line of the card payment's voucher.
                var cardLine = Lines(Posted(DataObjectType.doARAPVoucher, card.ERPID))[0];
                Assert.Equal("TEST.BANKA", cardLine["BANKACC_CODE"]);
                Assert.Equal("TEST.PP", cardLine["PAYMENT_CODE"]);
                Assert.Equal("TEST.M01", cardLine["ARP_CODE"]);

                var virman = db.SMVirman.Single(p => p.SanalMagazaId == StoreA);
                Assert.True(virman.LogoStatus);
                var transfer = Posted(DataObjectType.doARAPVoucher, virman.ERPID);
                Assert.Equal("VY", transfer["AUTH_CODE"]);
                var vLines = Lines(transfer);
                // There is one line per transfer line, carrying its sale's customer, followed by a
                // closing line on VirmanCustomerCode. That closing line's DEBIT is the sum 100 +
                // 80 = 180.
                Assert.Equal(new object[] { "TEST.M01", "TEST.0001", "TEST.PAZAR" }, vLines.Select(l => l["ARP_CODE"]).ToArray());
                Assert.Equal("S" + StoreA + "1", vLines[0]["DESCRIPTION"]);
                Assert.Equal(180d, Convert.ToDouble(vLines[2]["DEBIT"]));
            }
        }

        [Fact]
        public void InvoiceStore_WithBagCustomer_PostsInvoiceOfItsType_NewItemCard_AndStoppedStoreIsSkipped()
        {
            using (var db = new DbModel())
            {
                // Store B posts as invoices of type 8 under the bag customer TEST.TORBA.
                // MalzemeOlustur is on, so an item missing from the ERP gets a card built from the
                // unit set and codes given here.
                db.SMSanalMagazaSettings.Add(new SMSanalMagazaSetting
                {
                    SanalMagazaId = StoreB, FirmaId = _firmId, LOGO_POST_TYPE = (short)Helper.LogoPostType.Fatura, INVOICETYPE = 8,
                    LogoTorbaCariStatus = true, LogoTorbaCariCode = "TEST.TORBA", CUSTOMERSTARTCODE = "TEST.", CUSTOMERCODENEXTNUMBER = "0001",
                    SHIPINFO_TYPE = 1, TRANSACTION_CURR = 2, MalzemeOlustur = true, MalzemeBirimSeti = "KG", MalzemeozelKod2 = "OK2", MalzemeYetkiKodu = "MY"
                });
                // Store C only sets StopTransferProcesses, so its sale must stay unposted through
                // every round.
                db.SMSanalMagazaSettings.Add(new SMSanalMagazaSetting { SanalMagazaId = StoreC, FirmaId = _firmId, StopTransferProcesses = true });
                db.SaveChanges();
            }
            var invoiced = AddSale(StoreB, 1, "torba@test.local", "TEST-YENI", 1, 20, 0, 0);
            Exec(false, "UPDATE SMSale SET OrderDate = @p0 WHERE Id = @p1", new DateTime(2024, 6, 3), invoiced);
            var stopped = AddSale(StoreC, 1, "dur@test.local", Item, 1, 20, 0, 0);

            // The order round is expected to leave the invoice store's sale unposted.
            Helper.PostOrders();
            using (var db = new DbModel())
                Assert.False(db.SMSales.Single(p => p.Id == invoiced).LogoStatus);

            Helper.PostInvoices();
            using (var db = new DbModel())
            {
                var sale = db.SMSales.Single(p => p.Id == invoiced);
                Assert.True(sale.LogoStatus);
                var invoice = Posted(DataObjectType.doSalesInvoice, sale.ERPID);
                Assert.Equal("TEST.TORBA", invoice["ARP_CODE"]);
                // TYPE follows the store's INVOICETYPE.
                Assert.Equal(8, Convert.ToInt32(invoice["TYPE"]));
                Assert.Equal(new object[] { 20, 35d }, new object[] { Convert.ToInt32(invoice["CURR_TRANSACTIN"]), Convert.ToDouble(invoice["TC_RATE"]) });
                // The bag customer's slip carries the order's delivery address under the bag customer.
                Assert.Equal(sale.Number, invoice["SHIPLOC_CODE"]);
                var address = Data.Posted.Last(p => p.Type == DataObjectType.doShipAddress).Fields;
                Assert.Equal(new object[] { "TEST.TORBA", sale.Number, "Teslimat adresi" }, new[] { address["ARP_CODE"], address["CODE"], address["ADDRESS1"] });
                // The missing item got a card of the store's unit set and codes before the slip.
                var item = Data.Posted.Last(p => p.Type == DataObjectType.doMaterial).Fields;
                Assert.Equal(new object[] { "TEST-YENI", "Ürün1", "KG", "OK2", "MY" }, new[] { item["CODE"], item["NAME"], item["UNITSET_CODE"], item["AUXIL_CODE2"], item["AUTH_CODE"] });
                // The new item's card in the ERP database is expected to have UNITSETREF 2.
                Assert.Equal(2, Helper.ObjToInt(Scalar("SELECT UNITSETREF FROM LG_001_ITEMS WHERE CODE = @p0", "TEST-YENI")));
                // Scalar returns null when no row matches. With a bag customer, no numbered card
                // is opened for the sale's own customer.
                Assert.Null(Scalar("SELECT CODE FROM LG_001_CLCARD WHERE CODE = @p0", "TEST.0001"));
                // Neither round touched the stopped store's sale.
                Assert.False(db.SMSales.Single(p => p.Id == stopped).LogoStatus);
            }
        }

        /// <summary>
        /// Seeds one customer with billing and shipping rows, one product mapped to itemCode, and
        /// one sale with a single line at Kdv 20, then returns the new sale id. The first
        /// SaveChanges generates the customer and product ids that the later rows point to. WebId
        /// is store × 100 + n and Number is N followed by store and n, so store 9601 with n 1 gives
        /// 960101 and N96011. Total is price × quantity − discount + shipment + remainder.
        /// </summary>
        static int AddSale(int store, int n, string email, string itemCode, decimal quantity, decimal price, decimal discount, decimal shipment,
            string paymentType = null, decimal remainder = 0)
        {
            using (var db = new DbModel())
            {
                var customer = db.SMCustomers.Add(new SMCustomer { SanalMagazaId = store, FirstName = "Ad" + n, LastName = "Soyad", eMail = email, Gsm = "555" });
                var product = db.SMProducts.Add(new SMProduct { SanalMagazaId = store, ProductId = "P" + n, LogoCode = itemCode, Title = "Ürün" + n });
                db.SaveChanges();
                db.SMBillingDetails.Add(new SMBillingDetail { CustomerId = customer.Id, Address = "Fatura adresi", City = "İstanbul", FullName = "Ad" + n + " Soyad" });
                db.SMShippingDetails.Add(new SMShippingDetail { CustomerId = customer.Id, Address = "Teslimat adresi", City = "Ankara", FullName = "Ad" + n + " Soyad" });
                var sale = new SMSale
                {
                    SanalMagazaId = store, WebId = store * 100 + n, Number = "N" + store + n, StoreNumber = "S" + store + n, OrderDate = DateTime.Today,
                    CustomerId = customer.Id, ShipmentTotal = shipment, Total = price * quantity - discount + shipment + remainder, PaymentType = paymentType
                };
                sale.SaleLines.Add(new SMSaleLine { ProductId = product.Id, Quantity = quantity, Price = price, DiscountTotal = discount, Kdv = 20 });
                db.SMSales.Add(sale);
                db.SaveChanges();
                return sale.Id;
            }
        }

        static Dictionary<string, object> Posted(DataObjectType type, int logicalRef)
        {
            return Data.Posted.Last(p => p.Type == type && p.LOGICALREF == logicalRef).Fields;
        }

        /// <summary>
        /// Returns the line records of a posted slip or voucher, kept under TRANSACTIONS.
        /// </summary>
        static List<Dictionary<string, object>> Lines(Dictionary<string, object> fields)
        {
            return (List<Dictionary<string, object>>)fields["TRANSACTIONS"];
        }

        static void Exec(bool logo, string sql, params object[] values)
        {
            using (var conn = new SqlConnection(Helper.GetConnectionString(logo)))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads one value, always from the ERP database, using the same positional parameters;
        /// ExecuteScalar gives null when no row matches.
        /// </summary>
        static object Scalar(string sql, params object[] values)
        {
            using (var conn = new SqlConnection(Helper.GetConnectionString(true)))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }
    }
}
