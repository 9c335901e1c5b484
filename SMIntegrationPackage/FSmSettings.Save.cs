/*
 * Copies the settings form's control values into the store entity `_SmSanalMagaza` and the
 * settings entity `_SmSetting`, replaces the store's field-match rows, and writes everything to
 * the database. `BtnSaveAndClose_ItemClick` asks for confirmation, then runs the `Set*` methods in
 * a fixed order and saves. In that save, both entities and every `ITEXTParameters` item are
 * attached to a new `DbModel` and marked Modified. The match rows are rewritten earlier, in their
 * own context inside `EslestirmeSave`, so they are committed before the main save. The rest of the
 * file toggles layout item visibility for the customer and date filter options. It also reloads
 * the warehouse list into `AmbarSirasiList` when the Logo firm lookup changes.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using IntegrationLib;
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using static IntegrationLib.Helper;
using DevExpress.XtraEditors.Controls;
using DevExpress.LookAndFeel;

namespace SMIntegrationPackage
{
    public partial class FSmSettings : XtraForm
    {
        /// <summary>
        /// Rebuilds every `SMSanalMagazaEslestirme` row for the current store from the checked
        /// items of eight check-combo editors. Each editor fixes the `TYPE_` of the rows it
        /// produces, and each checked item becomes one row whose `ESLESTIRMEALAN` comes from the
        /// item's Value. Only the notes and Unvan2 editors also store the item's Tag as `Etiket`.
        /// Every add is followed by its own `SaveChanges`, so rows are committed one at a time. If
        /// an exception occurs partway, the deletion and the rows added before it stay in the
        /// database.
        /// </summary>
        private void EslestirmeSave()
        {
            using (DbModel db = new DbModel())
            {
                // Delete-then-insert keeps the stored set equal to exactly what is checked now.
                // Without it, each save would add duplicate rows for items that were already
                // checked, and unchecked items would never be removed.
                db.SMSanalMagazaEslestirmes.RemoveRange(db.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == _SmSanalMagaza.Id));
                // The deletion is committed on its own before any new row is added, so the adds
                // below cannot conflict with the old rows.
                db.SaveChanges();
                #region Evrak Bilgileri

                // `ToList` takes a snapshot of the item collection before looping. An editor with
                // no checked items adds nothing for its type.
                foreach (var chcuItem in cmbChckDocNo.Properties.Items.ToList())
                {
                    // Only `CheckState.Checked` counts; unchecked and indeterminate items are
                    // skipped.
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        // The Value cast is an unboxing cast, so each item's Value must hold a
                        // value that unboxes to `EslestirmeAlani`; a null Value throws.
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Document_No
                        });
                        db.SaveChanges();
                    }
                }

                #endregion

                #region Aciklama1

                foreach (var chcuItem in cmbChckNotes1.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        // `Tag?.ToString()` gives a null `Etiket` when the item has no Tag, so a
                        // notes row without a label is still saved.
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Notes1,
                            Etiket = chcuItem.Tag?.ToString()
                        });
                        db.SaveChanges();
                    }
                }


                #endregion

                #region Aciklama2

                foreach (var chcuItem in cmbChckNotes2.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Notes2,
                            Etiket = chcuItem.Tag?.ToString()
                        });
                        db.SaveChanges();
                    }
                }


                #endregion

                #region Aciklama3

                foreach (var chcuItem in cmbChckNotes3.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Notes3,
                            Etiket = chcuItem.Tag?.ToString()
                        });
                        db.SaveChanges();
                    }
                }


                #endregion

                #region Aciklama4

                foreach (var chcuItem in cmbChckNotes4.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Notes4,
                            Etiket = chcuItem.Tag?.ToString()
                        });
                        db.SaveChanges();
                    }
                }

                #endregion

                #region Sevkiyat No

                // Shipment-number rows, like document-number rows, carry no `Etiket`.
                foreach (var chcuItem in cmbChckDocTrackNo.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Document_Track_No
                        });
                        db.SaveChanges();
                    }
                }

                #endregion

                #region Paket No

                foreach (var chcuItem in cmbChckPackageNo.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.Package_No
                        });
                        db.SaveChanges();
                    }
                }

                #endregion

                #region Ara Malzeme Tanimi

                // Rows from this editor are stored with type `VirmanAciklama`.
                foreach (var chcuItem in cmbChckVirmanDefinition.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.VirmanAciklama
                        });
                        db.SaveChanges();
                    }
                }

                #endregion

                #region Unvan 2

                // `_SmSetting` is not added to this context, so this flag reaches the database
                // only when the save handler marks the settings entity Modified and saves it.
                _SmSetting.CHUNVAN2 = false;
                foreach (var chcuItem in cmbChckCariUnvan2.Properties.Items.ToList())
                {
                    if (chcuItem.CheckState == CheckState.Checked)
                    {
                        db.SMSanalMagazaEslestirmes.Add(new SMSanalMagazaEslestirme
                        {
                            SanalMagazaId = _SmSanalMagaza.Id,
                            ESLESTIRMEALAN = (EslestirmeAlani)chcuItem.Value,
                            TYPE_ = EslestirmeTipi.CariUnvan2,
                            Etiket = chcuItem.Tag?.ToString()
                        });
                        db.SaveChanges();
                        // Any checked Unvan2 item sets CHUNVAN2; with none checked it stays false from above.
                        _SmSetting.CHUNVAN2 = true;
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Copies the general store options into the two entities; nothing is saved here.
        /// </summary>
        private void SetStoreSettings()
        {
            _SmSanalMagaza.SanalMagazaAciklamasi = txtStoreDesc.Text;
            // A value that `ObjToInt` turns into 0 falls back to 100. For example, "0" gives 100
            // and "250" gives 250; a negative number passes through unchanged.
            _SmSetting.Limit = (ObjToInt(txtLimit.Text) == 0) ? 100 : ObjToInt(txtLimit.Text);
            // An unset date editor returns `DateTime.MinValue`. In that case the filter takes the
            // default that a fresh `SMSanalMagazaSetting` starts with, instead of storing
            // `MinValue`.
            _SmSetting.SmDateFilter = (deDateFilter.DateTime.Date == System.DateTime.MinValue) ? new SMSanalMagazaSetting().SmDateFilter : deDateFilter.DateTime.Date;
            _SmSetting.StopGetOrdersFromWeb = chckStopGetOrdersFromWeb.Checked;
            _SmSetting.StopTransferProcesses = chckStopTransferProcesses.Checked;
        }

        /// <summary>
        /// Copies the Logo order-transfer options into `_SmSetting`.
        /// </summary>
        private void SetLogoTransferSettings()
        {
            _SmSetting.FirmaId = ObjToInt(leLogoFirm.EditValue);
            // `SelectedIndex` is stored directly, so the stored number depends on the order of the
            // combo's items. With nothing selected it is -1.
            _SmSetting.LOGO_POST_TYPE = (short)cmbTransferType.SelectedIndex;
            _SmSetting.SRVPAY_PRICE_CODE = txtSrvPayCode.Text;
            _SmSetting.SRVCARD_CODE = txtSrvCode.Text;
            _SmSetting.SRVPAY_CART_TYPE = (short)ObjToInt(rbSrvPayCodeType.EditValue);
            _SmSetting.SRV_CART_TYPE = (short)ObjToInt(rbSrvCodeType.EditValue);
            // `SetLogoPaymentSettings` writes `CreditCart_Post` again from the same check box, so
            // the second write yields the same value.
            _SmSetting.CreditCart_Post = chckCreditCartTransfer.Checked;
            // The lookups' values are Logo numbers (short); they are stored as text.
            _SmSetting.Workplace = ObjToStr(leWorkPlace.EditValue);
            _SmSetting.Section = ObjToStr(leSection.EditValue);
            _SmSetting.Factory = ObjToStr(leFactory.EditValue);
            _SmSetting.Warehouse = ObjToStr(leWarehouse.EditValue);
            _SmSetting.TasiyiciKodu = txtShpAgnCode.Text;
            _SmSetting.INDIRIM_SATIRLARI_AKTAR = chckDiscountLines.Checked;
            _SmSetting.ORDER_DATE_ISNOW = chckTransferDate.Checked;
            _SmSetting.TRADINGGRP = txtTrandingGroup.Text;
            _SmSetting.SPECODE = txtSpeCode.Text;
            _SmSetting.DOCODE = txtDocNo.Text;
            _SmSetting.CYPHCODE = txtCyphCode.Text;
            _SmSetting.OdemePlani = txtPayPlan.Text;
            _SmSetting.SALESMAN_CODE = txtSalesman.Text;
            _SmSetting.VadeFarkiTuru = (short)ObjToInt(rbVadeFarkTuru.EditValue);
            _SmSetting.VadeFarkiKodu = txtVadeFarkKod.Text;
            _SmSetting.INVOICETYPE = ObjToInt(rbINVOICETYPE.EditValue);

            // These three calls take their combos as arguments; no result is assigned here.
            GetSelectedValue(cmbParaBirimiGenel);
            GetSelectedValue(cmbParaBirimiSatir);
            GetSelectedValue(cmbOrderStatus);
            // The transaction currency is stored as the combo index, not as a currency code, so
            // reordering the combo's items changes what stored values mean.
            _SmSetting.TRANSACTION_CURR = cmbTransactionCurr.SelectedIndex;
            _SmSetting.OrderLineReserved = chckOrderlineReserved.Checked;
            _SmSetting.RC_RATE = chckRaporlamaDovizi.Checked;
            // This is an unboxing cast, so EditValue must hold a boxed short; an int or null
            // throws. A value of 0 selects MainUnit, and any other value selects OrderLine.
            _SmSetting.ItemUnitSet = (short)rgItemUnitSet.EditValue == 0 ? ItemUnitSet.MainUnit : ItemUnitSet.OrderLine;
        }

        /// <summary>
        /// Copies the Logo customer-card options into `_SmSetting`.
        /// </summary>
        private void SetLogoCustomerSettings()
        {
            _SmSetting.LogoTorbaCariStatus = chckTorbaCariStatus.Checked;
            // A direct cast, so the lookup's EditValue must be a string or null. A null value
            // stores a null code.
            _SmSetting.LogoTorbaCariCode = (string)leTorbaCari.EditValue;
            _SmSetting.SHIPINFO_TYPE = (short)cmbTorbaCariSevkAdresi.SelectedIndex;
            _SmSetting.CUSTOMERSTARTCODE = txtCustStartCode.Text;
            _SmSetting.CUSTOMERCODENEXTNUMBER = txtCustNo.Text;
            _SmSetting.CUSTOMER_TRADINGGRP = txtCustTradingGroup.Text;
            _SmSetting.C_SPECODE = txtCustSpeCode.Text;
            _SmSetting.C_SPECODE2 = txtCustSpeCode2.Text;
            _SmSetting.C_SPECODE3 = txtCustSpeCode3.Text;
            _SmSetting.C_CYPHCODE = txtCustCyphCode.Text;
            _SmSetting.C_CURR = cmbCustCurr.SelectedIndex;
            // The same boolean drives `CariMuhasebeHesKontrolleri`. True shows the GL code prefix
            // field and false shows the fixed GL code field, matching which of `GL_CODE_START` and
            // `GL_CODE` applies.
            _SmSetting.GL_CODE_TYPE = ObjToBoolean(rbgCustomerGlCodeType.EditValue);
            _SmSetting.GL_CODE = txtGlCode.Text;
            _SmSetting.GL_CODE_START = txtGlCodeStart.Text;
            _SmSetting.C_INSTEAD_OF_DISPATCH = chckCustInsteadOfDisp.Checked;
            _SmSetting.SevkAdresiOlustur = chckSevkAdresiOlustur.Checked;
            _SmSetting.CUSTOMER_MATCH = chckCustomerMatch.Checked;
            // `EXTACCESSFLAGS` is copied from the form's own member of that name, not from a
            // control.
            _SmSetting.EXTACCESSFLAGS = EXTACCESSFLAGS;

        }
        /// <summary>
        /// Copies the e-invoice and e-archive options. The combo-based values are stored as
        /// indexes, so -1 means nothing was selected.
        /// </summary>
        private void SetLogoEInvoiceSettings()
        {
            _SmSetting.LOGO_ORDER_POST_DETAIL = chckLogoPostOrderDetails.Checked;
            _SmSetting.EARCHIVE_SEND_MODE = (short)cmbGonderimSekli.SelectedIndex;
            _SmSetting.OdemeSekli = cmbOdemeSekli.SelectedIndex;
            _SmSetting.OdemeAracısı = txtOdemeAracisi.Text;
            _SmSetting.IrsaliyeYerineGecer = chckInsteadOfDispatch.Checked;
            _SmSetting.WebAdresi = txtWebAdresi.Text;
            _SmSetting.eArsivTipi = cmbEArsivTipi.SelectedIndex;
            _SmSetting.VATEXCEPT_CODE = txtVATEXCEPT_CODE.Text;
            _SmSetting.EARSIVTYPE = chckEarchiveInternetInvoice.Checked;
            _SmSetting.PROFILE_ID = cmbEFaturaSenaryo.SelectedIndex;
            _SmSetting.ISPERCURR = chckISPERCURR.Checked;
        }
        /// <summary>
        /// Runs `EslestirmeSave` first, so the match rows are committed in their own context before
        /// the main save. If the later `SaveChanges` fails, the match rows are already replaced.
        /// </summary>
        private void SetLogoMatchFieldsSettings()
        {
            EslestirmeSave();
            _SmSetting.AmbarSirasiKontrolu = chckWarehouseTransferInOrder.Checked;
            // `SortedNumbers` is called before the list is passed on, so any change it makes to
            // `AmbarSirasiList` is included in what the setting receives.
            SortedNumbers();
            _SmSetting.SetAmbarSirasiList(AmbarSirasiList);
        }

        /// <summary>
        /// Copies the payment plan codes used per payment method.
        /// </summary>
        private void SetLogoPaymentSettings()
        {
            _SmSetting.CreditCart_Post = chckCreditCartTransfer.Checked;
            _SmSetting.PayPlanHavale = txtPayPlanHavale.Text;
            _SmSetting.PayPlanKapidaOdeme = txtPayPlanKapidaOdeme.Text;
            _SmSetting.PayPlanKrediKarti = txtPayPlanKrediKarti.Text;
        }
        /// <summary>
        /// Copies the options for creating item cards in Logo.
        /// </summary>
        private void SetLogoItemSettings()
        {
            _SmSetting.MalzemeOlustur = chckMalzemeOlustur.Checked;
            // `ObjToStr` is used here, unlike the direct string casts used for the customer
            // lookups.
            _SmSetting.MalzemeBirimSeti = ObjToStr(leMalzemeBirimi.EditValue);
            _SmSetting.MalzemeozelKod1 = txtMalzemeOzelKod1.Text;
            _SmSetting.MalzemeozelKod2 = txtMalzemeOzelKod2.Text;
            _SmSetting.MalzemeozelKod3 = txtMalzemeOzelKod3.Text;
            _SmSetting.MalzemeozelKod4 = txtMalzemeOzelKod4.Text;
            _SmSetting.MalzemeozelKod5 = txtMalzemeOzelKod5.Text;
            _SmSetting.MalzemeYetkiKodu = txtMalzemeYetkiKodu.Text;
        }
        /// <summary>
        /// Copies the transfer (virman) options.
        /// </summary>
        private void SetLogoVirmanSettings()
        {
            _SmSetting.VirmanIsyeri = ObjToStr(leVirmanWorkPlace.EditValue);
            // A direct cast, so the lookup's EditValue must be a string or null.
            _SmSetting.VirmanCustomerCode = (string)leVirmanCari.EditValue;
            _SmSetting.VirmanYetkiKodu = txtVirmanCyphCode.Text;
        }
        /// <summary>
        /// The date filter hint is shown only while the date editor has focus, and
        /// `DeDateFilter_Leave` hides it again.
        /// </summary>
        private void DeDateFilter_Enter(object sender, EventArgs e)
        {
            OrderDateFilter(true);
        }
        private void DeDateFilter_Leave(object sender, EventArgs e)
        {
            OrderDateFilter(false);
        }
        /// <summary>
        /// Saves only after the user answers Yes. Answering No leaves the form open and changes
        /// nothing, not even the match rows.
        /// </summary>
        private void BtnSaveAndClose_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {

            DialogResult result = XtraMessageBox.Show("Değişiklikleri kaydetmek istediğinize emin misiniz?", "Kayıt Onayı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                //Focus
                gvWhTransferInOrder.FocusedColumn = gridColumn5;
                // Changing the focused column closes any open cell editor in these grids, so a
                // value still being typed is posted to its row before the settings are read.
                gvIText.FocusedColumn = gridColumn4;

                // The `Set*` calls only change the in-memory entities, except
                // `SetLogoMatchFieldsSettings`, which writes match rows through `EslestirmeSave`.
                // All of them must finish before the entities are attached below.
                SetStoreSettings();

                SetLogoTransferSettings();
                SetLogoCustomerSettings();
                SetLogoEInvoiceSettings();
                SetLogoMatchFieldsSettings();
                SetLogoPaymentSettings();
                SetLogoItemSettings();
                SetLogoVirmanSettings();

                using DbModel db = new DbModel();
                // Setting the state to Modified attaches the entity to this new context and marks
                // every property changed. Each column is therefore written from the in-memory
                // values, whether or not it was edited.
                db.Entry(_SmSanalMagaza).State = EntityState.Modified;
                db.Entry(_SmSetting).State = EntityState.Modified;

                // Every `ITEXTParameters` item is written back in the same `SaveChanges` as the
                // two settings entities.
                foreach (var itext in this.ITEXTParameters)
                {
                    db.Entry(itext).State = EntityState.Modified;
                }

                db.SaveChanges();
                // Setting `DialogResult` closes a modally shown form with OK; the using
                // declaration disposes the context when the if block ends.
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// When the bag-account (torba cari) option is checked, the per-customer card fields are
        /// hidden and only the bag-account code and its shipping-address option are shown. When it
        /// is unchecked, the reverse applies.
        /// </summary>
        private void CariKontrolleri()
        {
            if (chckTorbaCariStatus.Checked)
            {
                locCustomerMatchInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCustomerMatch.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariSevkiyatAdresiOlustur.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariIrsaliyeYerineGecer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMuhHesKodBas.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMuhHesapKod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMusteriMuhKodTipi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariParaBirimi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariYetkiKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariOzelKod3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariOzelKod2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariOzelKod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locCariTicIslemGrb.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMusteriNo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locMusteriBasKod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locTorbaCariSevkiyatAdresi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locTorbaCariKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                locCustomerMatchInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCustomerMatch.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariSevkiyatAdresiOlustur.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariIrsaliyeYerineGecer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // The two GL code fields are not simply shown here. `CariMuhasebeHesKontrolleri`
                // shows exactly one of them, based on the GL code type radio group.
                CariMuhasebeHesKontrolleri();
                locMusteriMuhKodTipi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariParaBirimi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariYetkiKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariOzelKod3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariOzelKod2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariOzelKod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locCariTicIslemGrb.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMusteriNo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locMusteriBasKod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                locTorbaCariSevkiyatAdresi.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                locTorbaCariKodu.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            }
        }
        /// <summary>
        /// Shows exactly one of the two GL code fields. For example, an EditValue that
        /// `ObjToBoolean` reads as true shows the prefix field and hides the fixed-code field;
        /// false does the opposite.
        /// </summary>
        private void CariMuhasebeHesKontrolleri()
        {
            locMuhHesKodBas.Visibility = ObjToBoolean(rbgCustomerGlCodeType.EditValue) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            locMuhHesapKod.Visibility = ObjToBoolean(rbgCustomerGlCodeType.EditValue) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        /// <summary>
        /// True shows the date filter hint and false hides it.
        /// </summary>
        private void OrderDateFilter(bool durum)
        {
            if (durum)
                locDateFilterInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else
                locDateFilterInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void ChckTorbaCari_CheckedChanged(object sender, EventArgs e)
        {
            CariKontrolleri();
        }

        private void RbgCustomerGlCodeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CariMuhasebeHesKontrolleri();
        }
        /// <summary>
        /// When the firm changes, the lookups and `AmbarSirasiList` are reloaded before
        /// `MatchWhTransferInOrder` runs, so that call sees the new firm's warehouses.
        /// </summary>
        private void LeLogoFirm_EditValueChanged(object sender, EventArgs e)
        {
            GetLookupEditValues();
            GetWarehouses();

            MatchWhTransferInOrder();
        }

        /// <summary>
        /// Loads the selected firm's warehouses from the Logo database into `AmbarSirasiList`. With
        /// no firm selected, or a firm id with no `SMFirms` row, it returns and the previous list
        /// stays in place.
        /// </summary>
        private void GetWarehouses()
        {
            try
            {
                if (leLogoFirm.EditValue == null) return;
                int firmId = ObjToInt(leLogoFirm.EditValue);
                using DbModel db = new DbModel();
                SMFirm firm = db.SMFirms.FirstOrDefault(p => p.Id == firmId);
                if (firm != null)
                {
                    // The database name is wrapped in brackets with each ']' doubled, so for
                    // example "a]b" becomes "[a]]b]" and stays one identifier. The firm number is
                    // passed as the `{0}` parameter, and every row starts with `ROW_NUMBER` 0 and
                    // `ACTIVE` false.
                    string query = "SELECT LOGICALREF, ROW_NUMBER=0, NR, NAME, CONVERT(bit,0) AS ACTIVE FROM [" + LogoDbName?.Replace("]", "]]") + "]..L_CAPIWHOUSE WHERE FIRMNR={0}";
                    AmbarSirasiList = db.Database.SqlQuery<AmbarSirasi>(query, firm.Logo_CompanyNr).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box and is not rethrown. `AmbarSirasiList`
                // keeps its previous value, because the assignment is reached only after the query
                // succeeds.
                XtraMessageBox.Show("Ambar bilgileri getirilirken hata oluştu.\n" + ex.Message, "Hata");
            }
        }


    }
}
