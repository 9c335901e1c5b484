// Stand-in for the data objects of the Logo ERP's UnityObjects COM library (slips, cards, vouchers).
// Fields are set by name, slip lines are appended under a field; Post checks what the ERP itself
// would refuse here (an item or service code missing from the Logo database, a card without a code),
// gives the object a LOGICALREF and a number, and keeps it: in Data.Posted and as one JSON line in
// <folder>/<type>.jsonl, the folder from the LOGO_POSTED_DIR environment variable or "logo-posted"
// beside the program. A posted customer card goes into LG_<firm>_CLCARD of the Logo database, an item
// card into LG_<firm>_ITEMS; the database is read through the program's App.config settings (ServerName,
// LogoDbName, DbUserName, DbPassword).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityObjects
{
    public enum DataObjectType { doSalesOrderSlip, doSalesInvoice, doArpCard, doShipAddress, doARAPVoucher, doMaterial }

    public class DataField
    {
        public object Value { get; set; }
        public Lines Lines { get; } = new Lines();
    }

    public class Fields
    {
        internal readonly Dictionary<string, DataField> Items = new Dictionary<string, DataField>(StringComparer.OrdinalIgnoreCase);

        public DataField FieldByName(string name)
        {
            DataField field;
            if (!Items.TryGetValue(name, out field)) Items[name] = field = new DataField();
            return field;
        }

        public DataField DBFieldByName(string name) { return FieldByName(name); }

        internal string Text(string name) { DataField f; return Items.TryGetValue(name, out f) ? Convert.ToString(f.Value) : ""; }

        internal Dictionary<string, object> ToDictionary()
        {
            return Items.ToDictionary(p => p.Key, p => p.Value.Lines.Count > 0 ? p.Value.Lines.Select(l => l.ToDictionary()).ToList() : p.Value.Value);
        }
    }

    public class Lines : List<Fields>
    {
        public bool AppendLine() { Add(new Fields()); return true; }
    }

    public class ValidateError
    {
        public int ID { get; set; }
        public string Error { get; set; }
    }

    public class PostedObject
    {
        public DataObjectType Type { get; set; }
        public int FirmNr { get; set; }
        public int LOGICALREF { get; set; }
        public Dictionary<string, object> Fields { get; set; }
    }

    public class Data
    {
        public static readonly List<PostedObject> Posted = new List<PostedObject>();
        static readonly object Lock = new object();
        readonly DataObjectType _type;
        readonly int _firmNr;

        public Data(DataObjectType type, int firmNr) { _type = type; _firmNr = firmNr; }

        public Fields DataFields { get; private set; } = new Fields();
        public List<ValidateError> ValidateErrors { get; } = new List<ValidateError>();
        public int ErrorCode { get; private set; }
        public string ErrorDesc { get; private set; } = "";

        public void New() { DataFields = new Fields(); ValidateErrors.Clear(); ErrorCode = 0; ErrorDesc = ""; }

        public bool Post()
        {
            ValidateErrors.Clear();
            ErrorCode = 0;
            ErrorDesc = "";
            var firm = "LG_" + _firmNr.ToString().PadLeft(3, '0') + "_";
            try
            {
                lock (Lock)
                using (var conn = new SqlConnection(Connection))
                {
                    conn.Open();
                    if ((_type == DataObjectType.doArpCard || _type == DataObjectType.doMaterial) && DataFields.Text("CODE") == "")
                        ValidateErrors.Add(new ValidateError { ID = 1, Error = "Kart kodu boş olamaz" });
                    DataField transactions;
                    DataFields.Items.TryGetValue("TRANSACTIONS", out transactions);
                    foreach (var line in transactions?.Lines ?? new Lines())
                    {
                        var type = line.Text("TYPE");
                        if (type != "0" && type != "4") continue;
                        var table = firm + (type == "0" ? "ITEMS" : "SRVCARD");
                        if (Scalar(conn, "SELECT COUNT(*) FROM " + table + " WHERE CODE = @p0", line.Text("MASTER_CODE")) == 0)
                            ValidateErrors.Add(new ValidateError { ID = 2, Error = "Kart bulunamadı: " + line.Text("MASTER_CODE") });
                    }
                    if (ValidateErrors.Count > 0)
                    {
                        ErrorCode = 1;
                        ErrorDesc = "Kayıt doğrulanamadı";
                        return false;
                    }

                    int logicalRef;
                    var file = Path.Combine(Environment.GetEnvironmentVariable("LOGO_POSTED_DIR") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo-posted"), _type + ".jsonl");
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    // Only customer and item cards reach the database; every other object type is
                    // written to its JSON file alone, where the ERP stores each posted record in
                    // its firm tables.
                    if (_type == DataObjectType.doArpCard)
                    {
                        // Only lines of TYPE 0 and 4 get a lookup, against ITEMS and SRVCARD;
                        // lines of any other type go through unchecked, where the ERP would refuse
                        // a line whose card or account it cannot find.
                        Scalar(conn, "INSERT INTO " + firm + "CLCARD (CODE, DEFINITION_, EMAILADDR, ACTIVE) VALUES (@p0, @p1, @p2, 0)",
                            DataFields.Text("CODE"), DataFields.Text("TITLE"), DataFields.Text("E_MAIL"));
                        logicalRef = Scalar(conn, "SELECT LOGICALREF FROM " + firm + "CLCARD WHERE CODE = @p0", DataFields.Text("CODE"));
                    }
                    else if (_type == DataObjectType.doMaterial)
                    {
                        Scalar(conn, "INSERT INTO " + firm + "ITEMS (CODE, UNITSETREF, ACTIVE) VALUES (@p0, (SELECT LOGICALREF FROM " + firm + "UNITSETF WHERE CODE = @p1), 0)",
                            DataFields.Text("CODE"), DataFields.Text("UNITSET_CODE"));
                        logicalRef = Scalar(conn, "SELECT LOGICALREF FROM " + firm + "ITEMS WHERE CODE = @p0", DataFields.Text("CODE"));
                    }
                    else
                        logicalRef = (File.Exists(file) ? File.ReadAllLines(file).Length : 0) + 1;

                    DataFields.FieldByName("LOGICALREF").Value = logicalRef;
                    // The number is the LOGICALREF padded to eight digits, so reference 42 gives
                    // "00000042"; no numbering scheme of the firm is read.
                    if (DataFields.Text("NUMBER") == "~" || (DataFields.Text("NUMBER") == "" && _type != DataObjectType.doArpCard && _type != DataObjectType.doShipAddress && _type != DataObjectType.doMaterial))
                        DataFields.FieldByName("NUMBER").Value = logicalRef.ToString().PadLeft(8, '0');
                    var posted = new PostedObject { Type = _type, FirmNr = _firmNr, LOGICALREF = logicalRef, Fields = DataFields.ToDictionary() };
                    File.AppendAllText(file, JsonConvert.SerializeObject(posted) + Environment.NewLine);
                    Posted.Add(posted);
                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorCode = 2;
                ErrorDesc = ex.Message;
                return false;
            }
        }

        static readonly string Connection = ConnectionString();

        static string ConnectionString()
        {
            // Read from the file itself: under Mono, once System.Web is loaded, ConfigurationManager may
            // no longer see the appSettings of a test host's AppDomain.
            var doc = System.Xml.Linq.XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            Func<string, string> s = key => doc.Descendants("add").Where(e => (string)e.Attribute("key") == key).Select(e => (string)e.Attribute("value")).FirstOrDefault();
            return new SqlConnectionStringBuilder { DataSource = s("ServerName"), InitialCatalog = s("LogoDbName"), UserID = s("DbUserName"), Password = s("DbPassword") }.ConnectionString;
        }

        static int Scalar(SqlConnection conn, string sql, params object[] values)
        {
            using (var cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? "");
                return Convert.ToInt32(cmd.ExecuteScalar() ?? 0);
            }
        }
    }
}
