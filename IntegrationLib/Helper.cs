/*
 * Shared pieces for the posting and web code: enums whose Description texts name the choices and
 * feed the currency mappings, row shapes for Logo lookups, and the connection and service
 * parameters read from App.config. The static constructor fills those parameters once; AddLogger's
 * field initializer runs before that constructor body. The converters turn null, DBNull and
 * unparsable input into 0, false or an empty string instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace IntegrationLib
{
    public static partial class Helper
    {
        /// <summary>
        /// GetApiJson takes the first firm whose Status is Aktif.
        /// </summary>
        public enum AktifPasif
        {
            [Description("Pasif")]
            Pasif = 0,
            [Description("Aktif")]
            Aktif = 1
        }

        /// <summary>
        /// The list a match row belongs to.
        /// </summary>
        public enum EslestirmeTipi
        {
            /// <summary>
            /// PostSale maps Document_No through Package_No onto slip fields, VirmanAciklama
            /// describes transfer lines, and CariUnvan2 fills the second title of a new customer
            /// card.
            /// </summary>
            [Description("Evrak Bilgileri")]
            Document_No = 0,
            [Description("Açıklama 1")]
            Notes1 = 1,
            [Description("Açıklama 2")]
            Notes2 = 2,
            [Description("Açıklama 3")]
            Notes3 = 3,
            [Description("Açıklama 4")]
            Notes4 = 4,
            [Description("Sevkiyat No")]
            Document_Track_No = 5,
            [Description("Paket No")]
            Package_No = 6,
            [Description("Virman Açıklaması")]
            VirmanAciklama = 7,
            [Description("Cari Ünvan 2")]
            CariUnvan2 = 8
        }

        /// <summary>
        /// The marketplace fields a match row can take its text from.
        /// </summary>
        public enum EslestirmeAlani
        {
            /// <summary>
            /// EslestirmeText reads values 0 to 8 from the sale and customer; TorbaModel and
            /// TorbaRenk give it no text.
            /// </summary>
            [Description("Sipariş No")]
            SiparisNo = 0,
            [Description("Mağaza Sipariş No")]
            MagazaSiparisNo = 1,
            [Description("Mağaza Adı")]
            MagazaAdi = 2,
            [Description("Müşteri Adı Soyadı")]
            MusteriAdSoyad = 3,
            [Description("Müşteri E-Posta")]
            MusteriEmail = 4,
            [Description("Müşteri Telefon")]
            MusteriTelefon = 5,
            [Description("Kargo Firması")]
            KargoFirmasi = 6,
            [Description("Kargo Takip No")]
            KargoTakipNo = 7,
            [Description("Sipariş Açıklaması")]
            SiparisAciklama = 8,
            [Description("Torba Model")]
            TorbaModel = 9,
            [Description("Torba Renk")]
            TorbaRenk = 10
        }

        /// <summary>
        /// Sales lines use the store's choice for the unit lookup, while service lines on item
        /// cards always ask for MainUnit.
        /// </summary>
        public enum ItemUnitSet
        {
            [Description("Ana Birim")]
            MainUnit = 0,
            [Description("Sipariş Satırı Birimi")]
            OrderLine = 1
        }

        /// <summary>
        /// The value is compared with the store's LOGO_POST_TYPE as a short, so stores hold the
        /// numbers 0 and 1.
        /// </summary>
        public enum LogoPostType
        {
            [Description("Sipariş")]
            Siparis = 0,
            [Description("Fatura")]
            Fatura = 1
        }

        /// <summary>
        /// Descriptions are the texts cLogoUtils.GetKullanilacakParaBirimiGENEL maps.
        /// </summary>
        public enum ParaBirimiGenel
        {
            [Description("Yerel Para Birimi")]
            TL = 0,
            /// <summary>
            /// USD, with value 1, is also the currency number whose rate PostSale asks for when
            /// RC_RATE is on.
            /// </summary>
            [Description("Raporlama Dövizi")]
            USD = 1,
            [Description("İşlem Dövizi")]
            IslemDovizi = 2,
            [Description("EURO")]
            EURO = 3
        }

        /// <summary>
        /// Descriptions are the texts cLogoUtils.GetKullanilacakParaBirimiSATIR maps.
        /// </summary>
        public enum ParaBirimiSatir
        {
            [Description("Yerel Para Birimi")]
            YerelParaBirimi = 0,
            [Description("Raporlama Dövizi")]
            RaporlamaDovizi = 1,
            [Description("İşlem Dövizi")]
            IslemDovizi = 2,
            [Description("EURO")]
            EURO = 3,
            [Description("Fiyatlandırma Dövizi")]
            FiyatlandirmaDovizi = 4,
            [Description("Genel Para Birimi")]
            GenelParaBirimi = 5
        }

        /// <summary>
        /// The marketplace's order status that GetOrders asks for.
        /// </summary>
        public enum OrderStatus
        {
            [Description("Yeni")]
            New = 1,
            [Description("Onaylandı")]
            Confirmed = 2,
            [Description("Kargoya Verildi")]
            Shipped = 3,
            [Description("Teslim Edildi")]
            Delivered = 4,
            [Description("İptal Edildi")]
            Cancelled = 5
        }

        /// <summary>
        /// The Description attribute of the enum member is read. A member without one gives its
        /// name, and a value that isn't a defined member gives ToString's number; for example,
        /// (OrderStatus)9 gives "9".
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }

        /// <summary>
        /// A Logo warehouse in the store's warehouse order.
        /// </summary>
        public class AmbarSirasi
        {
            public int LOGICALREF { get; set; }
            public int ROW_NUMBER { get; set; }
            public short NR { get; set; }
            public string NAME { get; set; }
            public bool ACTIVE { get; set; }
        }

        public class LogoCari
        {
            public int LOGICALREF { get; set; }
            public string CODE { get; set; }
            public string DEFINITION_ { get; set; }
        }

        public class LogoClass
        {
            public short NR { get; set; }
            public string CODE { get; set; }
            public string NAME { get; set; }
        }

        /// <summary>
        /// These are filled from App.config by GetParameters, and a missing key leaves null;
        /// ServicePort and ServiceTimer stay as text.
        /// </summary>
        public static string ServerName { get; set; }
        public static string DbName { get; set; }
        public static string LogoDbName { get; set; }
        public static string DbUserName { get; set; }
        public static string DbPassword { get; set; }
        public static string LogoUsername { get; set; }
        public static string LogoPassword { get; set; }
        public static string ServicePort { get; set; }
        public static string ServiceTimer { get; set; }
        public static string ApiBaseAddress { get; set; }
        public static string ApiKey { get; set; }

        /// <summary>
        /// This runs once, before the first use of any static member of Helper, whichever partial
        /// file that member is in.
        /// </summary>
        static Helper()
        {
            GetParameters();
        }

        /// <summary>
        /// Reads the connection and service parameters from the running program's App.config.
        /// </summary>
        public static void GetParameters()
        {
            // It can be called again to re-read the settings; each property reads the key with its
            // own name.
            var settings = ConfigurationManager.AppSettings;
            ServerName = settings["ServerName"];
            DbName = settings["DbName"];
            LogoDbName = settings["LogoDbName"];
            DbUserName = settings["DbUserName"];
            DbPassword = settings["DbPassword"];
            LogoUsername = settings["LogoUsername"];
            LogoPassword = settings["LogoPassword"];
            ServicePort = settings["ServicePort"];
            ServiceTimer = settings["ServiceTimer"];
            ApiBaseAddress = settings["ApiBaseAddress"];
            ApiKey = settings["ApiKey"];
        }

        /// <summary>
        /// The integration's database, or the Logo database when logo is true.
        /// </summary>
        public static string GetConnectionString(bool logo)
        {
            // The connection uses SQL authentication with the configured user and password on
            // ServerName; only the catalog changes with logo.
            return new SqlConnectionStringBuilder
            {
                DataSource = ServerName,
                InitialCatalog = logo ? LogoDbName : DbName,
                UserID = DbUserName,
                Password = DbPassword
            }.ConnectionString;
        }

        /// <summary>
        /// Writes to logs/&lt;date&gt;.log beside the program.
        /// </summary>
        public static readonly NLog.Logger AddLogger = CreateLogger();

        private static NLog.Logger CreateLogger()
        {
            // An NLog configuration that already exists is extended with the file rule rather than
            // replaced.
            var config = NLog.LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();
            // ${shortdate} in the file name starts a new file each day.
            var logfile = new NLog.Targets.FileTarget("integrationLog")
            {
                FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "${shortdate}.log"),
                Layout = "${longdate} ${uppercase:${level}} ${message}"
            };
            // Only events from Info to Fatal of the logger named IntegrationLib are written to
            // this file.
            config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, logfile, "IntegrationLib");
            NLog.LogManager.Configuration = config;
            return NLog.LogManager.GetLogger("IntegrationLib");
        }

        public static int ObjToInt(object value)
        {
            // Convertible values other than strings go through Convert.ToInt32, which rounds
            // halves to even (2.5 gives 2) and throws on overflow or on types such as DateTime,
            // both of which give 0 here; strings and other objects go through their text.
            if (value == null || value == DBNull.Value) return 0;
            if (value is IConvertible && !(value is string))
            {
                try { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
                catch { return 0; }
            }
            return StrToInt(value.ToString());
        }

        public static int StrToInt(string value)
        {
            int result;
            // Only whole numbers in the invariant culture are accepted: " -12 " gives -12, while
            // "12.5", "abc" and null give 0.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static double ObjToDouble(object value)
        {
            if (value == null || value == DBNull.Value) return 0;
            double result;
            // The value is turned into invariant text and parsed, so 18.5m gives 18.5, and "1,5"
            // gives 0 because thousands separators aren't allowed.
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// true, "true", "True" and any non-zero number are true; everything else is false.
        /// </summary>
        public static bool ObjToBoolean(object value)
        {
            if (value == null || value == DBNull.Value) return false;
            if (value is bool) return (bool)value;
            bool result;
            // true or false text in any case is tried first; after that "2" gives true through
            // ObjToDouble and "yes" gives false.
            if (bool.TryParse(value.ToString(), out result)) return result;
            return ObjToDouble(value) != 0;
        }

        public static string ObjToStr(object value)
        {
            // Both null and DBNull give an empty string.
            return (value == null || value == DBNull.Value) ? string.Empty : value.ToString();
        }
    }
}
