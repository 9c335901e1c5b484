/*
 * Builds the settings dialog for one SMSanalMagaza and its SMSanalMagazaSetting, as DevExpress
 * backstage tabs whose editors are declared below and created by InitializeComponent. The
 * constructor works in a fixed order: it creates the controls, fills the transfer-type list,
 * stores both arguments, puts the store name in the title, calls GetImage, opens the first tab,
 * and then fills the matching-field, currency and order-status lists from enums. The checked
 * combos hold each enum member's int value with its description as text. The currency and
 * order-status combos hold only description strings. For that reason the SetSelectedValue
 * overloads find an entry by comparing description text, and they need the lists to be filled
 * first.
 */
using DevExpress.XtraBars.Alerter;
using IntegrationLib;
using static IntegrationLib.Helper;
using System;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using Helper = IntegrationLib.Helper;

namespace SMIntegrationPackage {
    public partial class FSmSettings : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// Holds the store argument given to the constructor. Its StoreName is read once, to build
        /// the window title.
        /// </summary>
        SMSanalMagaza _SmSanalMagaza;
        /// <summary>
        /// Holds the settings argument given to the constructor. It is assigned after the store
        /// field and before the title is built.
        /// </summary>
        SMSanalMagazaSetting _SmSetting;

        /// <summary>
        /// Backstage view that serves as the form's tab container. The tab items and client
        /// controls declared after it are its entries and pages. The constructor selects
        /// backstageViewTabItem1 on it, so the dialog opens on that tab whatever the designer left
        /// selected.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl2;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl3;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl4;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem1;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem2;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem3;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem4;
        /// <summary>
        /// A button item in the backstage list. Unlike the tab items, it is a command entry rather
        /// than a tab with its own client page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem btnSaveAndClose;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator3;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator4;
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraEditors.TextEdit txtStoreDesc;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit deDateFilter;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtStoreUrl;
        private DevExpress.XtraLayout.LayoutControlItem item1;
        private DevExpress.XtraLayout.LayoutControlItem locDateFilterInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.LabelControl lblStoreName;
        private DevExpress.XtraEditors.TextEdit txtLimit;
        private DevExpress.XtraLayout.LayoutControlItem item2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl5;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem5;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTorbaCariSevkAdresi;
        private DevExpress.XtraEditors.CheckEdit chckTorbaCariStatus;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txtCustStartCode;
        private DevExpress.XtraEditors.TextEdit txtCustNo;
        private DevExpress.XtraEditors.TextEdit txtCustTradingGroup;
        private DevExpress.XtraEditors.TextEdit txtCustSpeCode;
        private DevExpress.XtraEditors.TextEdit txtCustSpeCode2;
        private DevExpress.XtraEditors.TextEdit txtCustSpeCode3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem locTorbaCariKodu;
        private DevExpress.XtraLayout.LayoutControlItem locTorbaCariSevkiyatAdresi;
        private DevExpress.XtraLayout.LayoutControlItem locMusteriBasKod;
        private DevExpress.XtraLayout.LayoutControlItem locMusteriNo;
        private DevExpress.XtraLayout.LayoutControlItem locCariTicIslemGrb;
        private DevExpress.XtraLayout.LayoutControlItem locCariOzelKod;
        private DevExpress.XtraLayout.LayoutControlItem locCariOzelKod2;
        private DevExpress.XtraLayout.LayoutControlItem locCariOzelKod3;
        /// <summary>
        /// Unlike the other combo lists, its items are the LogoPostType enum values themselves,
        /// added in the constructor, not description strings. Each entry displays through the
        /// value's ToString, and a selected item can be cast back to LogoPostType without any text
        /// matching.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbTransferType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.TextEdit txtSrvPayCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.RadioGroup rbSrvCodeType;
        private DevExpress.XtraEditors.RadioGroup rbSrvPayCodeType;
        private DevExpress.XtraEditors.TextEdit txtSrvCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.LookUpEdit leWorkPlace;
        private DevExpress.XtraEditors.LookUpEdit leSection;
        private DevExpress.XtraEditors.LookUpEdit leFactory;
        private DevExpress.XtraEditors.LookUpEdit leWarehouse;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.TextEdit txtTrandingGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraEditors.TextEdit txtDocNo;
        private DevExpress.XtraEditors.TextEdit txtSpeCode;
        private DevExpress.XtraEditors.TextEdit txtCyphCode;
        private DevExpress.XtraEditors.TextEdit txtPayPlan;
        private DevExpress.XtraEditors.TextEdit txtSalesman;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraEditors.CheckEdit chckDiscountLines;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraEditors.TextEdit txtShpAgnCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraEditors.CheckEdit chckTransferDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraEditors.RadioGroup rbgCustomerGlCodeType;
        private DevExpress.XtraEditors.TextEdit txtCustCyphCode;
        private DevExpress.XtraEditors.TextEdit txtGlCode;
        private DevExpress.XtraLayout.LayoutControlItem locCariYetkiKodu;
        private DevExpress.XtraLayout.LayoutControlItem locMuhHesapKod;
        private DevExpress.XtraLayout.LayoutControlItem locMusteriMuhKodTipi;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCustCurr;
        private DevExpress.XtraLayout.LayoutControlItem locCariParaBirimi;
        private DevExpress.XtraEditors.CheckEdit chckCustInsteadOfDisp;
        private DevExpress.XtraLayout.LayoutControlItem locCariIrsaliyeYerineGecer;
        private DevExpress.XtraEditors.TextEdit txtGlCodeStart;
        private DevExpress.XtraLayout.LayoutControlItem locMuhHesKodBas;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraEditors.LookUpEdit leLogoFirm;
        private DevExpress.XtraEditors.LookUpEdit leTorbaCari;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraEditors.ComboBoxEdit cmbGonderimSekli;
        private DevExpress.XtraLayout.LayoutControlItem locGonderimSekli;
        private DevExpress.XtraEditors.CheckEdit chckInsteadOfDispatch;
        private DevExpress.XtraLayout.LayoutControlItem locInsteadOfDispatch;
        private DevExpress.XtraEditors.ComboBoxEdit cmbOdemeSekli;
        private DevExpress.XtraLayout.LayoutControlItem locOdemeSekli;
        private DevExpress.XtraEditors.CheckEdit chckEarchiveInternetInvoice;
        private DevExpress.XtraLayout.LayoutControlItem locEarchiveInternetInvoice;
        private DevExpress.XtraEditors.TextEdit txtOdemeAracisi;
        private DevExpress.XtraEditors.TextEdit txtWebAdresi;
        private DevExpress.XtraLayout.LayoutControlItem locOdemeAracisi;
        private DevExpress.XtraLayout.LayoutControlItem locWebAdresi;
        private DevExpress.XtraEditors.ComboBoxEdit cmbEArsivTipi;
        private DevExpress.XtraLayout.LayoutControlItem locEArsivTipi;
        private DevExpress.XtraEditors.TextEdit txtVATEXCEPT_CODE;
        private DevExpress.XtraLayout.LayoutControlItem locVATEXCEPT_CODE;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraGrid.GridControl gcIText;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIText;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        /// <summary>
        /// One of eight checked combos that LoadMatchParameters fills with the same item set. The
        /// others are CariUnvan2, Notes1 to Notes4, DocTrackNo and PackageNo. The set is every
        /// EslestirmeAlani member except TorbaModel and TorbaRenk, each with its int value as the
        /// item value.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckDocNo;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckNotes1;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckNotes2;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckNotes3;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckNotes4;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckDocTrackNo;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckPackageNo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.CheckEdit chckWarehouseTransferInOrder;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
        private DevExpress.XtraEditors.CheckEdit chckSevkAdresiOlustur;
        private DevExpress.XtraLayout.LayoutControlItem locCariSevkiyatAdresiOlustur;
        private DevExpress.XtraGrid.GridControl gcWhTransferInOrder;
        private DevExpress.XtraGrid.Views.Grid.GridView gvWhTransferInOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraLayout.LayoutControlItem locWhTransferInOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        /// <summary>
        /// A repository spin editor is an editor definition that grid columns can use for in-place
        /// editing. It is not a control placed on the form by itself.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riUpDown;
        /// <summary>
        /// Backstage separators only divide the item list visually; they carry no setting of their
        /// own.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator1;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator2;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator3;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator4;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator5;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator6;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl6;
        private DevExpress.XtraLayout.LayoutControl layoutControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit txtPayPlanHavale;
        private DevExpress.XtraEditors.TextEdit txtPayPlanKapidaOdeme;
        private DevExpress.XtraEditors.TextEdit txtPayPlanKrediKarti;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem6;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator7;
        /// <summary>
        /// Holds OrderStatus description strings added by LoadOrderStatuses.
        /// SetSelectedValue(OrderStatus) picks an entry by comparing text, because no enum value is
        /// stored with the items.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbOrderStatus;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
        private DevExpress.XtraEditors.CheckEdit chckOrderlineReserved;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
        private DevExpress.XtraEditors.CheckEdit chckRaporlamaDovizi;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
        /// <summary>
        /// Both currency combos hold bare description strings from LoadCurselValues, and each has
        /// its own SetSelectedValue overload. A ParaBirimiGenel value is only ever compared against
        /// this list, and a ParaBirimiSatir value only against the next one.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbParaBirimiGenel;
        private DevExpress.XtraEditors.ComboBoxEdit cmbParaBirimiSatir;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem62;
        private DevExpress.XtraEditors.CheckEdit chckCreditCartTransfer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraGrid.GridControl gcBanks;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBanks;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
        private DevExpress.XtraLayout.LayoutControlItem locBanks;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl7;
        private DevExpress.XtraLayout.LayoutControl layoutControl7;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.CheckEdit chckMalzemeOlustur;
        private DevExpress.XtraEditors.TextEdit txtMalzemeOzelKod1;
        private DevExpress.XtraEditors.TextEdit txtMalzemeOzelKod2;
        private DevExpress.XtraEditors.TextEdit txtMalzemeOzelKod3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeOzelKod1;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeOzelKod2;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeOzelKod3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem7;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator8;
        private DevExpress.XtraEditors.LookUpEdit leMalzemeBirimi;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeBirimi;
        private DevExpress.XtraEditors.TextEdit txtMalzemeOzelKod4;
        private DevExpress.XtraEditors.TextEdit txtMalzemeOzelKod5;
        private DevExpress.XtraEditors.TextEdit txtMalzemeYetkiKodu;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeOzelKod4;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeOzelKod5;
        private DevExpress.XtraLayout.LayoutControlItem locMalzemeYetkiKodu;
        private DevExpress.XtraEditors.CheckEdit chckLogoPostOrderDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem24;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem26;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem27;
        private DevExpress.XtraEditors.RadioGroup rgItemUnitSet;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl8;
        private DevExpress.XtraLayout.LayoutControl layoutControl8;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtVirmanCyphCode;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem30;
        private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem8;
        private DevExpress.XtraEditors.LookUpEdit leVirmanCari;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator9;
        private DevExpress.XtraEditors.LookUpEdit leVirmanWorkPlace;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        /// <summary>
        /// The only matching list that receives every EslestirmeAlani member, TorbaModel and
        /// TorbaRenk included. The eight other checked combos never get those two.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckVirmanDefinition;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem25;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTransactionCurr;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraEditors.CheckEdit chckCustomerMatch;
        private DevExpress.XtraLayout.LayoutControlItem locCustomerMatch;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraLayout.LayoutControlItem locCustomerMatchInfo;
        private DevExpress.XtraEditors.CheckEdit chckStopGetOrdersFromWeb;
        private DevExpress.XtraEditors.CheckEdit chckStopTransferProcesses;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
        private DevExpress.XtraEditors.ComboBoxEdit cmbEFaturaSenaryo;
        private DevExpress.XtraLayout.LayoutControlItem locEFaturaSenaryo;
        /// <summary>
        /// Gets the same items as cmbChckDocNo from LoadMatchParameters: int values as item values
        /// and descriptions as display text.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbChckCariUnvan2;
        private DevExpress.XtraLayout.LayoutControlItem locCariUnvan2;
        private DevExpress.XtraEditors.CheckEdit chckCustExtFlag1;
        private DevExpress.XtraEditors.CheckEdit chckCustExtFlag2;
        private DevExpress.XtraLayout.LayoutControlItem locCustomerMatch1;
        private DevExpress.XtraLayout.LayoutControlItem locCustomerMatch2;
        private DevExpress.XtraEditors.CheckEdit chckISPERCURR;
        private DevExpress.XtraLayout.LayoutControlItem locISPERCURR;
        private DevExpress.XtraEditors.RadioGroup rbVadeFarkTuru;
        private DevExpress.XtraEditors.TextEdit txtVadeFarkKod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem63;
        private DevExpress.XtraEditors.RadioGroup rbINVOICETYPE;
        private DevExpress.XtraLayout.LayoutControlItem locINVOICETYPE;

