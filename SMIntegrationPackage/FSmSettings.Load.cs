/*
 * Loads the stored store settings and virtual-store record into this settings form's controls, and
 * maps edited values back. On load, the active firms are read first, then a fixed sequence of
 * Get…Settings methods copies fields from _SmSetting and _SmSanalMagaza into editors, with
 * loadEvent raised for the whole sequence. GetLookupEditValues fills the firm-dependent lookups
 * from the Logo database for whichever firm leLogoFirm holds. GetSelectedValue turns combo text
 * back into enum values by their descriptions. EslestirmeLoad turns stored match rows into checked
 * items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IntegrationLib;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.Utils;
using SMIntegrationPackage.Properties;
using System.Data.Entity;
using static IntegrationLib.Helper;

namespace SMIntegrationPackage
{
    public partial class FSmSettings : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Each branch first writes a default and then overwrites it with the enum member whose
        /// description equals the selected text. With no selection the comparison is against null
        /// and fails, so the default stays; for example, an empty cmbParaBirimiGenel leaves USD. If
        /// two members shared a description, the later one in enum order would win. Passing any
        /// other combo changes nothing.
        /// </summary>
        private void GetSelectedValue(ComboBoxEdit cmb)
        {
            if (cmb == cmbParaBirimiGenel)
            {
                _SmSetting.ParaBirimiGenel = ParaBirimiGenel.USD;
                foreach (ParaBirimiGenel item in Enum.GetValues(typeof(ParaBirimiGenel)))
                    if (item.GetDescription() == cmb.SelectedItem?.ToString())
                        _SmSetting.ParaBirimiGenel = item;
            }
            if (cmb == cmbParaBirimiSatir)
            {
                _SmSetting.ParaBirimiSatir = ParaBirimiSatir.GenelParaBirimi;
                foreach (ParaBirimiSatir item in Enum.GetValues(typeof(ParaBirimiSatir)))
                    if (item.GetDescription() == cmb.SelectedItem?.ToString())
                        _SmSetting.ParaBirimiSatir = item;
            }
            if (cmb == cmbOrderStatus)
            {
                _SmSetting.OrderStatus = OrderStatus.Confirmed;
                foreach (OrderStatus item in Enum.GetValues(typeof(OrderStatus)))
                    if (item.GetDescription() == cmb.SelectedItem?.ToString())
                        _SmSetting.OrderStatus = item;
            }
        }

        /// <summary>
        /// Any failure while fetching the store's image is logged at fatal level, and the bundled
        /// resource image is shown instead, so the picture box is never left without an image after
        /// an error.
        /// </summary>
        void GetImage()
        {
            try
            {
                pictureEdit1.Image = Program.getStoreImage(_SmSanalMagaza.StoreName);
            }
            catch (Exception ex)
            {
                AddLogger.Fatal("Mağaza logosu getirme hatası: " + ex.Message);
                pictureEdit1.Image = Resource1.mivoria;
            }
        }

        /// <summary>
        /// loadEvent stays true while the settings are copied into the controls and is cleared only
        /// after the last loader returns. GetLogoFirms must run before GetLogoTransferSettings,
        /// because leLogoFirm.EditValue is set to a firm Id that can only resolve against an
        /// already bound data source.
        /// </summary>
        private void FSmSettings_Load(object sender, EventArgs e)
        {
            loadEvent = true;
            // Repaints the form before the database reads that follow, so it is drawn while they
            // run.
            this.Refresh();
            GetLogoFirms();
            GetStoreSettings();
            GetLogoTransferSettings();
            GetLogoCustomerSettings();
            GetLogoEInvoiceSettings();
            GetLogoMatchFieldsSettings();
            GetLogoPaymentSettings();
            GetLogoItemSettings();
            GetLogoVirmanSettings();
            loadEvent = false;
        }

        private void GetLogoFirms()
        {
            using DbModel dbModel = new DbModel();
            // Only firms whose Status is Aktif are offered. ToList materialises the rows before
            // the using block disposes the context.
            leLogoFirm.Properties.DataSource = dbModel.SMFirms.Where(p => p.Status == AktifPasif.Aktif).ToList();
        }

        /// <summary>
        /// Reads the firm chosen in leLogoFirm and fills every firm-dependent lookup from the Logo
        /// database. When no firm matches the Id, no query runs and the existing data sources stay
        /// as they were.
        /// </summary>
        private void GetLookupEditValues()
        {
            try
            {
                // ObjToInt converts the lookup's boxed value to the firm Id used in the search
                // below.
                int firmId = ObjToInt(leLogoFirm.EditValue);
                using DbModel dbModel = new DbModel();
                SMFirm firm = dbModel.SMFirms.FirstOrDefault(p => p.Id == firmId);
                if (firm != null)
                {
                    try
                    {
                        // A wait form is shown only once a firm is found. The finally block below
                        // closes it whether the queries succeed or fail.
                        SplashScreenManager.ShowForm(this, typeof(WaitForm1), true, true, false);

                        // The customer-card table name carries the company number padded to three
                        // digits, so company 5 gives LG_005_CLCARD. The other queries filter by
                        // FIRMNR with the unpadded number.
                        string CarilerLogo = @"SELECT LOGICALREF, CODE, DEFINITION_ FROM [" + Helper.LogoDbName + "]..LG_" + firm.Logo_CompanyNr.ToString().PadLeft(3, '0') + "_CLCARD WHERE ACTIVE=0";
                        string SectionLogo = @"SELECT NR,NAME FROM [" + Helper.LogoDbName + "]..L_CAPIDIV WHERE FIRMNR=" + firm.Logo_CompanyNr.ToString();
                        string DepartmentLogo = @"SELECT NR,NAME FROM [" + Helper.LogoDbName + "]..L_CAPIDEPT WHERE FIRMNR=" + firm.Logo_CompanyNr.ToString();
                        string FactoryLogo = @"SELECT NR,NAME FROM [" + Helper.LogoDbName + "]..L_CAPIFACTORY WHERE FIRMNR=" + firm.Logo_CompanyNr.ToString();
                        string WarehouseLogo = @"SELECT NR,NAME FROM [" + Helper.LogoDbName + "]..L_CAPIWHOUSE WHERE FIRMNR=" + firm.Logo_CompanyNr.ToString();
                        string MalzemeBirimLogo = @"SELECT CODE, NAME FROM [" + Helper.LogoDbName + "].." + cLogoUtils.TableNameWithFirm(firm.Logo_CompanyNr.ToString(),"UNITSETF");

                        List<LogoCari> cariler = dbModel.Database.SqlQuery<LogoCari>(CarilerLogo).ToList();

                        // One customer list feeds both lookups, so they offer the same rows.
                        leVirmanCari.Properties.DataSource = leTorbaCari.Properties.DataSource = cariler;

                        // The same workplace list also backs the transfer workplace lookup in the
                        // other settings group.
                        leWorkPlace.Properties.DataSource = leVirmanWorkPlace.Properties.DataSource = dbModel.Database.SqlQuery<LogoClass>(SectionLogo).ToList();

                        leSection.Properties.DataSource = dbModel.Database.SqlQuery<LogoClass>(DepartmentLogo).ToList();

                        leFactory.Properties.DataSource = dbModel.Database.SqlQuery<LogoClass>(FactoryLogo).ToList();

                        leWarehouse.Properties.DataSource = dbModel.Database.SqlQuery<LogoClass>(WarehouseLogo).ToList();

                        leMalzemeBirimi.Properties.DataSource = dbModel.Database.SqlQuery<LogoClass>(MalzemeBirimLogo).ToList();
                    }
                    catch (Exception ex)
                    {
                        // A query failure is reported in a message box, and any lookups filled
                        // before the failure keep their new data.
                        DevExpress.XtraEditors.XtraMessageBox.Show("Firmaya bağlı bilgiler getirilirken hata oluştu.\n" + ex.Message, "Hata");
                    }
                    finally
                    {
                        SplashScreenManager.CloseForm(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches errors raised before the wait form opens, such as a failed Id conversion
                // or firm lookup.
                DevExpress.XtraEditors.XtraMessageBox.Show("Firmaya bağlı değerler getirilirken hata oluştu.\n" + ex.Message, "Hata");
            }
        }

        /// <summary>
        /// Copies the store's identity, the paging limit, the date filter and the two stop switches
        /// into their editors.
        /// </summary>
        private void GetStoreSettings()
        {
            lblStoreName.Text = _SmSanalMagaza.StoreName;
            txtStoreDesc.Text = _SmSanalMagaza.SanalMagazaAciklamasi;
            txtStoreUrl.Text = _SmSanalMagaza.SanalMagazaUrl;

            txtLimit.Text = _SmSetting.Limit.ToString();
            deDateFilter.EditValue = _SmSetting.SmDateFilter;

            chckStopGetOrdersFromWeb.Checked = _SmSetting.StopGetOrdersFromWeb;
            chckStopTransferProcesses.Checked = _SmSetting.StopTransferProcesses;
        }

        private void GetLogoTransferSettings()
        {
            using DbModel dbModel = new DbModel();
            // When the stored FirmaId matches no firm, leLogoFirm keeps whatever value it already
            // had.
            SMFirm firm = dbModel.SMFirms.FirstOrDefault(p => p.Id == _SmSetting.FirmaId);
            if (firm != null)
            {
                leLogoFirm.EditValue = firm.Id;
            }
            // Stored integers are used directly as positions here and in the other SelectedIndex
            // assignments, so they must follow the items' order in each combo.
            cmbTransferType.SelectedIndex = _SmSetting.LOGO_POST_TYPE;

            txtSrvPayCode.Text = _SmSetting.SRVPAY_PRICE_CODE;
            txtSrvCode.Text = _SmSetting.SRVCARD_CODE;

            rbSrvPayCodeType.EditValue = _SmSetting.SRVPAY_CART_TYPE;
            rbSrvCodeType.EditValue = _SmSetting.SRV_CART_TYPE;
            rbVadeFarkTuru.EditValue = _SmSetting.VadeFarkiTuru;

            // These lookups resolve against the lists filled by GetLookupEditValues. A value is
            // matched only when its list has already been bound.
            leWorkPlace.EditValue = _SmSetting.Workplace;
            leSection.EditValue = _SmSetting.Section;
            leFactory.EditValue = _SmSetting.Factory;
            leWarehouse.EditValue = _SmSetting.Warehouse;
            txtShpAgnCode.Text = _SmSetting.TasiyiciKodu;

            chckDiscountLines.Checked = _SmSetting.INDIRIM_SATIRLARI_AKTAR;
            chckTransferDate.Checked = _SmSetting.ORDER_DATE_ISNOW;

            txtTrandingGroup.Text = _SmSetting.TRADINGGRP;
            txtSpeCode.Text = _SmSetting.SPECODE;
            txtDocNo.Text = _SmSetting.DOCODE;
            txtCyphCode.Text = _SmSetting.CYPHCODE;
            txtPayPlan.Text = _SmSetting.OdemePlani;
            txtSalesman.Text = _SmSetting.SALESMAN_CODE;
            txtVadeFarkKod.Text = _SmSetting.VadeFarkiKodu;

            // Only an INVOICETYPE of 8 selects the second radio item. Every other stored value
            // selects the first.
            rbINVOICETYPE.SelectedIndex = _SmSetting.INVOICETYPE == 8 ? 1 : 0;
            SetSelectedValue(_SmSetting.OrderStatus);
            SetSelectedValue(_SmSetting.ParaBirimiGenel);
            SetSelectedValue(_SmSetting.ParaBirimiSatir);
            cmbTransactionCurr.SelectedIndex = _SmSetting.TRANSACTION_CURR;
            chckOrderlineReserved.Checked = _SmSetting.OrderLineReserved;
            chckRaporlamaDovizi.Checked = _SmSetting.RC_RATE;
            // A radio group compares EditValue with its items' values, so the boxed type matters.
            // The stored value is passed as a short.
            rgItemUnitSet.EditValue = (short)_SmSetting.ItemUnitSet;
        }

        private void GetLogoCustomerSettings()
        {
            chckTorbaCariStatus.Checked = _SmSetting.LogoTorbaCariStatus;
            leTorbaCari.EditValue = _SmSetting.LogoTorbaCariCode;
            cmbTorbaCariSevkAdresi.SelectedIndex = _SmSetting.SHIPINFO_TYPE;

            txtCustStartCode.Text = _SmSetting.CUSTOMERSTARTCODE;
            txtCustNo.Text = _SmSetting.CUSTOMERCODENEXTNUMBER;
            txtCustTradingGroup.Text = _SmSetting.CUSTOMER_TRADINGGRP;
            txtCustSpeCode.Text = _SmSetting.C_SPECODE;
            txtCustSpeCode2.Text = _SmSetting.C_SPECODE2;
            txtCustSpeCode3.Text = _SmSetting.C_SPECODE3;
            txtCustCyphCode.Text = _SmSetting.C_CYPHCODE;
            cmbCustCurr.SelectedIndex = _SmSetting.C_CURR;
            rbgCustomerGlCodeType.EditValue = _SmSetting.GL_CODE_TYPE;
            txtGlCode.Text = _SmSetting.GL_CODE;
            txtGlCodeStart.Text = _SmSetting.GL_CODE_START;
            chckCustInsteadOfDisp.Checked = _SmSetting.C_INSTEAD_OF_DISPATCH;
            chckSevkAdresiOlustur.Checked = _SmSetting.SevkAdresiOlustur;

            chckCustomerMatch.Checked = _SmSetting.CUSTOMER_MATCH;
            EXTACCESSFLAGS = _SmSetting.EXTACCESSFLAGS;
            // The stored value acts as two bits: 1 ticks the first box, 2 ticks the second, and 3
            // ticks both. Any other value clears both. In cases 1 and 2 the other box is left as
            // it was, not cleared.
            switch (_SmSetting.EXTACCESSFLAGS)
            {
                case 1:
                    chckCustExtFlag1.Checked = true;
                    break;
                case 2:
                    chckCustExtFlag2.Checked = true;
                    break;
                case 3:
                    chckCustExtFlag2.Checked = true;
                    chckCustExtFlag1.Checked = true;
                    break;
                default:
                    chckCustExtFlag2.Checked = false;
                    chckCustExtFlag1.Checked = false;
                    break;
            }
            // The boxes' change events above may have counted themselves; the stored value stands.
            EXTACCESSFLAGS = _SmSetting.EXTACCESSFLAGS;

            // Both checks run only after every customer field, including the flag boxes and the
            // match box, holds its stored value.
            CheckCustomerMatchStatus();

            CariMuhasebeHesKontrolleri();
        }

        /// <summary>
        /// Copies the e-invoice and e-archive options. The send mode, payment type, archive type
        /// and scenario are restored by position in their combos.
        /// </summary>
        private void GetLogoEInvoiceSettings()
        {
            chckLogoPostOrderDetails.Checked = _SmSetting.LOGO_ORDER_POST_DETAIL;
            cmbGonderimSekli.SelectedIndex = _SmSetting.EARCHIVE_SEND_MODE;
            cmbOdemeSekli.SelectedIndex = _SmSetting.OdemeSekli;
            txtOdemeAracisi.Text = _SmSetting.OdemeAracısı;
            chckInsteadOfDispatch.Checked = _SmSetting.IrsaliyeYerineGecer;
            txtWebAdresi.Text = _SmSetting.WebAdresi;
            cmbEArsivTipi.SelectedIndex = _SmSetting.eArsivTipi;
            txtVATEXCEPT_CODE.Text = _SmSetting.VATEXCEPT_CODE;
            chckEarchiveInternetInvoice.Checked = _SmSetting.EARSIVTYPE;
            cmbEFaturaSenaryo.SelectedIndex = _SmSetting.PROFILE_ID;
            chckISPERCURR.Checked = _SmSetting.ISPERCURR;
        }

        private void GetLogoMatchFieldsSettings()
        {
            using DbModel dbModel = new DbModel();
            // The parameter rows are kept in the field, and that same list is bound to the grid,
            // so the grid and the field show the same objects.
            ITEXTParameters = dbModel.SMITEXTParameters.Where(p => p.SanalMagazaId == _SmSanalMagaza.Id).ToList();
            gcIText.DataSource = ITEXTParameters;

            List<SMSanalMagazaEslestirme> eslestirmes = dbModel.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == _SmSanalMagaza.Id).ToList();
            // Each stored match row ticks items in one of the checked combos, so rows of the same
            // type add up.
            foreach (var item in eslestirmes)
                EslestirmeLoad(item);

            chckWarehouseTransferInOrder.Checked = _SmSetting.AmbarSirasiKontrolu;
            // Runs only after the warehouse-order box has been set from the stored value.
            MatchWhTransferInOrder();
        }

        /// <summary>
        /// Restores the card-posting switch and the payment-plan code for each payment method.
        /// </summary>
        private void GetLogoPaymentSettings()
        {
            chckCreditCartTransfer.Checked = _SmSetting.CreditCart_Post;
            txtPayPlanHavale.Text = _SmSetting.PayPlanHavale;
            txtPayPlanKapidaOdeme.Text = _SmSetting.PayPlanKapidaOdeme;
            txtPayPlanKrediKarti.Text = _SmSetting.PayPlanKrediKarti;
        }

        private void GetLogoItemSettings()
        {
            chckMalzemeOlustur.Checked = _SmSetting.MalzemeOlustur;
            // The unit-set lookup resolves only against the list that GetLookupEditValues loads
            // for the chosen firm.
            leMalzemeBirimi.EditValue = _SmSetting.MalzemeBirimSeti;
            txtMalzemeOzelKod1.Text = _SmSetting.MalzemeozelKod1;
            txtMalzemeOzelKod2.Text = _SmSetting.MalzemeozelKod2;
            txtMalzemeOzelKod3.Text = _SmSetting.MalzemeozelKod3;
            txtMalzemeOzelKod4.Text = _SmSetting.MalzemeozelKod4;
            txtMalzemeOzelKod5.Text = _SmSetting.MalzemeozelKod5;
            txtMalzemeYetkiKodu.Text = _SmSetting.MalzemeYetkiKodu;
        }

        private void GetLogoVirmanSettings()
        {
            // Both lookups share the customer and workplace lists filled in GetLookupEditValues
            // for the chosen firm.
            leVirmanCari.EditValue = _SmSetting.VirmanCustomerCode;
            leVirmanWorkPlace.EditValue = _SmSetting.VirmanIsyeri;
            txtVirmanCyphCode.Text = _SmSetting.VirmanYetkiKodu;
        }

        /// <summary>
        /// Picks the checked combo by the row's TYPE_ and ticks every item whose integer Value
        /// equals ESLESTIRMEALAN. Nothing is unticked here, so earlier ticks remain. A TYPE_
        /// without a case changes nothing.
        /// </summary>
        private void EslestirmeLoad(SMSanalMagazaEslestirme eslestirme)
        {
            switch (eslestirme.TYPE_)
            {
                case EslestirmeTipi.Document_No:

                    // The items are copied with ToList, and the loop runs over that copy while it
                    // changes item states.
                    foreach (var item in cmbChckDocNo.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                            item.CheckState = CheckState.Checked;
                    break;

                case EslestirmeTipi.Document_Track_No:

                    foreach (var item in cmbChckDocTrackNo.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                            item.CheckState = CheckState.Checked;
                    break;

                // The four Notes cases also keep the row's Etiket in the ticked item's Tag, so the
                // label travels with the item.
                case EslestirmeTipi.Notes1:

                    foreach (var item in cmbChckNotes1.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                        {
                            item.CheckState = CheckState.Checked;
                            item.Tag = eslestirme.Etiket;
                        }
                    break;

                case EslestirmeTipi.Notes2:

                    foreach (var item in cmbChckNotes2.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                        {
                            item.CheckState = CheckState.Checked;
                            item.Tag = eslestirme.Etiket;
                        }
                    break;

                case EslestirmeTipi.Notes3:

                    foreach (var item in cmbChckNotes3.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                        {
                            item.CheckState = CheckState.Checked;
                            item.Tag = eslestirme.Etiket;
                        }
                    break;

                case EslestirmeTipi.Notes4:

                    foreach (var item in cmbChckNotes4.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                        {
                            item.CheckState = CheckState.Checked;
                            item.Tag = eslestirme.Etiket;
                        }
                    break;

                // Package, transfer-description and second-title matches tick items the same way
                // but store no label.
                case EslestirmeTipi.Package_No:

                    foreach (var item in cmbChckPackageNo.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                            item.CheckState = CheckState.Checked;
                    break;

                case EslestirmeTipi.VirmanAciklama:

                    foreach (var item in cmbChckVirmanDefinition.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                            item.CheckState = CheckState.Checked;
                    break;

                case EslestirmeTipi.CariUnvan2:

                    foreach (var item in cmbChckCariUnvan2.Properties.Items.ToList())
                        if ((int)item.Value == (int)eslestirme.ESLESTIRMEALAN)
                            item.CheckState = CheckState.Checked;
                    break;
            }
        }
    }
}
