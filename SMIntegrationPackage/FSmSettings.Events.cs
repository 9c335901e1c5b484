/*
 * Event handlers for the settings form: checkboxes show or hide layout items, editor buttons and
 * grid double-clicks open dialogs, and the AmbarSirasiList grid is kept numbered.
 * MatchWhTransferInOrder merges stored values into AmbarSirasiList, then SortedNumbers renumbers
 * it before the grid is rebound. RiUpDown_Spin then swaps ROW_NUMBER values inside that same list.
 * The two extension-flag checkboxes share the loadEvent flag and keep a running sum in
 * EXTACCESSFLAGS.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System;
using System.Linq;
using System.Windows.Forms;
using IntegrationLib;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel.DataAnnotations;
using DevExpress.XtraGrid.Views.Grid;
using static IntegrationLib.Helper;
using System.Data.Entity;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors.Controls;
using NLog;

namespace SMIntegrationPackage
{
    public partial class FSmSettings : XtraForm
    {
        /// <summary>
        /// Opens FNoteTags only when the editor has at least one checked item. Otherwise it shows a
        /// message and returns. The dialog gets the editor itself and the caption text.
        /// </summary>
        private void AddLabel(CheckedComboBoxEdit nesne, string title)
        {
            if(nesne.Properties.Items.GetCheckedValues().Cast<object>().Any())
            {
                using (FNoteTags frm = new FNoteTags(nesne, title))
                {
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        nesne = frm.cbNesnesi;
                    }
                }
            }
            else
            {
                MessageBox.Show("Açıklama alanında görünecek değerler seçilmedi.");
                return;
            }            
        }

        private void CmbChckNotes1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the editor button at index 1 opens the label dialog. The title passed is the
            // Text of the editor's parent container.
            if (e.Button.Index == 1)
                AddLabel(cmbChckNotes1, cmbChckNotes1.Parent.Text);
        }

        private void CmbChckNotes2_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Index == 1)
                AddLabel(cmbChckNotes2, cmbChckNotes2.Parent.Text);
        }

        private void CmbChckNotes3_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Index == 1)
                AddLabel(cmbChckNotes3, cmbChckNotes3.Parent.Text);
        }

        private void CmbChckNotes4_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Index == 1)
                AddLabel(cmbChckNotes4, cmbChckNotes4.Parent.Text);
        }

        private void ChckWarehouseTransferInOrder_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the layout item that holds the ordering grid only while the checkbox is
            // ticked.
            if (chckWarehouseTransferInOrder.Checked)
                locWhTransferInOrder.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else
                locWhTransferInOrder.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        void MatchWhTransferInOrder()
        {
            // Fresh values come from _SmSetting and are merged into AmbarSirasiList by LOGICALREF.
            // Items with no match keep their current values. Items that exist only in the fresh
            // list are not added.
            var ambarList = _SmSetting.GetAmbarSirasiList();

            foreach (var ambar in AmbarSirasiList)
            {
                if (ambarList.Any(p => p.LOGICALREF == ambar.LOGICALREF))
                {
                    var first = ambarList.First(p => p.LOGICALREF == ambar.LOGICALREF);

                    ambar.NAME = first.NAME;
                    ambar.NR = first.NR;
                    ambar.ROW_NUMBER = first.ROW_NUMBER;
                    ambar.ACTIVE = first.ACTIVE;
                }
            }
            
            // Renumbers before binding, so the grid never shows the raw ROW_NUMBER values from the
            // merge.
            SortedNumbers();

            gcWhTransferInOrder.DataSource = AmbarSirasiList;
            gvWhTransferInOrder.RefreshData();
        }

        /// <summary>
        /// Gives consecutive numbers from 1. Active items come first and inactive items follow,
        /// each group in its previous ROW_NUMBER order. Example: active items numbered 5 and 2 and
        /// an inactive item numbered 1 become 2→1, 5→2, 1→3.
        /// </summary>
        private void SortedNumbers()
        {
            // Sıralama Numaraları Düzenlenir. Active True Olanlara ilk başlanır.
            int i = 1;
            foreach (var whList in AmbarSirasiList.Where(p => p.ACTIVE == true).OrderBy(p => p.ROW_NUMBER))
                whList.ROW_NUMBER = i++;

            foreach (var whList in AmbarSirasiList.Where(p => p.ACTIVE == false).OrderBy(p => p.ROW_NUMBER))
                whList.ROW_NUMBER = i++;
        }

        private void RiUpDown_Spin(object sender, SpinEventArgs e)
        {
            // Up moves the focused row one place toward 1 by swapping numbers with the row that
            // holds the target number. Example: focused row 3 gives newRowNumber 2, the item at 2
            // becomes 3, and the focused item becomes 2. At row 1 the target is 1 again, so
            // nothing changes.
            if (e.IsSpinUp)
            {
                var id = ObjToInt(gvWhTransferInOrder.GetFocusedRowCellValue("LOGICALREF"));
                var row = ObjToInt(gvWhTransferInOrder.GetFocusedRowCellValue("ROW_NUMBER"));

                var newRowNumber = row <= 1 ? 1 : row - 1;

                // The neighbour must be moved before the focused item. If the order were reversed,
                // this loop would also catch the focused item, now at newRowNumber, and send it
                // back to its old number.
                foreach (var item in AmbarSirasiList.Where(p => p.ROW_NUMBER == newRowNumber))
                    item.ROW_NUMBER = row;

                foreach (var item in AmbarSirasiList.Where(p => p.LOGICALREF == id))
                    item.ROW_NUMBER = newRowNumber;
            }
            else
            {
                var id = ObjToInt(gvWhTransferInOrder.GetFocusedRowCellValue("LOGICALREF"));
                var row = ObjToInt(gvWhTransferInOrder.GetFocusedRowCellValue("ROW_NUMBER"));

                // Down is capped at AmbarSirasiList.Count. The last row therefore stays in place,
                // the same way the first row does when moving up.
                var newRowNumber = row >= AmbarSirasiList.Count ? AmbarSirasiList.Count : row + 1;

                foreach (var item in AmbarSirasiList.Where(p => p.ROW_NUMBER == newRowNumber))
                    item.ROW_NUMBER = row;

                foreach (var item in AmbarSirasiList.Where(p => p.LOGICALREF == id))
                    item.ROW_NUMBER = newRowNumber;
            }

            // The list items were changed in place, so the view must refresh to show the new
            // numbers.
            gvWhTransferInOrder.RefreshData();
        }

        private void ChckCreditCartTransfer_CheckedChanged(object sender, EventArgs e)
        {
            if (chckCreditCartTransfer.Checked)
            {
                locBanks.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // The bank grid is loaded each time the option is switched on, so it reflects the
                // current database rows.
                GetBanks();
            }
            else
                locBanks.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        void GetBanks()
        {
            // Uses a fresh context for each call, disposed when the method returns. ToList runs
            // the query before that happens, so the grid is bound to loaded objects rather than a
            // query on a disposed context.
            using var db = new DbModel();
            gcBanks.DataSource = db.SMBanks.Where(p => p.SanalMagazaId == _SmSanalMagaza.Id).ToList();
            gvBanks.RefreshData();
        }

        private void GvBanks_DoubleClick(object sender, EventArgs e)
        {
            // The cell value is converted through its string form. Only a positive id goes on to
            // the database lookups.
            int bankId = ObjToInt(gvBanks.GetFocusedRowCellValue("Id")?.ToString());

            if (bankId>0)
            {
                using var db = new DbModel();
                var selectedBank = db.SMBanks.FirstOrDefault(p => p.Id == bankId);
                // The firm is looked up by the FirmaId stored in _SmSetting. If no firm row
                // exists, an informational message is shown and no dialog opens.
                var firmData = db.SMFirms.FirstOrDefault(p => p.Id == _SmSetting.FirmaId);

                if (firmData == null)
                {
                    XtraMessageBox.Show("Firma bilgileri alınamadı. Ayarları kaydedip tekrar deneyiniz.", "Bilgi");
                    return;
                }

                if (selectedBank != null)
                {
                    // FBank gets the firm's Logo_CompanyNr and the bank entity. On OK the grid is
                    // reloaded through GetBanks, so changes saved by the dialog appear.
                    using var frm = new FBank(firmData.Logo_CompanyNr, selectedBank);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        GetBanks();
                    }
                }
            }
        }

        private void ChckMalzemeOlustur_CheckedChanged(object sender, EventArgs e)
        {
            // The unit, the five special-code items and the authorization-code item are shown or
            // hidden together with this checkbox.
            if(chckMalzemeOlustur.Checked)
            {
                locMalzemeBirimi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                locMalzemeOzelKod1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMalzemeOzelKod2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMalzemeOzelKod3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMalzemeOzelKod4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMalzemeOzelKod5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                locMalzemeYetkiKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {

                locMalzemeYetkiKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                locMalzemeOzelKod5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMalzemeOzelKod4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMalzemeOzelKod3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMalzemeOzelKod2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMalzemeOzelKod1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                locMalzemeBirimi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        private void ChckLogoPostOrderDetails_CheckedChanged(object sender, EventArgs e)
        {
            // The ten order-detail layout items are shown or hidden together. Adding another item
            // means touching both branches.
            if (chckLogoPostOrderDetails.Checked)
            {
                locGonderimSekli.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locInsteadOfDispatch.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locOdemeSekli.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locEarchiveInternetInvoice.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locOdemeAracisi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locWebAdresi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locEArsivTipi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locVATEXCEPT_CODE.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locEFaturaSenaryo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locISPERCURR.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            }
            else
            {
                locVATEXCEPT_CODE.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locEArsivTipi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locWebAdresi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locOdemeAracisi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locEarchiveInternetInvoice.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locOdemeSekli.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locInsteadOfDispatch.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locGonderimSekli.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locEFaturaSenaryo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locISPERCURR.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Sets the visibility of the customer-match info item from the checkbox state. The
        /// CheckedChanged handler relies on this method.
        /// </summary>
        private void CheckCustomerMatchStatus()
        {
            if (chckCustomerMatch.Checked == true)
            {
                locCustomerMatchInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
                locCustomerMatchInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void chckCustomerMatchStatus_CheckedChanged(object sender, EventArgs e)
        {
            CheckCustomerMatchStatus();
        }

        private void chckCustExtFlag1_CheckedChanged(object sender, EventArgs e)
        {
            // While loadEvent is true, the change is not counted. The flag is cleared afterwards
            // either way, so only the first change after it was set is skipped. Both flag handlers
            // share it, so whichever fires first consumes it.
            if (!loadEvent)
            {
                // EXTACCESSFLAGS is kept as a sum of this box's weight 1 and the second box's
                // weight 2. Example: both ticked gives 3, and unticking this one leaves 2.
                if (chckCustExtFlag1.Checked)
                    EXTACCESSFLAGS += 1;
                else if (!chckCustExtFlag1.Checked)
                    EXTACCESSFLAGS -= 1;
            }

            loadEvent = false;
        }


        private void chckCustExtFlag2_CheckedChanged(object sender, EventArgs e)
        {
            if(!loadEvent)
            {
                // Same running sum as the first flag, with weight 2. A single true loadEvent
                // suppresses only whichever of the two handlers runs first.
                if (chckCustExtFlag2.Checked)
                    EXTACCESSFLAGS += 2;
                else if (!chckCustExtFlag2.Checked)
                    EXTACCESSFLAGS -= 2;
            }

            loadEvent = false;
        }

        private void cmbTransferType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For Fatura, the radio group is preselected from the stored INVOICETYPE: 8 selects
            // index 1 and any other value selects 0. Then the group is shown. Siparis hides it.
            // Any other index leaves its visibility unchanged.
            if (cmbTransferType.SelectedIndex == (int)LogoPostType.Fatura)
            {
                if (_SmSetting.INVOICETYPE == 8)
                    rbINVOICETYPE.SelectedIndex = 1;
                else
                    rbINVOICETYPE.SelectedIndex = 0;

                locINVOICETYPE.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else if (cmbTransferType.SelectedIndex == (int)LogoPostType.Siparis)
                locINVOICETYPE.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer. The base call runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
