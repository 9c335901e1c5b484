/*
 * Per-store settings row that ForEachStore looks up by SanalMagazaId, taking the first match or a
 * fresh instance whose initializers supply the defaults. MivoriaSM reads only the store group:
 * Limit, 100 by default, is sent as the page size for orders and transfers, and SmDateFilter,
 * StopGetOrdersFromWeb and OrderStatus shape the order pull. The other groups are not read by the
 * code here. The warehouse order list is kept as a JSON string and is meant to be accessed through
 * GetAmbarSirasiList and SetAmbarSirasiList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace IntegrationLib
{
    /// <summary>
    /// The store's transfer settings, one row a store, as the settings window writes them.
    /// </summary>
    [Table("SMSanalMagazaSetting")]
    public class SMSanalMagazaSetting : BaseEntity {
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// Links to SMSanalMagaza.Id; when one store has several rows, ForEachStore uses the first
        /// it finds.
        /// </summary>
        public int SanalMagazaId { get; set; }

        // Store
        public int Limit { get; set; } = 100;
        /// <summary>
        /// The default is the day the object is built; GetOrders sends this date, or today when it
        /// is null, as the order date filter.
        /// </summary>
        public DateTime? SmDateFilter { get; set; } = DateTime.Today;
        /// <summary>
        /// When set, GetOrders and GetVirmans skip the store, while BulkUpdateOrderStatus and
        /// BulkUpdateVirmanStatus still run for it.
        /// </summary>
        public bool StopGetOrdersFromWeb { get; set; }
        public bool StopTransferProcesses { get; set; }
        /// <summary>
        /// Sent to the API as the enum's integer value in the status parameter, with Confirmed as
        /// the default.
        /// </summary>
        public Helper.OrderStatus OrderStatus { get; set; } = Helper.OrderStatus.Confirmed;

        // Transfer
        public int FirmaId { get; set; }
        public short LOGO_POST_TYPE { get; set; }
        public int INVOICETYPE { get; set; }
        public string SRVPAY_PRICE_CODE { get; set; }
        public string SRVCARD_CODE { get; set; }
        public short SRVPAY_CART_TYPE { get; set; }
        public short SRV_CART_TYPE { get; set; }
        public short VadeFarkiTuru { get; set; }
        public string VadeFarkiKodu { get; set; }
        public string Workplace { get; set; }
        public string Section { get; set; }
        public string Factory { get; set; }
        public string Warehouse { get; set; }
        public string TasiyiciKodu { get; set; }
        public bool INDIRIM_SATIRLARI_AKTAR { get; set; }
        public bool ORDER_DATE_ISNOW { get; set; }
        public string TRADINGGRP { get; set; }
        public string SPECODE { get; set; }
        public string DOCODE { get; set; }
        public string CYPHCODE { get; set; }
        public string OdemePlani { get; set; }
        public string SALESMAN_CODE { get; set; }
        public Helper.ParaBirimiGenel ParaBirimiGenel { get; set; }
        /// <summary>
        /// Defaults to GenelParaBirimi, while ParaBirimiGenel has no initializer and starts at the
        /// enum's zero value.
        /// </summary>
        public Helper.ParaBirimiSatir ParaBirimiSatir { get; set; } = Helper.ParaBirimiSatir.GenelParaBirimi;
        public int TRANSACTION_CURR { get; set; }
        public bool OrderLineReserved { get; set; }
        public bool RC_RATE { get; set; }
        public Helper.ItemUnitSet ItemUnitSet { get; set; }

        // Customer
        public bool LogoTorbaCariStatus { get; set; }
        public string LogoTorbaCariCode { get; set; }
        public short SHIPINFO_TYPE { get; set; }
        public string CUSTOMERSTARTCODE { get; set; }
        public string CUSTOMERCODENEXTNUMBER { get; set; }
        public string CUSTOMER_TRADINGGRP { get; set; }
        public string C_SPECODE { get; set; }
        public string C_SPECODE2 { get; set; }
        public string C_SPECODE3 { get; set; }
        public string C_CYPHCODE { get; set; }
        public int C_CURR { get; set; }
        public bool GL_CODE_TYPE { get; set; }
        public string GL_CODE { get; set; }
        public string GL_CODE_START { get; set; }
        public bool C_INSTEAD_OF_DISPATCH { get; set; }
        public bool SevkAdresiOlustur { get; set; }
        public bool CUSTOMER_MATCH { get; set; }
        public int EXTACCESSFLAGS { get; set; }
        public bool CHUNVAN2 { get; set; }

        // E-invoice and e-archive
        public bool LOGO_ORDER_POST_DETAIL { get; set; }
        public short EARCHIVE_SEND_MODE { get; set; }
        public int OdemeSekli { get; set; }
        public string OdemeAracısı { get; set; }
        public bool IrsaliyeYerineGecer { get; set; }
        public string WebAdresi { get; set; }
        public int eArsivTipi { get; set; }
        public string VATEXCEPT_CODE { get; set; }
        public bool EARSIVTYPE { get; set; }
        public int PROFILE_ID { get; set; }
        public bool ISPERCURR { get; set; }

        // Warehouse order, kept as JSON
        public bool AmbarSirasiKontrolu { get; set; }
        /// <summary>
        /// JSON text of a list of Helper.AmbarSirasi, read and written through the two methods
        /// below.
        /// </summary>
        public string AmbarSirasi { get; set; }

        // Payment
        public bool CreditCart_Post { get; set; }
        public string PayPlanHavale { get; set; }
        public string PayPlanKapidaOdeme { get; set; }
        public string PayPlanKrediKarti { get; set; }

        // Items
        public bool MalzemeOlustur { get; set; }
        public string MalzemeBirimSeti { get; set; }
        public string MalzemeozelKod1 { get; set; }
        public string MalzemeozelKod2 { get; set; }
        public string MalzemeozelKod3 { get; set; }
        public string MalzemeozelKod4 { get; set; }
        public string MalzemeozelKod5 { get; set; }
        public string MalzemeYetkiKodu { get; set; }

        // Transfers (virman)
        public string VirmanCustomerCode { get; set; }
        public string VirmanIsyeri { get; set; }
        public string VirmanYetkiKodu { get; set; }

        public List<Helper.AmbarSirasi> GetAmbarSirasiList()
        {
            // An empty or null string reads as an empty list, so a store with nothing configured
            // yields no entries rather than a deserialization call.
            return string.IsNullOrEmpty(AmbarSirasi)
                ? new List<Helper.AmbarSirasi>()
                : JsonConvert.DeserializeObject<List<Helper.AmbarSirasi>>(AmbarSirasi);
        }

        public void SetAmbarSirasiList(List<Helper.AmbarSirasi> list)
        {
            // Replaces the stored JSON whole; an empty list is stored as [] and reads back as an
            // empty list.
            AmbarSirasi = JsonConvert.SerializeObject(list);
        }
    }
}
