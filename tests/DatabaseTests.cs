using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using IntegrationLib;
using Xunit;

namespace SMIntegration.Tests
{
    /// <summary>
    /// The project's database code: DbModel's date stamps, the ITEXT text and the Logo look-ups of cLogoUtils, run
    /// through the SQL Server stand-in with the schema script and the Logo seed (stubs/logo/LogoSeed.sql, firm 1)
    /// loaded as stubs/sqlserver/start.sh does.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// The GetITEXT test deletes this store's ITEXT parameter rows and writes them again on
        /// each run, so every run starts from the same fourteen rows.
        /// </summary>
        const int Store = 9701;
        /// <summary>
        /// Company 1 points the look-ups at the LG_001_ tables; the last test uses company 2 so
        /// that no table is found.
        /// </summary>
        static readonly SMFirm Firm1 = new SMFirm { Logo_CompanyNr = 1, Logo_PeriodNr = 1 };

        [Fact]
        public void DbModel_SavesAndReadsBack_StampingCreatedAndUpdated()
        {
            int id;
            DateTime created, updated;
            using (var db = new DbModel())
            {
                // The dotless ı in the name checks that non-ASCII text comes back unchanged.
                var firm = db.SMFirms.Add(new SMFirm { Name = "StandIn Firması", Status = Helper.AktifPasif.Aktif, Logo_CompanyNr = 1, Logo_PeriodNr = 1 });
                db.SaveChanges();
                id = firm.Id;
            }
            using (var db = new DbModel())
            {
                var firm = db.SMFirms.Single(p => p.Id == id);
                Assert.Equal("StandIn Firması", firm.Name);
                Assert.Equal((short)1, firm.Logo_CompanyNr);
                created = firm.CreatedDate.Value;
                updated = firm.UpdatedDate.Value;
                Assert.InRange(created, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                Assert.InRange((updated - created).TotalMilliseconds, 0, 50);
                Thread.Sleep(100);
                firm.Title = "Ünvan";
                db.SaveChanges();
            }
            using (var db = new DbModel())
            {
                var firm = db.SMFirms.Single(p => p.Id == id);
                Assert.Equal("Ünvan", firm.Title);
                Assert.Equal(created, firm.CreatedDate);
                Assert.True(firm.UpdatedDate > updated);
                db.SMFirms.Remove(firm);
                db.SaveChanges();
                Assert.False(db.SMFirms.Any(p => p.Id == id));
            }
        }

        [Fact]
        public void GetITEXT_BuildsTextFromStoredParameters()
        {
            // Fourteen captions, each stored with its index as Type_: 0 to 6 form the billing
            // block and 7 to 13 the delivery block.
            var captions = new[] { "FATURA", "Ad: ", "TCKN/VKN: ", "Tel: ", "Il: ", "Ilce: ", "Adres: ",
                "TESLIMAT", "Alici: ", "TCKN/VKN: ", "Tel: ", "Il: ", "Ilce: ", "Adres: " };
            using (var db = new DbModel())
            {
                db.SMITEXTParameters.RemoveRange(db.SMITEXTParameters.Where(p => p.SanalMagazaId == Store));
                for (int i = 0; i < captions.Length; i++)
                    db.SMITEXTParameters.Add(new SMITEXTParameters { SanalMagazaId = Store, Type_ = i, Caption = captions[i], IsActive = i != 3 && i != 7 && i != 10 });
                db.SaveChanges();
            }
            var text = cITEXTParameters.GetITEXT(Store, "S1", new SMCustomer { TCKimlikNo = "11111111111" },
                new SMShippingDetail { FullName = "Mehmet Demir", City = "Ankara", District = "Cankaya", Address = "Ataturk Cd. 5", Gsm = "5551112233" },
                new SMBillingDetail { FullName = "Ayse Yilmaz", City = "Izmir", District = "Konak", Address = "Cumhuriyet Blv. 1", Gsm = "5550001122" });
            // Billing values follow Ad and delivery values follow Alici, all upper-cased. Each
            // line ends with \n, and the customer's TCKN appears in both blocks.
            Assert.Equal("FATURA\nAd: AYSE YILMAZ\nTCKN/VKN: 11111111111\nIl: IZMIR\nIlce: KONAK\nAdres: CUMHURIYET BLV. 1\n" +
                         "Alici: MEHMET DEMIR\nTCKN/VKN: 11111111111\nIl: ANKARA\nIlce: CANKAYA\nAdres: ATATURK CD. 5\n", text);
        }

        [Fact]
        public void LogoLookups_ReadTheSeed()
        {
            string error = "";
            var match = cLogoUtils.CustomerMatchControl(Firm1, new SMSanalMagazaSetting { CUSTOMERSTARTCODE = "120" }, new SMCustomer { eMail = "ayse@example.com" }, ref error);
            // The same e-mail gives card 120.01.001 or 320.01.001 depending on the start code, so
            // the code prefix narrows the match. An unknown e-mail gives null and leaves error
            // empty.
            Assert.Equal("120.01.001", match.CODE);
            Assert.Equal(1, match.LOGICALREF);
            Assert.Equal("320.01.001", cLogoUtils.CustomerMatchControl(Firm1, new SMSanalMagazaSetting { CUSTOMERSTARTCODE = "320" }, new SMCustomer { eMail = "ayse@example.com" }, ref error).CODE);
            Assert.Null(cLogoUtils.CustomerMatchControl(Firm1, new SMSanalMagazaSetting { CUSTOMERSTARTCODE = "120" }, new SMCustomer { eMail = "yok@example.com" }, ref error));
            Assert.Equal("", error);

            var main = cLogoUtils.GetUnitCode("1", "ITEM001", Helper.ItemUnitSet.MainUnit);
            // Each unit is checked as a tuple of code and conversion factor: the main unit ADET
            // counts 1, and the order-line unit KOLI counts 12.
            Assert.Equal(("ADET", 1.0), (main.CODE, main.CONVFACT1));
            var line = cLogoUtils.GetUnitCode("1", "ITEM001", Helper.ItemUnitSet.OrderLine);
            Assert.Equal(("KOLI", 12.0), (line.CODE, line.CONVFACT1));
            Assert.Null(cLogoUtils.GetUnitCode("1", "NOITEM", Helper.ItemUnitSet.MainUnit));
            Assert.Equal(new[] { "KOLI/Koli", "ADET/Adet" }, cLogoUtils.GetUnitCodes("1", "ITEM001").Select(u => u.CODE + "/" + u.NAME));

            // GetDailyCurr is non-public and static, so it is found by reflection and called with
            // a date, the firm and an integer. For June 5 it must give 0 rather than fail.
            var getDailyCurr = typeof(cLogoUtils).GetMethod("GetDailyCurr", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(32.25, (double)getDailyCurr.Invoke(null, new object[] { new DateTime(2024, 6, 3, 15, 0, 0), Firm1, 1 }));
            Assert.Equal(35.0, (double)getDailyCurr.Invoke(null, new object[] { new DateTime(2024, 6, 3), Firm1, 20 }));
            Assert.Equal(0.0, (double)getDailyCurr.Invoke(null, new object[] { new DateTime(2024, 6, 5), Firm1, 1 }));

            Assert.Equal("600.01.010", cLogoUtils.GetNextGLCode("1", "600.01."));
            Assert.Equal("700.000001", cLogoUtils.GetNextGLCode("1", "700."));
            Assert.Equal(2, cLogoUtils.getCustomerLogoREF("120.01.002", "1"));
            Assert.Equal(0, cLogoUtils.getCustomerLogoREF("999", "1"));
            Assert.Equal("S01", cLogoUtils.GetSalesmanCode("1", "120.01.001", "SPECODE"));
            Assert.Equal(1, cLogoUtils.GetProjectRef("1", "PRJ-2024"));
            Assert.Equal(0, cLogoUtils.GetProjectRef("1", "NOPRJ"));

            var images = cLogoUtils.GetLogoImage(1, 1, 1, 2);
            // Sorting by blob length, longest first, makes the check independent of the order in
            // which the rows come back.
            Assert.Equal(new[] { "ITEM001:89504E470D0A1A0A", "ITEM001:0102" },
                images.OrderBy(i => i.LDATA.Length).Reverse().Select(i => i.CODE + ":" + BitConverter.ToString(i.LDATA).Replace("-", "")));

            var table = cLogoUtils.LogoSorgu("SELECT NR, NAME FROM L_CAPIWHOUSE WHERE FIRMNR = 1 ORDER BY NR");
            Assert.Equal("tablo", table.TableName);
            Assert.Equal(new[] { "0:Merkez Ambar", "1:Depo 1", "2:Depo 2" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["NR"] + ":" + r["NAME"]));
        }

        [Fact]
        public void CustomerActiveControl_ReactivatesAPassiveCard()
        {
            // ACTIVE is set to 1 first so the card is passive whatever earlier runs left. After
            // the call, the scalar must read back as the string 0.
            cLogoUtils.LogoSorgu("UPDATE LG_001_CLCARD SET ACTIVE = 1 WHERE CODE = '120.01.002'");
            Assert.True(cLogoUtils.CustomerActiveControl("1", "120.01.002"));
            Assert.Equal("0", cLogoUtils.LogoExecuteScalar("SELECT ACTIVE FROM LG_001_CLCARD WHERE CODE = '120.01.002'"));
        }

        [Fact]
        public void GetAmbar_TakesTheFirstActiveWarehouseInOrderWithFreeStock()
        {
            var settings = new SMSanalMagazaSetting();
            var order = new List<Helper.AmbarSirasi>
            {
                new Helper.AmbarSirasi { NR = 0, ACTIVE = true }, // free 4
                new Helper.AmbarSirasi { NR = 2, ACTIVE = true }, // free 2
                new Helper.AmbarSirasi { NR = 1, ACTIVE = true }, // free 19
            };
            settings.SetAmbarSirasiList(order);
            // With 4, 2 and 19 free in the order 0, 2, 1, a need of 5 skips the first two
            // warehouses and picks warehouse 1. A need of 4 is met by warehouse 0.
            Assert.Equal("1", cLogoUtils.GetAmbar(settings, "1", "1", "ITEM002", 5, "9"));
            Assert.Equal("0", cLogoUtils.GetAmbar(settings, "1", "1", "ITEM002", 4, "9"));
            order[2].ACTIVE = false;
            settings.SetAmbarSirasiList(order);
            // With warehouse 1 inactive, no warehouse has 5 free, so the last argument, 9, comes
            // back.
            Assert.Equal("9", cLogoUtils.GetAmbar(settings, "1", "1", "ITEM002", 5, "9"));
        }

        [Fact]
        public void MissingTable_GoesThroughTheCodesErrorHandling()
        {
            string error = "";
            Assert.Null(cLogoUtils.CustomerMatchControl(new SMFirm { Logo_CompanyNr = 2 }, new SMSanalMagazaSetting { CUSTOMERSTARTCODE = "120" }, new SMCustomer { eMail = "ayse@example.com" }, ref error));
            Assert.Contains("LG_002_CLCARD", error, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(0, cLogoUtils.GetProjectRef("2", "PRJ-2024"));
            Assert.Throws<SqlException>(() => cLogoUtils.LogoSorgu("SELECT * FROM LG_001_NOPE"));
        }
    }
}
