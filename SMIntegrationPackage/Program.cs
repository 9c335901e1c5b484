using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Data.Entity;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IntegrationLib;

namespace SMIntegrationPackage
{
    static class Program
    {
        /// <summary>
        /// Opens the settings window of the store named on the command line, else of the first
        /// store, with that store's setting.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var db = new DbModel();
            string storeName = args.Length > 0 ? args[0] : null;
            var store = db.SMSanalMagazas.AsNoTracking().OrderBy(p => p.Id)
                .FirstOrDefault(p => storeName == null || p.StoreName == storeName);
            var setting = store == null ? null : db.SMSanalMagazaSettings.AsNoTracking().FirstOrDefault(p => p.SanalMagazaId == store.Id);
            if (setting == null)
            {
                XtraMessageBox.Show("Mağaza veya mağaza ayarı bulunamadı.", "Hata");
                return;
            }
            new FSmSettings(store, setting).ShowDialog();
        }

        /// <summary>
        /// The store's image, images/&lt;store name&gt;.png beside the program; throws when it has none.
        /// </summary>
        public static Image getStoreImage(string storeName)
        {
            return Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images", storeName + ".png"));
        }
    }
}