        /// <summary>
        /// Both lists are created together with the form. Code that reads them before anything is
        /// added sees zero items rather than null.
        /// </summary>
        List<Helper.AmbarSirasi> AmbarSirasiList = new List<Helper.AmbarSirasi>();
        List<SMITEXTParameters> ITEXTParameters = new List<SMITEXTParameters>();
        /// <summary>
        /// Starts at zero. The constructor does not set it, nor the flag below, which starts false.
        /// </summary>
        int EXTACCESSFLAGS = 0;
        bool loadEvent = false;
        /// <summary>
        /// In the usual WinForms designer pattern, this container collects components so they can
        /// be disposed with the form. It stays null unless the designer code assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FSmSettings(SMSanalMagaza SmSanalMagaza, SMSanalMagazaSetting SmSetting) {
            // Must run first, because every control used on the following lines is created here.
            // Touching cmbTransferType before this call would throw a NullReferenceException.
            InitializeComponent();
            // GetEnumValues returns the LogoPostType members as an Array sorted by underlying
            // value, and AddRange appends them as boxed enum values. The list is not cleared
            // first, so the items depend on this running once per form.
            cmbTransferType.Properties.Items.AddRange(typeof(Helper.LogoPostType).GetEnumValues());

            _SmSanalMagaza = SmSanalMagaza;
            _SmSetting = SmSetting;
            // Reads StoreName straight off the argument, so a null SmSanalMagaza throws here,
            // after both fields are already assigned. A null StoreName is treated as empty by
            // string concatenation, so the title is then just the prefix "Mağaza Ayarları - ".
            this.Text = "Mağaza Ayarları - " + SmSanalMagaza.StoreName;
            GetImage();
            // Selecting the tab in code makes the starting page independent of whatever tab was
            // selected at design time.
            backstageViewControl1.SelectedTab = backstageViewTabItem1;
            // The three list fills come last and must precede any SetSelectedValue call. Those
            // overloads only choose among items already in a list; run on an empty list, they
            // would match nothing and leave the selection unchanged.
            LoadMatchParameters();
            LoadCurselValues();
            LoadOrderStatuses();
        }

       
       
        /// <summary>
        /// Spreads the EslestirmeAlani members over nine checked combos. TorbaModel and TorbaRenk
        /// go only to cmbChckVirmanDefinition; every other member goes to all nine. The effect is
        /// that the transfer-definition list offers the full set, while the document, note,
        /// tracking, package and title lists offer everything except those two.
        /// </summary>
        void LoadMatchParameters() {
            // Enum.GetValues returns the members sorted by underlying value, so every list shows
            // its items in that order. For a member list of X, TorbaModel, Y, the
            // transfer-definition list shows X, TorbaModel, Y, while cmbChckDocNo shows X, Y.
            foreach (EslestirmeAlani p in Enum.GetValues(typeof(EslestirmeAlani))) {
                // TorbaModel takes this branch and is added only to the transfer-definition list,
                // then the loop moves on to the next member.
                if (p == EslestirmeAlani.TorbaModel) {
                    cmbChckVirmanDefinition.Properties.Items.Add((int)p, p.GetDescription());

                } else if (p == EslestirmeAlani.TorbaRenk) {
                    // TorbaRenk is handled like TorbaModel: it goes only into the
                    // transfer-definition list.
                    cmbChckVirmanDefinition.Properties.Items.Add((int)p, p.GetDescription());
                    continue;
                } else {
                    // Each Add passes the value and the text separately. For a member whose value
                    // is 3, every list gets an item whose value is the int 3 and whose text is
                    // that member's description. Checked values read from these combos are
                    // therefore ints, not EslestirmeAlani values or strings.
                    cmbChckCariUnvan2.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckDocNo.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckNotes1.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckNotes2.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckNotes3.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckNotes4.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckDocTrackNo.Properties.Items.Add((int)p, p.GetDescription());
                    cmbChckPackageNo.Properties.Items.Add((int)p, p.GetDescription());
                    // Together with the two branches above, this gives cmbChckVirmanDefinition one
                    // item for every member the loop visits, each added exactly once.
                    cmbChckVirmanDefinition.Properties.Items.Add((int)p, p.GetDescription());
                }
            }


        }

        /// <summary>
        /// Fills the two currency lists with description strings only, in GetValues order. No enum
        /// value is kept with them, so turning a selection back into an enum means matching its
        /// text, the reverse of what SetSelectedValue does. If two members share a description, the
        /// list shows the same string twice.
        /// </summary>
        void LoadCurselValues() {
            foreach (ParaBirimiGenel p in Enum.GetValues(typeof(ParaBirimiGenel)))
                cmbParaBirimiGenel.Properties.Items.Add(p.GetDescription());

            // Filled separately from the list above. A combo never mixes ParaBirimiGenel and
            // ParaBirimiSatir descriptions, even when some of the texts are the same.
            foreach (ParaBirimiSatir p in Enum.GetValues(typeof(ParaBirimiSatir)))
                cmbParaBirimiSatir.Properties.Items.Add(p.GetDescription());
        }

        /// <summary>
        /// Fills the order-status list from OrderStatus. The transfer-type list is filled in the
        /// constructor from LogoPostType. Only description strings are stored, so the same
        /// text-matching rule as for the currency lists applies.
        /// </summary>
        void LoadOrderStatuses() {
            // Items are appended without clearing the list, so the constructor's single call is
            // what keeps each status listed once.
            foreach (OrderStatus p in Enum.GetValues(typeof(OrderStatus)))
                cmbOrderStatus.Properties.Items.Add(p.GetDescription());
        }

        /// <summary>
        /// Scans every item and selects the one whose text equals the value's description, using
        /// case-sensitive ordinal string equality. The loop does not stop at a match, so when two
        /// items share the text the last one stays selected. When nothing matches, SelectedItem is
        /// left as it was. Example: with items "A", "B", "C" and a value whose description is "B",
        /// the second item is selected.
        /// </summary>
        void SetSelectedValue(ParaBirimiGenel _value) {
            foreach (var item in cmbParaBirimiGenel.Properties.Items)
                if (item.ToString() == _value.GetDescription())
                    cmbParaBirimiGenel.SelectedItem = item;
        }

        /// <summary>
        /// Same scan against cmbParaBirimiSatir. It can only find a match once LoadCurselValues has
        /// filled that list, which the constructor does before returning.
        /// </summary>
        void SetSelectedValue(ParaBirimiSatir _value) {
            foreach (var item in cmbParaBirimiSatir.Properties.Items)
                if (item.ToString() == _value.GetDescription())
                    cmbParaBirimiSatir.SelectedItem = item;
        }

        /// <summary>
        /// Same matching rules for cmbOrderStatus. The list must already hold OrderStatus
        /// descriptions, so this only works after LoadOrderStatuses has run, which the constructor
        /// does.
        /// </summary>
        void SetSelectedValue(OrderStatus _value) {
            foreach (var item in cmbOrderStatus.Properties.Items)
                if (item.ToString() == _value.GetDescription())
                    cmbOrderStatus.SelectedItem = item;
        }
    }
}
