/*
 * Exercises the store settings window end to end against real tables. The constructor runs before
 * each test: it deletes any rows tagged with Name, then inserts one firm, store, setting and text
 * parameter row. Each test opens the window through Open, drives its private controls and handlers
 * by reflection through Get and Invoke, and presses save through Save, which answers the
 * confirmation box. Results are then read back with a fresh DbModel, or by opening the window
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using IntegrationLib;
using SMIntegrationPackage;
using Xunit;

namespace SMIntegration.Tests
{
    /// <summary>
    /// The store settings window (FSmSettings) over the SQL Server stand-in, shown under Xvfb: its
    /// own load, save button, match lists and warehouse order.
    /// </summary>
    public class SettingsWindowTests
    {
        /// <summary>
        /// Every firm and store this class makes carries this name, so the constructor can find and
        /// delete what an earlier run left behind.
        /// </summary>
        const string Name = "SettingsWindowTests";
        readonly SMSanalMagaza _store;
        readonly SMSanalMagazaSetting _setting;

        public SettingsWindowTests()
        {
            using (var db = new DbModel())
            {
                foreach (var old in db.SMSanalMagazas.Where(p => p.StoreName == Name).ToList())
                {
                    // Settings, match rows and text parameters all point at the store's Id, so
                    // they are removed together with the store in the same save.
                    db.SMSanalMagazaSettings.RemoveRange(db.SMSanalMagazaSettings.Where(p => p.SanalMagazaId == old.Id));
                    db.SMSanalMagazaEslestirmes.RemoveRange(db.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == old.Id));
                    db.SMITEXTParameters.RemoveRange(db.SMITEXTParameters.Where(p => p.SanalMagazaId == old.Id));
                    db.SMSanalMagazas.Remove(old);
                }
                db.SMFirms.RemoveRange(db.SMFirms.Where(p => p.Name == Name));
                // The cleanup is committed before any new row is added.
                db.SaveChanges();

                var firm = db.SMFirms.Add(new SMFirm { Name = Name, Status = Helper.AktifPasif.Aktif, Logo_CompanyNr = 1, Logo_PeriodNr = 1 });
                _store = db.SMSanalMagazas.Add(new SMSanalMagaza { StoreName = Name, SanalMagazaAciklamasi = "Test mağazası", App_Id = 1, Status = Helper.AktifPasif.Aktif });
                // Saving here gives _store.Id and firm.Id their stored keys, which the setting and
                // parameter rows below need.
                db.SaveChanges();
                // Limit 50, Workplace "1", INVOICETYPE 8 and EXTACCESSFLAGS 3 are the values the
                // first test expects the window to show: "50", "İzmir Şube", radio index 1 and
                // both customer flag boxes ticked.
                _setting = db.SMSanalMagazaSettings.Add(new SMSanalMagazaSetting
                {
                    SanalMagazaId = _store.Id, FirmaId = firm.Id, Limit = 50, Workplace = "1", Warehouse = "0",
                    LOGO_POST_TYPE = (short)Helper.LogoPostType.Fatura, INVOICETYPE = 8, EXTACCESSFLAGS = 3
                });
                // One parameter row gives the gcIText grid a row whose Label the first test edits.
                db.SMITEXTParameters.Add(new SMITEXTParameters { SanalMagazaId = _store.Id, Type_ = 1, Caption = "Sipariş No", Label = "Sip:", IsActive = true });
                db.SaveChanges();
            }
        }

        [Fact]
        public void Window_ShowsStoredSettings_AndSaveWritesEditsBack()
        {
            using (var form = Open())
            {
                Assert.Equal("50", Get<TextEdit>(form, "txtLimit").Text);
                Assert.Equal("İzmir Şube", Get<LookUpEdit>(form, "leWorkPlace").Text);
                Assert.Equal(1, Get<RadioGroup>(form, "rbINVOICETYPE").SelectedIndex);
                Assert.True(Get<CheckEdit>(form, "chckCustExtFlag1").Checked && Get<CheckEdit>(form, "chckCustExtFlag2").Checked);

                Get<TextEdit>(form, "txtLimit").Text = "250";
                // The lookup takes the warehouse as a short, yet the saved Warehouse column is the
                // string "2".
                Get<LookUpEdit>(form, "leWarehouse").EditValue = (short)2;
                // The unit-set list holds the Logo unit sets; the stored value is the set's code.
                Assert.Equal(new[] { "ADET", "KG" }, ((IEnumerable<Helper.LogoClass>)Get<LookUpEdit>(form, "leMalzemeBirimi").Properties.DataSource).Select(p => p.CODE));
                Get<LookUpEdit>(form, "leMalzemeBirimi").EditValue = "KG";
                ((System.Collections.IList)Get<GridControl>(form, "gcIText").DataSource).Cast<SMITEXTParameters>().First().Label = "Sipariş:";

                // Answering No does not give the window an OK result; the Yes call afterwards is
                // the one whose values are checked below.
                Assert.False(Save(form, DialogResult.No));
                Assert.True(Save(form, DialogResult.Yes));
            }
            using (var db = new DbModel())
            {
                // A new context reads what reached the database rather than the window's own copy.
                var saved = db.SMSanalMagazaSettings.Single(p => p.SanalMagazaId == _store.Id);
                Assert.Equal(250, saved.Limit);
                Assert.Equal("2", saved.Warehouse);
                // Workplace, INVOICETYPE and EXTACCESSFLAGS were not edited, so these checks show
                // that a save keeps untouched fields.
                Assert.Equal("1", saved.Workplace);
                Assert.Equal(8, saved.INVOICETYPE);
                Assert.Equal(3, saved.EXTACCESSFLAGS);
                Assert.Equal("KG", saved.MalzemeBirimSeti);
                Assert.Equal("Sipariş:", db.SMITEXTParameters.Single(p => p.SanalMagazaId == _store.Id).Label);
            }
        }

        [Fact]
        public void MatchFields_AreSavedAsRows_AndTickedAgainOnReopening()
        {
            using (var form = Open())
            {
                var notes = Get<CheckedComboBoxEdit>(form, "cmbChckNotes1").Properties.Items;
                // Item values are unboxed as int and compared with the enum's int value.
                var field = notes.First(p => (int)p.Value == (int)Helper.EslestirmeAlani.MusteriAdSoyad);
                field.CheckState = CheckState.Checked;
                // The item's Tag holds the label that is saved as the match row's Etiket.
                field.Tag = "Alıcı:";
                Get<CheckedComboBoxEdit>(form, "cmbChckDocNo").Properties.Items.First(p => (int)p.Value == (int)Helper.EslestirmeAlani.SiparisNo).CheckState = CheckState.Checked;
                Assert.True(Save(form, DialogResult.Yes));
            }
            using (var db = new DbModel())
            {
                // One row is expected per ticked field. Ordering by TYPE_ puts the Document_No row
                // ahead of the Notes1 row.
                var rows = db.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == _store.Id).OrderBy(p => p.TYPE_).ToList();
                Assert.Equal(2, rows.Count);
                Assert.Equal(Helper.EslestirmeTipi.Document_No, rows[0].TYPE_);
                Assert.Equal(Helper.EslestirmeTipi.Notes1, rows[1].TYPE_);
                Assert.Equal("Alıcı:", rows[1].Etiket);
            }
            // A new window is built from the saved rows, so the ticks and tag below must come back
            // from the database.
            using (var form = Open())
            {
                var ticked = Get<CheckedComboBoxEdit>(form, "cmbChckNotes1").Properties.Items.Single(p => p.CheckState == CheckState.Checked);
                Assert.Equal((int)Helper.EslestirmeAlani.MusteriAdSoyad, (int)ticked.Value);
                Assert.Equal("Alıcı:", ticked.Tag);
                Assert.Single(Get<CheckedComboBoxEdit>(form, "cmbChckDocNo").Properties.Items.GetCheckedValues());
            }
        }

        [Fact]
        public void WarehouseOrder_MovedRowsAreSavedRenumbered_ActiveFirst()
        {
            using (var form = Open())
            {
                // Turning on the order check is what the saved AmbarSirasiKontrolu flag reflects.
                Get<CheckEdit>(form, "chckWarehouseTransferInOrder").Checked = true;
                var grid = Get<GridControl>(form, "gcWhTransferInOrder");
                var rows = ((System.Collections.IList)grid.DataSource).Cast<Helper.AmbarSirasi>().ToList();
                // The grid starts with warehouses 0, 1 and 2 in NR order.
                Assert.Equal(new short[] { 0, 1, 2 }, rows.Select(p => p.NR));
                rows[1].ACTIVE = rows[2].ACTIVE = true;
                // warehouse 2 (third) spun up above warehouse 1
                grid.CurrentCell = grid.Rows[2].Cells[0];
                // The handler is called directly with a null sender and an upward spin. The
                // expected saved order 2, 1, 0 puts the two active warehouses first, in their
                // moved order, ahead of warehouse 0.
                Invoke(form, "RiUpDown_Spin", null, new SpinEventArgs(true));
                Assert.True(Save(form, DialogResult.Yes));
            }
            using (var db = new DbModel())
            {
                var saved = db.SMSanalMagazaSettings.Single(p => p.SanalMagazaId == _store.Id);
                Assert.True(saved.AmbarSirasiKontrolu);
                // The stored order is read back as a list and sorted by ROW_NUMBER. Renumbering
                // gives 1, 2, 3.
                var order = saved.GetAmbarSirasiList().OrderBy(p => p.ROW_NUMBER).ToList();
                Assert.Equal(new short[] { 2, 1, 0 }, order.Select(p => p.NR));
                Assert.Equal(new[] { 1, 2, 3 }, order.Select(p => p.ROW_NUMBER));
            }
        }

        /// <summary>
        /// Both rows are loaded untracked and handed to the window, which outlives the context.
        /// Show followed by DoEvents lets the window's load run before the caller reads its
        /// controls.
        /// </summary>
        FSmSettings Open()
        {
            using (var db = new DbModel())
            {
                var form = new FSmSettings(db.SMSanalMagazas.AsNoTracking().Single(p => p.Id == _store.Id),
                    db.SMSanalMagazaSettings.AsNoTracking().Single(p => p.SanalMagazaId == _store.Id));
                form.Show();
                Application.DoEvents();
                return form;
            }
        }

        /// <summary>Presses the save button and answers its confirmation; true when the window reports OK.</summary>
        static bool Save(FSmSettings form, DialogResult answer)
        {
            // The save click blocks inside a modal confirmation box. A Forms timer still ticks on
            // the UI thread during that modal loop. Its first tick that finds a modal form sets
            // that form's DialogResult, which closes it, and then the timer stops.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null) { timer.Stop(); box.DialogResult = answer; }
            };
            timer.Start();
            Invoke(form, "BtnSaveAndClose_ItemClick", null, null);
            timer.Dispose();
            // The answer is judged only by the result the window set on itself.
            return form.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// This reads a private instance field by name. A misspelt name makes GetField return null,
        /// and the GetValue call then throws.
        /// </summary>
        static T Get<T>(Form form, string field) =>
            (T)typeof(FSmSettings).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Arguments go to the handler in order, for example (null, SpinEventArgs) or (null, null)
        /// for sender and event args.
        /// </summary>
        static void Invoke(Form form, string method, params object[] args) =>
            typeof(FSmSettings).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
    }
}
