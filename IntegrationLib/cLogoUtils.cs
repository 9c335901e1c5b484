/*
 * Static helpers that reach the Logo system in two ways: a UnityObjects session held in the
 * process-wide pair _UnityApp/_IsConnected, and hand-built SQL over per-firm tables named by
 * TableNameWithFirm and its siblings. SQL runs either through LogoExecuteScalar/LogoSorgu, which
 * open a fresh connection to the Logo database itself, or through a DbModel context, whose
 * connection points elsewhere, so those queries prefix tables with [LogoDbName]... Text values
 * pass through SqlText before being spliced into literals. The session is opened by Connect and
 * closed again in getValue's finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityObjects;

namespace IntegrationLib
{
    public class cLogoUtils
    {

        /// <summary>
        /// Set by Connect on a successful login and cleared by DisConnect; IsConnected and UnityApp
        /// only read these fields.
        /// </summary>
        public static bool _IsConnected = false;
        public static UnityApplication _UnityApp = null;


        /// <summary>
        /// Builds a per-firm table name: companyNr "5" with "CLCARD" gives "LG_005_CLCARD".
        /// </summary>
        public static string TableNameWithFirm(string companyNr, string table)
        {
            return "LG_" + firmNoStr(companyNr) + "_" + table;
        }

        /// <summary>
        /// Adds the period segment: ("5", "1", "STLINE") gives "LG_005_01_STLINE". The LV_ variant
        /// below names period views the same way.
        /// </summary>
        public static string TableNameWithFirmPlusPeriod(string companyNr, string periodNr, string table)
        {
            return "LG_" + firmNoStr(companyNr) + "_" + periodStr(periodNr) + "_" + table;
        }

        public static string TableViewNameWithFirmPlusPeriod(string companyNr, string periodNr, string table)
        {
            return "LV_" + firmNoStr(companyNr) + "_" + periodStr(periodNr) + "_" + table;
        }

        /// <summary>
        /// Left-pads the firm number to three digits, so "7" becomes "007" and "42" becomes "042".
        /// An empty string or one longer than three characters yields "", and the table name comes
        /// out as "LG__X". A null companyNr throws on Length.
        /// </summary>
        public static string firmNoStr(string companyNr)
        {
            var firmStr = companyNr;
            switch (firmStr.Length)
            {
                case 1:
                    return "00" + firmStr;
                case 2:
                    return "0" + firmStr;
                case 3:
                    return firmStr;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Pads only up to two characters: "3" becomes "03" and "12" stays as it is. An empty
        /// string becomes "0", and longer values pass through unchanged.
        /// </summary>
        public static string periodStr(string periodNr)
        {
            var periodStr = periodNr;
            if (periodStr.Length < 2)
            {
                periodStr = "0" + periodStr;
            }

            return periodStr;
        }

        public static bool IsConnected
        {
            get { return _IsConnected; }
        }

        public static UnityApplication UnityApp
        {
            get { return _UnityApp; }
        }



        /// <summary>
        /// Reads the third space-separated token of the Version() text as a number. If that token
        /// does not parse, int.TryParse writes 0 into versionNumber, so the 22900 initializer does
        /// not survive. A version text with fewer than three tokens throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int GetLobjectVersiyon()
        {
            var unityApp = new UnityApplication();
            var version = unityApp.Version().Split(' ');
            int versionNumber = 22900;
            int.TryParse(version[2], out versionNumber);
            return versionNumber;
        }

        public static bool Connect(int companyNr, ref string errorMessage)
        {
            try
            {
                // Runs the same version probe as GetLobjectVersiyon. A new UnityApplication is
                // created for every attempt and is stored in _UnityApp only when the login
                // succeeds.
                var unityApp = new UnityApplication();
                var version = unityApp.Version().Split(' ');
                int versionNumber = 22900;
                int.TryParse(version[2], out versionNumber);
                var dllName = "WOMVIRTUAL.DLL";
                var key = ";APP_ID_PLACEHOLDER;APP_KEY_PLACEHOLDER";

                // Versions at or below 22800 log in with the alternate DLL name and key string.
                // This includes an unparsable version, which is read as 0.
                if (versionNumber <= 22800)
                {
                    dllName = "MIVORIA.DLL";
                    key = ";LEGACY_APP_ID_PLACEHOLDER;LEGACY_APP_KEY_PLACEHOLDER";
                }

                // LoginEx receives the credentials from Helper, the firm number, and one string
                // made of the DLL name followed directly by the key, which starts with a
                // semicolon.
                if (unityApp.LoginEx(Helper.LogoUsername, Helper.LogoPassword, companyNr, dllName + key))
                {
                    _UnityApp = unityApp;
                    _IsConnected = true;
                }
                else
                {
                    // When the login is refused, the UnityObjects error code and text go into
                    // errorMessage and false is returned. _UnityApp is not touched and keeps
                    // whatever object it held before.
                    errorMessage = string.Format("Logo baglanti olusturma hatasi. Hata numarasi:{0}, Hata Açıklamasi:{1}",
                        unityApp.GetLastError(), unityApp.GetLastErrorString());
                    _IsConnected = false;
                }

                return _IsConnected;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the version probe, is rethrown as a plain
                // Exception that carries only the original message. The original type and stack
                // trace are lost.
                throw new Exception("Logo Connect Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Logo Disconnect
        /// </summary>
        public static void DisConnect()
        {
            try
            {
               
                // Does nothing unless a session is flagged. The flag is cleared before the
                // teardown calls, so if one of them throws, IsConnected already reads false while
                // _UnityApp still holds the old object.
                if (IsConnected)
                {

                    _IsConnected = false;

                    var pid = UnityApp.GetPID();
                    if (pid < 0){
                        var p = Process.GetProcessById(pid);
                        p.Kill();
                    }            
                    UnityApp.Disconnect();
                    _UnityApp = null;

                    // GC.Collect runs on both the normal and the exception path, after the
                    // reference to the COM object has been dropped.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                GC.Collect();
                // Errors are logged as Fatal and swallowed, so callers such as getValue's finally
                // never see them.
                Helper.AddLogger.Fatal("Logo Disconnect Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Disconnects the current session without changing _IsConnected or _UnityApp, so
        /// IsConnected still reports true afterwards. With no session, UnityApp is null and this
        /// call throws NullReferenceException.
        /// </summary>
        public static void Close()
        {
            UnityApp.Disconnect();
        }

      

        /// <summary>
        /// Logo cari kontrol, email adres ile eşletme
        /// </summary>
        public static LogoCustomer CustomerMatchControl(SMFirm smFirm, SMSanalMagazaSetting smSettings,
            SMCustomer customer, ref string errormessage)
        {
            try
            {
                // Customers without an e-mail are never matched. Callers get null both for no
                // match and for an error.
                if (string.IsNullOrEmpty(customer.eMail)) return null;

                using var dbModel = new DbModel();


                // Searches the firm's CLCARD table for a card whose CODE starts with the
                // configured customer prefix and whose EMAILADDR equals the e-mail. For example,
                // prefix "120" matches CODE "120.0005". When several cards match, FirstOrDefault
                // takes one without any ORDER BY.
                var query = "SELECT LOGICALREF,CODE FROM [" + Helper.LogoDbName + "].." + TableNameWithFirm(smFirm.Logo_CompanyNr.ToString(), "CLCARD") +
                            " WHERE CODE LIKE '" + SqlText(smSettings.CUSTOMERSTARTCODE) + "%' and EMAILADDR='" +
                            SqlText(customer.eMail) + "'";

                return dbModel.Database.SqlQuery<LogoCustomer>(query).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // A query error is reported only through errormessage and returns null. Callers
                // must check errormessage to tell it apart from no match.
                errormessage = ex.Message;
                return null;
            }
        }

        public static int getValue(int companyNr,short value, ref string errorMessage)
        {
            int rt = -1;
            try
            {
                
                // Short-circuit: Connect is called only when no session exists. If it fails, its
                // message is left in errorMessage.
                if (IsConnected || Connect(companyNr, ref errorMessage))
                {
                    // GetValue runs on the shared session, and its number is returned unchanged.
                    // -1 stands for no connection.
                    rt=_UnityApp.GetValue(value);
                }
                else
                {
                    rt = -1;
                }
                return rt;
            }
            catch (Exception ex)
            {
                // rt is -1 when GetValue throws, so the message starts with -1 followed by the
                // full exception text.
                errorMessage ="Logo hata numarası " + rt.ToString() + ex.ToString();
                return rt;
            }
            finally
            { 
                // Any session still open at the end is closed, including one that already existed
                // before getValue ran. The next call therefore logs in again.
                if(IsConnected) DisConnect();
            }
        }

        /// <summary>
        /// Maps the getValue result for code 157 to a name; for example, 22 gives "TIGER PLUS". Any
        /// other value, including -1 from a failed connection, gives an empty string, with the
        /// reason (if any) left in errorMessage.
        /// </summary>
        public static string LogoItemType(int companyNr,ref string errorMessage)
        {

            string rt = string.Empty;
            switch (getValue(companyNr,157,ref errorMessage))
            {
                case 11:
                    rt = "GO";                   
                    break;
                case 15:
                    rt = "START";                    
                    break;
                case 17:
                    rt = "MYSTART";                    
                    break;
                case 21:
                    rt = "GO PLUS";                   
                    break;
                case 22:
                    rt = "TIGER PLUS";                    
                    break;
                case 23:
                    rt = "TIGER ENTERPRISE";                   
                    break;
                case 24:
                    rt = "START(YENI)";
                    break;

            }
            return rt;
        }

        /// <summary>
        /// Runs arbitrary SQL on a fresh connection to the Logo database and returns every row in a
        /// DataTable named "tablo". A CommandTimeout of int.MaxValue removes any practical time
        /// limit. SQL errors propagate to the caller.
        /// </summary>
        public static DataTable LogoSorgu(string Sorgu)
        {
            using (SqlConnection conn = new SqlConnection(cLogoUtils.LogoConnectionString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(Sorgu, conn);
                cmd.CommandTimeout = int.MaxValue;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt1 = new DataTable("tablo");
                da.Fill(dt1);
                conn.Close();
                return dt1;
            }


        }

        /// <summary>
        /// Returns the first column of the first row as text. No rows (null) and a SQL NULL
        /// (DBNull, whose ToString is empty) both give "". Connection and query errors are thrown
        /// before the try block, so its catch guards only the emptiness check.
        /// </summary>
        public static string LogoExecuteScalar(string Sorgu)
        {
            string retVal = string.Empty;
            using SqlConnection conn = new SqlConnection(cLogoUtils.LogoConnectionString());

            conn.Open();
            SqlCommand cmd = new SqlCommand(Sorgu, conn);
            cmd.CommandTimeout = int.MaxValue;
            retVal = cmd.ExecuteScalar()?.ToString() ?? "";
            conn.Close();

            try
            {
                if (!string.IsNullOrEmpty(retVal))
                {
                    return retVal;
                }
                else
                {
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                retVal = ex.Message + ExceptionHelper.LineNumber(ex);
                return retVal;
            }
        }


        /// <summary>
        /// Returns the item's first unit line by SALESPRIORITY, or null when the item code has no
        /// unit lines. With MainUnit, only lines flagged MAINUNIT = 1 qualify. NAME is not
        /// selected, so it stays null in the result.
        /// </summary>
        public static LogoBirimSeti GetUnitCode(string companyNr,string itemCode,Helper.ItemUnitSet unitSet)
        {
            using (var dbModel = new DbModel())
            {

               
                string addQuery = string.Empty;
                if (unitSet == Helper.ItemUnitSet.MainUnit)
                    addQuery = "AND UNITSETL.MAINUNIT = 1 \n";

                // Tables are prefixed with [LogoDbName].. because DbModel connects to the
                // integration database. A unit line qualifies only if it belongs to the item's own
                // unit set and is referenced by one of the item's ITMUNITA rows.
                var query = "SELECT TOP 1 UNITSETL.CODE ,ITMUNITA.CONVFACT1,ITMUNITA.CONVFACT2 FROM \n" +
                            "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITEMS") + " ITEMS  JOIN \n" +
                            "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITMUNITA") + " ITMUNITA ON ITEMS.LOGICALREF = ITMUNITA.ITEMREF JOIN\n" +
                            "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "UNITSETL") + " UNITSETL ON  ITMUNITA.UNITLINEREF  = UNITSETL.LOGICALREF AND ITEMS.UNITSETREF = UNITSETL.UNITSETREF \n" +
                            "WHERE ITEMS.CODE = '" + SqlText(itemCode) + "' \n" +
                             addQuery +
                            "ORDER BY SALESPRIORITY ";



                var unitSetList = dbModel.Database.SqlQuery<LogoBirimSeti>(query).ToList();

                // The loop returns on its first element, so it acts as FirstOrDefault. Leaving the
                // using block disposes the context in both cases.
                foreach (var item in unitSetList)
                {
                    return item;
                }

            }

            return null;
            
        }

        /// <summary>
        /// Uses the same join as GetUnitCode but without TOP 1 or the main-unit filter. Every unit
        /// of the item comes back in sales priority order, now with NAME filled. An unknown item
        /// yields an empty list.
        /// </summary>
        public static List<LogoBirimSeti> GetUnitCodes(string companyNr, string itemCode)
        {
            using (var dbModel = new DbModel())
            {
             
                var query = "SELECT UNITSETL.CODE, UNITSETL.NAME, ITMUNITA.CONVFACT1,ITMUNITA.CONVFACT2 FROM \n" +
                         "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITEMS") + " ITEMS  JOIN \n" +
                         "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITMUNITA") + " ITMUNITA ON ITEMS.LOGICALREF = ITMUNITA.ITEMREF JOIN\n" +
                         "[" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "UNITSETL") + " UNITSETL ON  ITMUNITA.UNITLINEREF  = UNITSETL.LOGICALREF AND ITEMS.UNITSETREF = UNITSETL.UNITSETREF \n" +
                         "WHERE ITEMS.CODE = '" + SqlText(itemCode) + "' \n" +
                          "ORDER BY SALESPRIORITY ";



                return dbModel.Database.SqlQuery<LogoBirimSeti>(query).ToList();

            }


        }

        public static string GetSRVCARDUnitCode(string companyNr, string itemCode)
        {

            // Unqualified table names work here because LogoExecuteScalar opens the Logo database
            // as its initial catalog. Only rows with ACTIVE = 0 and the unit set's line where
            // MAINUNIT = 1 and LINENR = 1 count; when none match, "" is returned.
            var query = " SELECT BIRIM.CODE FROM " +
                            TableNameWithFirm(companyNr, "SRVCARD") + " TBL WITH(NOLOCK) INNER JOIN " +
                            TableNameWithFirm(companyNr, "UNITSETL") + " BIRIM ON BIRIM.UNITSETREF = TBL.UNITSETREF WHERE TBL.CODE = '" + SqlText(itemCode) + "' AND TBL.ACTIVE = 0 AND BIRIM.MAINUNIT = 1 AND BIRIM.LINENR = 1";

            return LogoExecuteScalar(query);

        }

        public static string GetUnitWidth(string companyNr,int itemREF)
        {

            // itemREF is an int, so it is concatenated without escaping. If the item has several
            // ITMUNITA rows, ExecuteScalar returns WIDTH from whichever row the server yields
            // first; with none, "" is returned. The sibling getters below differ only in the
            // column they read.
            var query = "SELECT WIDTH FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") +"  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitLegent(string companyNr, int itemREF)
        {

            var query = "SELECT LENGTH FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitHeight(string companyNr, int itemREF)
        {

            var query = "SELECT HEIGHT FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }


        public static string GetUnitArea(string companyNr, int itemREF)
        {

            var query = "SELECT AREA FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitVolume(string companyNr, int itemREF)
        {

            var query = "SELECT VOLUME_ FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitWeight(string companyNr, int itemREF)
        {

            var query = "SELECT WEIGHT FROM " +
                            TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitGrossVolume(string companyNr, int itemREF)
        {

            var query = "SELECT GROSSVOLUME FROM " +
                             TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static string GetUnitGrossWeight(string companyNr, int itemREF)
        {

            var query = "SELECT GROSSWEIGHT FROM " +
                             TableNameWithFirm(companyNr, "ITMUNITA") + "  WHERE ITEMREF=" + itemREF.ToString();

            return LogoExecuteScalar(query);

        }

        public static int GetUnitREF(string companyNr, string itemCode)
        {
            // Applies the same filters as GetSRVCARDUnitCode, but on ITEMS, and returns the unit
            // line's LOGICALREF converted by Helper.StrToInt.
            var query = " SELECT BIRIM.LOGICALREF FROM " +
                   TableNameWithFirm(companyNr, "ITEMS") + " TBL WITH(NOLOCK) INNER JOIN " +
                   TableNameWithFirm(companyNr, "UNITSETL") + " BIRIM ON BIRIM.UNITSETREF = TBL.UNITSETREF WHERE TBL.CODE = '" + SqlText(itemCode) + "' AND TBL.ACTIVE = 0 AND BIRIM.MAINUNIT = 1 AND BIRIM.LINENR = 1";

            return Helper.StrToInt(LogoExecuteScalar(query));

        }

        public static string GetVat(string companyNr, string itemCode)
        {

            // Reads the item's SELLPRVAT as text; an unknown code gives "".
            return LogoExecuteScalar("Select SELLPRVAT From " +
                TableNameWithFirm(companyNr, "ITEMS") + " WHERE CODE='" + SqlText(itemCode) + "'");
        }

        public static string GetAmbar(SMSanalMagazaSetting smSettings ,string companyNr,string periodNr, string itemCode,decimal quantity,string defaultAmbar)
        {
            try
            {
                using var dbModel = new DbModel();
                // Only active entries of the configured warehouse order are considered, in the
                // order GetAmbarSirasiList returns them.
                var ambarlar = smSettings.GetAmbarSirasiList().Where(p => p.ACTIVE).ToList();

                // Returns one row per warehouse total of the item from the period's GNTOTST view,
                // with available stock computed as ONHAND minus RESERVED.
                var query = "Select Stok = GN.ONHAND-GN.RESERVED, AmbarNr = INVENNO From [" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr,"ITEMS") + " IT LEFT JOIN [" + Helper.LogoDbName + "].." +
                            TableViewNameWithFirmPlusPeriod(companyNr, periodNr, "GNTOTST")  + " GN ON GN.STOCKREF = IT.LOGICALREF WHERE IT.CODE='" + SqlText(itemCode) + "'";

                var stokMiktari = dbModel.Database.SqlQuery<AmbarMiktar>(query).ToList();

                var item = defaultAmbar;
                // Picks the first warehouse, in configured order, whose available stock covers the
                // whole quantity. Example: order 2, 1 with stock 3 in warehouse 2 and 10 in
                // warehouse 1 and quantity 5 returns "1". If no warehouse covers it, defaultAmbar
                // is kept.
                foreach (var ambar in ambarlar)
                {
                    var hasStok = stokMiktari.Any(p => p.AmbarNr == ambar.NR && p.Stok >= (double) quantity);

                    if (hasStok)
                    {
                        item = ambar.NR.ToString();
                        break;
                    }
                }

                return item;
            }
            catch (Exception ex)
            {
                // Any failure in the query or the mapping is logged, and the caller gets
                // defaultAmbar instead of an exception.
                Helper.AddLogger.Fatal("Ambar sırası kontrolu sırasında hata oluştu. " + ex.Message);
                return defaultAmbar;
            }
          
        }

        public static string GetVatSRVCARD(string companyNr, string itemCode)
        {

            // Service-card counterpart of GetVat: reads VAT from SRVCARD, and an unknown code
            // gives "".
            return LogoExecuteScalar("Select VAT From " +
            TableNameWithFirm(companyNr, "SRVCARD") + " WHERE CODE='" + SqlText(itemCode) + "'");
        }

        public static string GetSalesmanCode(string companyNr, string CustomerCode,string Parameter)
        {

            // Parameter names the CLCARD column to read, and SqlColumn bracket-quotes it, so "a]b"
            // becomes "[a]]b]". A null or empty Parameter returns "" without running a query.
            if (!string.IsNullOrEmpty(Parameter))

                return LogoExecuteScalar("Select " + SqlColumn(Parameter) + " From " +
                                           TableNameWithFirm(companyNr, "CLCARD") + " WHERE CODE='" + SqlText(CustomerCode) + "'");
            else
                return "";
        }

        public static int GetProjectRef(string companyNr,string projectCode)
        {
            try
            {
                var query = "SELECT LOGICALREF FROM " +
                               TableNameWithFirm(companyNr, "PROJECT") + "  WHERE CODE='" + SqlText(projectCode) + "'";



                // Any exception, from the query or from the conversion, is swallowed and gives 0.
                return Helper.ObjToInt(LogoExecuteScalar(query));

            }
            catch
            {

                return 0;
            }

        }

        /// <summary>
        /// Text that is not recognised, including null, falls through to 0. The comparison is exact
        /// and case-sensitive.
        /// </summary>
        public static int GetStatus(string OnayBilgisi)
        {
            int rt = 0;
            switch (OnayBilgisi)
            {
                case "Öneri":
                    rt = 1;
                    break;
                case "Sevkedilemez":
                    rt = 2;
                    break;
                case "Sevkedilebilir":
                    rt = 4;
                    break;

            }
            return rt;
        }

        /// <summary>
        /// Unknown text gives 0 here. GetKullanilacakParaBirimiSATIR instead falls back to 1 and
        /// also maps "Yerel Para Birimi" to 0 and "Fiyatlandırma Dövizi" to 4.
        /// </summary>
        public static int GetKullanilacakParaBirimiGENEL(string Parameter)
        {
            int rt = 0;
            switch (Parameter)
            {
                case "Raporlama Dövizi":
                    rt = 1;
                    break;
                case "İşlem Dövizi":
                    rt = 2;
                    break;
                case "EURO":
                    rt = 3;
                    break;

            }
            return rt;
        }

        public static int GetKullanilacakParaBirimiSATIR(string Parameter)
        {
            switch (Parameter)
            {
                case "Yerel Para Birimi":
                    return 0;                

               case "Raporlama Dövizi":
                    return 1;
                

               case "İşlem Dövizi":
                    return 2;
                

                case "EURO":
                    return 3;
                

                case "Fiyatlandırma Dövizi":
                    return 4;
                

                // Any other value, including null, is treated like "Raporlama Dövizi".
                default:
                    return 1;

            }
           
        }

        /// <summary>
        /// Uses SQL Server authentication with Helper's user and password and opens the Logo
        /// database as the initial catalog. Every LogoSorgu and LogoExecuteScalar call builds its
        /// connection from this string.
        /// </summary>
        public static string LogoConnectionString()
        {
            SqlConnectionStringBuilder sbuilder = new SqlConnectionStringBuilder()
            {
                DataSource = Helper.ServerName,
                InitialCatalog = Helper.LogoDbName,
                UserID = Helper.DbUserName,
                Password = Helper.DbPassword
            };

            return sbuilder.ConnectionString;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal; for example, a'b
        /// becomes a''b. A null value stays null, and string concatenation turns it into an empty
        /// literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a column name in brackets and doubles any closing bracket. A null name throws.
        /// </summary>
        private static string SqlColumn(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Only builds the SQL text; the caller runs it. The query returns the PRICE of the item's
        /// most recent STLINE row by DATE_ that passes the TRCODE, CANCELLED and LINETYPE filters,
        /// or 0 when there is none. An unknown item code returns no row.
        /// </summary>
        public static string GetItemLastPurchasePriceQuery(string companyNr ,string period, string ItemCode)
        {
            var query = "SELECT ISNULL(PR.PRICE,0) AS PRICE FROM [" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITEMS") + " ITM \n" +
                        "OUTER APPLY(SELECT TOP 1 * FROM [" + Helper.LogoDbName + "].." + TableNameWithFirmPlusPeriod(companyNr, period, "STLINE") + " WHERE STOCKREF = ITM.LOGICALREF AND TRCODE = 1 AND CANCELLED = 0 AND LINETYPE = 0 ORDER BY DATE_ DESC ) PR \n" +
                        "WHERE ITM.CODE = '" + SqlText(ItemCode) + "'";

            return query;
        }

        public static string GetItemStockQuery(string companyNr, string period, string ItemCode)
        {
            // Builds, without running it, a query for ONHAND minus RESERVED taken from the view's
            // INVENNO = -1 row. ISNULL makes a missing row read as 0.
            var query = "SELECT [ADET] = ISNULL(ST.ONHAND,0)-ISNULL(ST.RESERVED,0) FROM [" + Helper.LogoDbName + "].." + TableNameWithFirm(companyNr, "ITEMS") + " ITM \n" +
                        "OUTER APPLY(SELECT * FROM [" + Helper.LogoDbName + "].." + TableViewNameWithFirmPlusPeriod(companyNr, period, "GNTOTST") + " WHERE STOCKREF = ITM.LOGICALREF AND INVENNO = -1) ST \n" +
                        "WHERE ITM.CODE = '" + SqlText(ItemCode) + "'";

            return query;
        }

        public static string GetNextGLCode(string companyNr,string GL_Code_Start)
        {

            // MAX on CODE compares text, so the highest code in string order is taken; for
            // example, "120.9" ranks above "120.10".
            var query = "SELECT MAX(CODE) AS CODE FROM " +
                         TableNameWithFirm(companyNr, "EMUHACC") + "  WHERE CODE LIKE '" + SqlText(GL_Code_Start) + "%'";

            string gl_Code = LogoExecuteScalar(query);
            // With no existing code under the prefix, the first code is the prefix plus "000001".
            // Otherwise NextCode increments the current maximum, so "120.01.000009" becomes
            // "120.01.000010".
            if (string.IsNullOrEmpty(gl_Code))
                return (GL_Code_Start + "000001");
            else
                return NextCode(gl_Code);


        }

        /// <summary>
        /// Increments a code from the right like an odometer: digits roll from 9 to 0 and letters
        /// from Z to A. It works on the UTF-8 bytes of the upper-cased code, so the numeric
        /// constants are ASCII codes. Code must be non-empty.
        /// </summary>
        public static string NextCode(string Code)
        {

            byte[] bytes = Encoding.UTF8.GetBytes(Code.ToUpper());
            int length = bytes.Length;
            bool leadingZ = true;
            bool allNines = true;

            // Checks whether every character except the last is 'Z' (90). A single-character code
            // passes this check trivially.
            for (int i = 0; i < length - 1; i++)
            {
                if (bytes[i] != 90)
                {
                    leadingZ = false;
                    break;
                }
            }

            // For such a code ending in '9' (57), the last byte becomes '@' (64), so the increment
            // below turns it into 'A'. "Z9" therefore becomes "ZA" instead of carrying.
            if (leadingZ && bytes[length - 1] == 57)
            {
                bytes[length - 1] = 64;
            }

            for (int i = 0; i < length; i++)
            {
                if (bytes[i] != 57)
                {
                    allNines = false;
                    break;
                }
            }

            // An all-'9' code is rewritten as 'A', then zeros, then '/' (47). After the increment
            // the last byte is '0', so "999" becomes "A00" and "99" becomes "A0".
            if (allNines)
            {
                bytes[length - 1] = 47;
                bytes[0] = 65;

               for (int i = 1; i < length - 1; i++)
                {
                    bytes[i] = 48;
                }
            }

            // Only the first pass (i == length) adds 1; later passes just propagate carries. A ':'
            // (58, one past '9') resets to '0' and bumps the byte to its left; a '[' (91, one past
            // 'Z') resets to 'A' in the same way. Any other byte ends the loop. Examples: "AZ"
            // becomes "BA" and "A09" becomes "A10".
            for (int i = length; i > 0; i--)
            {
                if (i - length == 0)
                {
                    bytes[i - 1]++;
                }

                if (bytes[i - 1] == 58)
                {
                    bytes[i - 1] = 48;
                    // The leftmost byte has nothing to carry into, so it simply stays '0' or 'A';
                    // for example, "Z" becomes "A".
                    if (i - 2 == -1)
                    {
                        break;
                    }

                    bytes[i - 2] += 1;
                }
                else if (bytes[i - 1] == 91)
                {
                    bytes[i - 1] = 65;
                    if (i - 2 == -1)
                    {
                        break;
                    }

                    bytes[i - 2] += 1;
                }
                else
                {
                    break;
                }
            }

            return Encoding.UTF8.GetString(bytes);

        }

        public static int getCustomerLogoREF(string gCustomerCode, string companyNr)
        {
            try
            {

                var query = "SELECT [LOGICALREF] FROM " + TableNameWithFirm(companyNr, "CLCARD") + " WHERE [CODE]='" + SqlText(gCustomerCode) + "'";
                // Returns the CLCARD LOGICALREF for the code, or 0 when ObjToInt gives zero or
                // less. Query errors are rethrown unchanged.
                int customerRef = Helper.ObjToInt(LogoExecuteScalar(query));
                if (customerRef > 0)
                    return customerRef;
                else
                    return 0;
            }
            catch (Exception)
            {

                throw;
            }
        }

        public static int getItemLogoREF(string itemCode, string companyNr)
        {
            try
            {
                var query = "SELECT [LOGICALREF] FROM " + TableNameWithFirm(companyNr, "ITEMS") + " WHERE [CODE]='" + SqlText(itemCode) + "'";
                // Performs the same lookup as getCustomerLogoREF, but on ITEMS.
                int itemRef = Helper.ObjToInt(LogoExecuteScalar(query));
                if (itemRef > 0)
                    return itemRef;
                else
                    return 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static double GetDailyCurr(DateTime date, SMFirm smFirm, int curr)
        {
            try
            {
                // The firm's SEPEXCHTABLE flag chooses the rate table. When ObjToBoolean reads it
                // as true, the firm's own table is used, with the number padded to three digits
                // (firm 5 gives [LG_EXCHANGE_005]); otherwise the shared [L_DAILYEXCHANGES] is
                // used.
                string query = "SELECT [SEPEXCHTABLE] FROM [" + Helper.LogoDbName + "].[dbo].[L_CAPIFIRM] WHERE [NR]=" + smFirm.Logo_CompanyNr.ToString();
                string exchtable = Helper.ObjToBoolean(cLogoUtils.LogoExecuteScalar(query))?"[LG_EXCHANGE_"+ smFirm.Logo_CompanyNr.ToString().PadLeft(3,'0')+"]":"[L_DAILYEXCHANGES]";

                // USEEXCTYPESALE picks the rate column: values 1 through 4 map to [RATES1] through
                // [RATES4].
                query = "SELECT [USEEXCTYPESALE] FROM [" + Helper.LogoDbName + "].[dbo].[L_CURRENCYPARS] WHERE [FIRMNR]=" + smFirm.Logo_CompanyNr.ToString();
                int column =Helper.ObjToInt(cLogoUtils.LogoExecuteScalar(query));
                string rates = "";
                switch (column)
                {
                    case 1:
                        rates = "[RATES1]";
                        break;
                    case 2:
                        rates = "[RATES2]";
                        break;
                    case 3:
                        rates = "[RATES3]";
                        break;
                    case 4:
                        rates = "[RATES4]";
                        break;

                }
                // The rate row is matched by currency type and exact day, with the date formatted
                // as yyyy-MM-dd. Errors at any step are logged and give 0.
                query = "SELECT "+ rates + " FROM [" + Helper.LogoDbName + "].[dbo]."+exchtable+" WHERE [CRTYPE]="+curr.ToString()+" AND [EDATE]='"+date.ToString("yyyy-MM-dd")+"'";
                return Helper.ObjToDouble(cLogoUtils.LogoExecuteScalar(query));

            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal( "GetDailyCurr işleminde hata:" + ex.Message + ExceptionHelper.LineNumber(ex));
                return 0;
            }

        }

        public static bool CustomerActiveControl(string companyNr, string customerLogoCode)
        {
            // Reads ACTIVE through the Logo connection; when it is "1", sets it to 0 through
            // DbModel using the database-qualified name. The method returns true on every path
            // that returns normally.
            var query = "SELECT ACTIVE FROM " +
                        TableNameWithFirm(companyNr, "CLCARD") + " WHERE CODE = '" + SqlText(customerLogoCode) +
                        "'";

            string isActive = cLogoUtils.LogoExecuteScalar(query);

            if (isActive == "1")
            {
                using var dbModel = new DbModel();
                dbModel.Database.ExecuteSqlCommand("UPDATE [" + Helper.LogoDbName + "].." +
                                               TableNameWithFirm(companyNr, "CLCARD") + " SET ACTIVE = 0 WHERE CODE = '" +
                                               SqlText(customerLogoCode) + "'");
                
            }

            return true;
        }

        /// <summary>
        /// Row shape for SqlQuery mapping; the property names must match the selected column names.
        /// </summary>
        public class LogoImage
        {
            public int LOGICALREF { get; set; }
            public string CODE { get; set; }
            public Byte[] LDATA { get; set; }
        }

        /// <summary>
        /// Returns the FIRMDOC rows with INFOTYP = 20 and DOCTYP = 0 attached to one item, where
        /// DOCNR is one of the given types, each with its LDATA bytes. The types are joined into
        /// the IN list, so (1, 3) becomes IN(1,3). The firm number is padded with PadLeft here, not
        /// with firmNoStr.
        /// </summary>
        public static List<LogoImage> GetLogoImage(int  firmNr, int itemLogRef, params int[] types)
        {
            List<LogoImage> imgs = new List<LogoImage>();

           using (var dbModel = new DbModel())
            {
                var query = "SELECT IT.LOGICALREF, IT.CODE, F.LDATA FROM " +
                    "[" + Helper.LogoDbName + "]..LG_" + firmNr.ToString().PadLeft(3, '0') + "_ITEMS IT " +
                    "JOIN " +
                    "[" + Helper.LogoDbName + "]..LG_" + firmNr.ToString().PadLeft(3, '0') + "_FIRMDOC F " +
                    "ON F.INFOTYP = 20 AND F.DOCTYP = 0 " +
                    "AND F.DOCNR IN(" + string.Join(",", types) + ") AND F.INFOREF = IT.LOGICALREF " +
                    "WHERE IT.LOGICALREF = " + itemLogRef.ToString();


                imgs = dbModel.Database.SqlQuery<LogoImage>(query).ToList();

            }

            return imgs;
        }

        /// <summary>
        /// Lists items whose modification date is at or after dateTime, compared to the second,
        /// using the creation date when no modification date is set. LDATA is selected as NULL, so
        /// only LOGICALREF and CODE are filled.
        /// </summary>
        public static List<LogoImage> GetLogoImagesItemList(int firmNr, DateTime dateTime)
        {
            List<LogoImage> imgs = new List<LogoImage>();

            using (var dbModel = new DbModel())
            {
                var query = "SELECT IT.LOGICALREF, IT.CODE, [LDATA]=NULL FROM " +
                            "[" + Helper.LogoDbName + "]..LG_" + firmNr.ToString().PadLeft(3, '0') + "_ITEMS IT " +
                           "WHERE ISNULL(CAPIBLOCK_MODIFIEDDATE, CAPIBLOCK_CREADEDDATE) >= '"+ dateTime.ToString("yyyy-MM-dd HH:mm:ss")+ "'";


                imgs = dbModel.Database.SqlQuery<LogoImage>(query).ToList();

            }

            return imgs;
        }

        /// <summary>
        /// Unit row mapped by SqlQuery. CONVFACT1 and CONVFACT2 come from the item's ITMUNITA row.
        /// </summary>
        public class LogoBirimSeti
        {
            public string CODE { get; set; }
            public string NAME { get; set; }
            public Double CONVFACT1 { get; set; }
            public Double CONVFACT2 { get; set; }
        }

        public class LogoCustomer
        {
            public int LOGICALREF { get; set; }
            public string CODE { get; set; }
        }

        /// <summary>
        /// Mapped from GetAmbar's query, whose aliases Stok and AmbarNr match these property names.
        /// </summary>
        private class AmbarMiktar
        {
            public double Stok { get; set; }
            public int AmbarNr { get; set; }
        }
    }
}
