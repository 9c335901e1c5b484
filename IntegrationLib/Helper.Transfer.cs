/*
 * Sales, card payments and transfers are read from the integration database and posted into Logo
 * as Logo Objects data objects. ForEachStore opens one DbModel, goes through the store settings
 * that aren't stopped, and connects to each store's Logo company for the duration of that store's
 * work. PostOrders and PostInvoices, PostCreditCard and PostVirman each hand it that per-store
 * work. Each record is filled in and posted; on success it is marked with Logo's reference and
 * slip number, otherwise it stays unmarked for a later run, and changes are saved after every
 * record. Card and transfer slips only take sales already marked as posted, and they use the
 * customer codes those posts stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityObjects;

namespace IntegrationLib
{
    /// <summary>
    /// Posts the stored sales, card payments and transfers to Logo through Logo Objects, by each
    /// store's settings. A refused record keeps Logo's answer and the next one goes on.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// Order slips go only to stores whose LOGO_POST_TYPE is Siparis. PostInvoices runs the
        /// same loop for Fatura stores, so the store's setting picks the kind of slip each sale
        /// becomes.
        /// </summary>
        public static void PostOrders()
        {
            PostSales(LogoPostType.Siparis, DataObjectType.doSalesOrderSlip);
        }

        /// <summary>
        /// This is the same loop as PostOrders, but it builds invoice slips, which also carry the
        /// store's INVOICETYPE.
        /// </summary>
        public static void PostInvoices()
        {
            PostSales(LogoPostType.Fatura, DataObjectType.doSalesInvoice);
        }

        /// <summary>
        /// Runs post for every store whose setting doesn't stop transfers and passes filter, inside
        /// one Logo session of the store's firm. Changes are saved after each record.
        /// </summary>
        private static void ForEachStore(string job, Func<SMSanalMagazaSetting, bool> filter,
            Action<DbModel, SMSanalMagazaSetting, SMFirm> post)
        {
            using (var db = new DbModel())
            {
                // The stores are loaded into a list before the loop, so the per-store queries and
                // SaveChanges calls run after this read has finished; filter then runs in memory
                // on that list.
                foreach (var set in db.SMSanalMagazaSettings.Where(p => !p.StopTransferProcesses).ToList().Where(filter))
                {
                    try
                    {
                        // First throws when the firm row is missing. Like a failed Connect, this
                        // is caught below and logged as Fatal with the store id, and the loop
                        // moves on to the next store.
                        var firm = db.SMFirms.First(p => p.Id == set.FirmaId);
                        string error = string.Empty;
                        if (!cLogoUtils.Connect(firm.Logo_CompanyNr, ref error))
                            throw new Exception(error);
                        // DisConnect is in finally so the session is closed even when post throws,
                        // before the next store's Connect.
                        try { post(db, set, firm); }
                        finally { cLogoUtils.DisConnect(); }
                    }
                    catch (Exception ex)
                    {
                        AddLogger.Fatal(job + " (Mağaza:" + set.SanalMagazaId + "):" + ex.Message + ExceptionHelper.LineNumber(ex));
                    }
                }
            }
        }

        private static void PostSales(LogoPostType postType, DataObjectType doType)
        {
            // The job name becomes PostSiparis or PostFatura in the Fatal log lines. A store takes
            // part only when its LOGO_POST_TYPE equals the enum's number, 0 or 1.
            ForEachStore("Post" + postType, p => p.LOGO_POST_TYPE == (short)postType, (db, set, firm) =>
            {
                // Match rows are read once per store and shared by every sale below.
                var eslestirmeler = db.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == set.SanalMagazaId).ToList();
                // Only sales with LogoStatus false are taken, so a refused sale is tried again on
                // the next run and a posted sale isn't taken again.
                foreach (var sale in db.SMSales.Where(p => p.SanalMagazaId == set.SanalMagazaId && !p.LogoStatus).ToList())
                {
                    try
                    {
                        PostSale(db, set, firm, eslestirmeler, sale, doType);
                    }
                    catch (Exception ex)
                    {
                        // Any exception, such as a missing customer row, a refused card or address
                        // post, or a lookup error, is kept on the sale in the same way as a
                        // refused post, and LogoStatus stays false.
                        sale.LogoError = ex.Message;
                    }
                    if (!sale.LogoStatus)
                        AddLogger.Error("Satış aktarılamadı (Sipariş:" + sale.Number + "):" + sale.LogoError);
                    // Saving after each sale keeps earlier results, including customer and address
                    // codes created for this sale, even if a later sale fails.
                    db.SaveChanges();
                }
            });
        }

        private static void PostSale(DbModel db, SMSanalMagazaSetting set, SMFirm firm,
            List<SMSanalMagazaEslestirme> eslestirmeler, SMSale sale, DataObjectType doType)
        {
            // The company number is turned into text, the form the cLogoUtils lookups below take.
            string nr = firm.Logo_CompanyNr.ToString();
            var customer = db.SMCustomers.First(p => p.Id == sale.CustomerId);
            // The billing and shipping rows may be missing; the uses below check for null, apart
            // from the ITEXT call, which gets them as they are.
            var billing = db.SMBillingDetails.FirstOrDefault(p => p.CustomerId == customer.Id);
            var shipping = db.SMShippingDetails.FirstOrDefault(p => p.CustomerId == customer.Id);
            string cariKodu = GetCustomerCode(db, set, firm, eslestirmeler, sale, customer, billing, shipping);
            // With ORDER_DATE_ISNOW the slip is dated now instead of with the marketplace date,
            // and the same date picks the daily exchange rates below.
            DateTime date = set.ORDER_DATE_ISNOW ? DateTime.Now : sale.OrderDate;

            var slip = cLogoUtils.UnityApp.NewDataObject(doType);
            slip.New();
            var f = slip.DataFields;
            // NUMBER is read back after Post so that the number Logo gave the slip can be stored
            // on the sale.
            f.FieldByName("NUMBER").Value = "~";
            if (doType == DataObjectType.doSalesInvoice)
                f.FieldByName("TYPE").Value = set.INVOICETYPE;
            f.FieldByName("DATE").Value = date;
            f.FieldByName("ARP_CODE").Value = cariKodu;
            // For a customer with a card of its own, the slip points at the shipping address card
            // already known by its LogoCode.
            if (!set.LogoTorbaCariStatus && !string.IsNullOrEmpty(shipping?.LogoCode))
                f.FieldByName("SHIPLOC_CODE").Value = shipping.LogoCode;
            // The bag customer's slip carries the order's delivery address as an address card of its own.
            if (set.LogoTorbaCariStatus && set.SHIPINFO_TYPE == 1 && shipping != null)
            {
                // The address card is coded with the order number. PostShipAddress stores that
                // code on the shipping row, so a retry of the same sale doesn't post the card
                // again.
                if (shipping.LogoCode != sale.Number)
                    PostShipAddress(set.LogoTorbaCariCode, sale.Number, shipping);
                f.FieldByName("SHIPLOC_CODE").Value = sale.Number;
            }
            f.FieldByName("TRADING_GRP").Value = set.TRADINGGRP;
            f.FieldByName("AUXIL_CODE").Value = set.SPECODE;
            f.FieldByName("DOC_NUMBER").Value = set.DOCODE;
            f.FieldByName("AUTH_CODE").Value = set.CYPHCODE;
            // The payment type picks the plan; for example, "bank_transfer" takes PayPlanHavale.
            // Any other type gives null, which is then handed to IsNullorEmptyDynamic together
            // with the store's OdemePlani.
            string payPlan = sale.PaymentType == "credit_card" ? set.PayPlanKrediKarti
                : sale.PaymentType == "bank_transfer" ? set.PayPlanHavale
                : sale.PaymentType == "cash_on_delivery" ? set.PayPlanKapidaOdeme : null;
            f.FieldByName("PAYMENT_CODE").Value = payPlan.IsNullorEmptyDynamic(set.OdemePlani);
            f.FieldByName("SALESMAN_CODE").Value = set.SALESMAN_CODE;
            // Workplace, section, factory and warehouse are held as text, and StrToInt turns any
            // text that isn't a whole number into 0.
            f.FieldByName("DIVISION").Value = StrToInt(set.Workplace);
            f.FieldByName("DEPARTMENT").Value = StrToInt(set.Section);
            f.FieldByName("FACTORY").Value = StrToInt(set.Factory);
            f.FieldByName("SOURCE_WH").Value = StrToInt(set.Warehouse);
            f.FieldByName("SHIPPING_AGENT").Value = set.TasiyiciKodu;
            // The currency choices are passed as their Description texts, which the cLogoUtils
            // helpers map.
            f.FieldByName("CURRSEL_TOTALS").Value = cLogoUtils.GetKullanilacakParaBirimiGENEL(set.ParaBirimiGenel.GetDescription());
            f.FieldByName("CURRSEL_DETAILS").Value = cLogoUtils.GetKullanilacakParaBirimiSATIR(set.ParaBirimiSatir.GetDescription());
            f.FieldByName("CURR_TRANSACTIN").Value = LogoCurrency(set.TRANSACTION_CURR);
            // A transaction rate is set only when the currency index isn't 0. For example, index 2
            // asks for the rate of Logo code 20 on the slip date.
            if (set.TRANSACTION_CURR > 0)
                f.FieldByName("TC_RATE").Value = cLogoUtils.GetDailyCurr(date, firm, LogoCurrency(set.TRANSACTION_CURR));
            // RC_RATE asks for the day's rate of ParaBirimiGenel.USD, whose value is 1.
            if (set.RC_RATE)
                f.FieldByName("RC_RATE").Value = cLogoUtils.GetDailyCurr(date, firm, (int)ParaBirimiGenel.USD);

            // Match-field rows: their marketplace text goes into the Logo field of their type;
            // the note fields put each row's label before its text.
            var alanlar = new Dictionary<EslestirmeTipi, string>
            {
                { EslestirmeTipi.Notes1, "NOTES1" }, { EslestirmeTipi.Notes2, "NOTES2" }, { EslestirmeTipi.Notes3, "NOTES3" },
                { EslestirmeTipi.Notes4, "NOTES4" }, { EslestirmeTipi.Document_No, "DOC_NUMBER" },
                { EslestirmeTipi.Document_Track_No, "DOC_TRACK_NR" }, { EslestirmeTipi.Package_No, "SHIPMENT_PACKAGE_NR" }
            };
            // Document_No is handled after DOC_NUMBER was set from DOCODE, so matched text
            // replaces that code, while empty text leaves the earlier value in place.
            foreach (var alan in alanlar)
            {
                bool note = alan.Value.StartsWith("NOTES");
                string text = EslestirmeText(eslestirmeler, alan.Key, sale, customer, note);
                if (!string.IsNullOrEmpty(text))
                    f.FieldByName(alan.Value).Value = text;
            }
            // ITEXT is built by cITEXTParameters from the store id, the order number, the customer
            // and both address rows.
            f.FieldByName("ITEXT").Value = cITEXTParameters.GetITEXT(sale.SanalMagazaId, sale.Number, customer, shipping, billing);

            // The e-archive and profile fields are written only when LOGO_ORDER_POST_DETAIL is on;
            // AddLine uses the same flag to decide on VAT exemption codes.
            if (set.LOGO_ORDER_POST_DETAIL)
            {
                f.FieldByName("EARCHIVEDETR_SENDMOD").Value = set.EARCHIVE_SEND_MODE;
                f.FieldByName("EARCHIVEDETR_INTPAYMENTTYPE").Value = set.OdemeSekli;
                f.FieldByName("EARCHIVEDETR_INTPAYMENTAGENT").Value = set.OdemeAracısı;
                f.FieldByName("EARCHIVEDETR_INSTEADOFDESP").Value = set.IrsaliyeYerineGecer ? 1 : 0;
                f.FieldByName("EARCHIVEDETR_WEBADDRESS").Value = set.WebAdresi;
                f.FieldByName("EARCHIVEDETR_INTSALES").Value = set.EARSIVTYPE ? 1 : 0;
                f.FieldByName("EARCHIVEDETR_TYPE").Value = set.eArsivTipi;
                f.FieldByName("PROFILE_ID").Value = set.PROFILE_ID;
                f.FieldByName("ISPERCURR").Value = set.ISPERCURR ? 1 : 0;
            }

            var lines = f.FieldByName("TRANSACTIONS").Lines;
            // satirToplami adds up each line's net amount, so that the rest of the order total can
            // go on a service line afterwards.
            decimal satirToplami = 0;
            foreach (var l in db.SMSaleLines.Where(p => p.SaleId == sale.Id).ToList())
            {
                var product = db.SMProducts.FirstOrDefault(p => p.Id == l.ProductId);
                // The code comes from the product's LogoCode through IsNullorEmptyDynamic with
                // ProductSellerCode. With no product row the ?. gives null, and the item card step
                // is skipped.
                string code = product?.LogoCode.IsNullorEmptyDynamic(product.ProductSellerCode);
                // An item card is posted only when MalzemeOlustur is on and Logo has no reference
                // (0) for the code, so that the line below can name it.
                if (set.MalzemeOlustur && !string.IsNullOrEmpty(code) && cLogoUtils.getItemLogoREF(code, nr) == 0)
                    PostItemCard(set, code, product.Title);
                // With AmbarSirasiKontrolu, GetAmbar picks the warehouse from this code, the
                // quantity and the store's warehouse; otherwise the store's warehouse is used.
                string ambar = set.AmbarSirasiKontrolu
                    ? cLogoUtils.GetAmbar(set, nr, firm.Logo_PeriodNr.ToString(), code, l.Quantity, set.Warehouse)
                    : set.Warehouse;
                // This is the net line amount. For example, price 50, quantity 3 and discount 15
                // give 135. Without discount lines the unit price sent is 135 / 3 = 45; with
                // INDIRIM_SATIRLARI_AKTAR it stays 50 and a discount line of 15 follows. Quantity
                // 0 sends the plain price, which avoids dividing by zero.
                decimal tutar = l.Price * l.Quantity - l.DiscountTotal;
                satirToplami += tutar;
                // The VAT rate is the line's Kdv when it is above 0, otherwise the item card's
                // rate from Logo.
                var line = AddLine(set, lines, doType, 0, code, l.Quantity,
                    set.INDIRIM_SATIRLARI_AKTAR || l.Quantity == 0 ? l.Price : tutar / l.Quantity,
                    l.Kdv > 0 ? l.Kdv : ObjToDouble(cLogoUtils.GetVat(nr, code)));
                // When Logo gives a unit for the store's ItemUnitSet choice, its code and both
                // conversion factors are set on the line; with null no unit fields are written
                // here.
                var unit = cLogoUtils.GetUnitCode(nr, code, set.ItemUnitSet);
                if (unit != null)
                {
                    line.FieldByName("UNIT_CODE").Value = unit.CODE;
                    line.FieldByName("UNIT_CONV1").Value = unit.CONVFACT1;
                    line.FieldByName("UNIT_CONV2").Value = unit.CONVFACT2;
                }
                // SOURCEINDEX gets the chosen warehouse number, or 0 when its text isn't a number.
                line.FieldByName("SOURCEINDEX").Value = StrToInt(ambar);
                line.FieldByName("DESCRIPTION").Value = l.Description;
                // The discount goes on its own line of type 2, directly after the item line, with
                // the discount amount as its total.
                if (set.INDIRIM_SATIRLARI_AKTAR && l.DiscountTotal > 0)
                {
                    lines.AppendLine();
                    lines[lines.Count - 1].FieldByName("TYPE").Value = 2;
                    lines[lines.Count - 1].FieldByName("TOTAL").Value = l.DiscountTotal;
                }
            }

            // The shipping charge goes on its card; what is left of the total on the Kapıda Ödeme card
            // when the order is paid at the door, else on the Vade Farkı card.
            AddServiceLine(set, lines, doType, nr, set.SRVCARD_CODE, set.SRV_CART_TYPE, sale.ShipmentTotal);
            // For example, a total of 200, lines of 170 and shipping of 20 leave 10 for the Kapıda
            // Ödeme or Vade Farkı card. A remainder under 0.01, including zero or a negative one,
            // adds no line.
            bool kapida = sale.PaymentType == "cash_on_delivery";
            AddServiceLine(set, lines, doType, nr, kapida ? set.SRVPAY_PRICE_CODE : set.VadeFarkiKodu,
                kapida ? set.SRVPAY_CART_TYPE : set.VadeFarkiTuru, sale.Total - satirToplami - sale.ShipmentTotal);

            // On success the sale is marked as posted with Logo's reference and slip number, and
            // UpdateOrderStatus is reset. On refusal only the error text is kept, so the sale is
            // retried on the next run.
            if (slip.Post())
            {
                sale.LogoStatus = true;
                sale.ERPID = ObjToInt(f.DBFieldByName("LOGICALREF").Value);
                sale.LogoCode = ObjToStr(f.FieldByName("NUMBER").Value);
                sale.LogoError = null;
                sale.UpdateOrderStatus = false;
            }
            else
                sale.LogoError = LogoError(slip);
        }

        /// <summary>
        /// Line type 0 is an item, 4 a service card. Order lines are reserved by OrderLineReserved.
        /// </summary>
        private static Fields AddLine(SMSanalMagazaSetting set, Lines lines, DataObjectType doType, int type,
            string code, decimal quantity, decimal price, double vat)
        {
            // The new line is always the last one, and it is returned so the caller can set the
            // unit, warehouse and description.
            lines.AppendLine();
            var line = lines[lines.Count - 1];
            line.FieldByName("TYPE").Value = type;
            line.FieldByName("MASTER_CODE").Value = code;
            line.FieldByName("QUANTITY").Value = quantity;
            // The price is rounded to 2 decimals and sent as VAT-inclusive; for example, 45.456 is
            // sent as 45.46.
            line.FieldByName("PRICE").Value = Math.Round(price, 2);
            line.FieldByName("VAT_RATE").Value = vat;
            line.FieldByName("VAT_INCLUDED").Value = 1;
            // RESERVED is set only on order slips, never on invoices.
            if (doType == DataObjectType.doSalesOrderSlip && set.OrderLineReserved)
                line.FieldByName("RESERVED").Value = 1;
            // A zero VAT rate gets the store's exemption code, but only when
            // LOGO_ORDER_POST_DETAIL is on.
            if (set.LOGO_ORDER_POST_DETAIL && vat == 0)
                line.FieldByName("VATEXCEPT_CODE").Value = set.VATEXCEPT_CODE;
            return line;
        }

        /// <summary>
        /// Card type 1 (Malzeme Kartı in the window) posts the code as an item, 0 (Hizmet Kartı) as a service card.
        /// </summary>
        private static void AddServiceLine(SMSanalMagazaSetting set, Lines lines, DataObjectType doType, string nr,
            string code, short cardType, decimal amount)
        {
            // No code, or an amount under 0.01 (zero or negative), means no line is added.
            if (string.IsNullOrEmpty(code) || amount < 0.01m) return;
            // Card type 1 becomes line type 0 with the item card's VAT and main unit; any other
            // type becomes line type 4 with the service card's VAT and unit. In both cases the
            // quantity is 1 and the amount is the price.
            bool item = cardType == 1;
            var line = AddLine(set, lines, doType, item ? 0 : 4, code, 1, amount,
                ObjToDouble(item ? cLogoUtils.GetVat(nr, code) : cLogoUtils.GetVatSRVCARD(nr, code)));
            line.FieldByName("UNIT_CODE").Value = item ? cLogoUtils.GetUnitCode(nr, code, ItemUnitSet.MainUnit)?.CODE : cLogoUtils.GetSRVCARDUnitCode(nr, code);
            line.FieldByName("SOURCEINDEX").Value = StrToInt(set.Warehouse);
        }

        /// <summary>
        /// The bag customer when on; else the customer's own card when Logo has it; else the card
        /// matched by e-mail when CUSTOMER_MATCH; else a new card from the settings.
        /// </summary>
        private static string GetCustomerCode(DbModel db, SMSanalMagazaSetting set, SMFirm firm,
            List<SMSanalMagazaEslestirme> eslestirmeler, SMSale sale, SMCustomer customer,
            SMBillingDetail billing, SMShippingDetail shipping)
        {
            // With a bag customer every sale goes to LogoTorbaCariCode, and no card is looked up
            // or created.
            if (set.LogoTorbaCariStatus)
                return set.LogoTorbaCariCode;
            string nr = firm.Logo_CompanyNr.ToString();
            // A code stored by an earlier sale is reused only if Logo still has that card, meaning
            // its reference is above 0.
            if (!string.IsNullOrEmpty(customer.LogoCode) && cLogoUtils.getCustomerLogoREF(customer.LogoCode, nr) > 0)
                return customer.LogoCode;

            string error = string.Empty;
            // The match lookup runs only with CUSTOMER_MATCH. Any error text it sets stops the
            // sale, even when a match came back.
            var match = set.CUSTOMER_MATCH ? cLogoUtils.CustomerMatchControl(firm, set, customer, ref error) : null;
            if (!string.IsNullOrEmpty(error))
                throw new Exception(error);
            // A matched card is passed to CustomerActiveControl, and its code and reference are
            // kept on the customer, so later sales take the stored-code branch.
            if (match != null)
            {
                cLogoUtils.CustomerActiveControl(nr, match.CODE);
                customer.LogoCode = match.CODE;
                customer.ERPID = match.LOGICALREF;
                return match.CODE;
            }

            // Numbers whose code already exists in Logo are skipped, moving on with NextCode; the
            // code is CUSTOMERSTARTCODE followed by the number.
            while (cLogoUtils.getCustomerLogoREF(set.CUSTOMERSTARTCODE + set.CUSTOMERCODENEXTNUMBER, nr) > 0)
                set.CUSTOMERCODENEXTNUMBER = cLogoUtils.NextCode(set.CUSTOMERCODENEXTNUMBER);
            string code = set.CUSTOMERSTARTCODE + set.CUSTOMERCODENEXTNUMBER;

            var arp = cLogoUtils.UnityApp.NewDataObject(DataObjectType.doArpCard);
            arp.New();
            var a = arp.DataFields;
            // The title candidates, in order, are the customer's company title, the billing
            // company title and the trimmed first and last name, each handed to
            // IsNullorEmptyDynamic.
            string unvan = customer.CompanyTitle.IsNullorEmptyDynamic(billing?.CompanyTitle)
                .IsNullorEmptyDynamic((customer.FirstName + " " + customer.LastName).Trim());
            a.FieldByName("ACCOUNT_TYPE").Value = 3;
            a.FieldByName("CODE").Value = code;
            a.FieldByName("TITLE").Value = unvan;
            if (set.CHUNVAN2)
                a.FieldByName("TITLE2").Value = EslestirmeText(eslestirmeler, EslestirmeTipi.CariUnvan2, sale, customer, false);
            a.FieldByName("E_MAIL").Value = customer.eMail;
            a.FieldByName("TELEPHONE1").Value = customer.Gsm;
            a.FieldByName("ADDRESS1").Value = billing?.Address;
            a.FieldByName("CITY").Value = billing?.City;
            a.FieldByName("TOWN").Value = billing?.District;
            a.FieldByName("POSTAL_CODE").Value = billing?.PostCode;
            a.FieldByName("TAX_ID").Value = customer.TaxCode;
            a.FieldByName("TAX_OFFICE").Value = customer.TaxOffice;
            a.FieldByName("TCKNO").Value = customer.TCKimlikNo;
            // PERSCOMPANY is 1 when the customer has no tax code and 0 when it has one.
            a.FieldByName("PERSCOMPANY").Value = string.IsNullOrEmpty(customer.TaxCode) ? 1 : 0;
            a.FieldByName("TRADING_GRP").Value = set.CUSTOMER_TRADINGGRP;
            a.FieldByName("AUXIL_CODE").Value = set.C_SPECODE;
            a.FieldByName("AUXIL_CODE2").Value = set.C_SPECODE2;
            a.FieldByName("AUXIL_CODE3").Value = set.C_SPECODE3;
            a.FieldByName("AUTH_CODE").Value = set.C_CYPHCODE;
            a.FieldByName("CURRENCY").Value = LogoCurrency(set.C_CURR);
            a.FieldByName("INSTEAD_OF_DISPATCH").Value = set.C_INSTEAD_OF_DISPATCH ? 1 : 0;
            a.FieldByName("EXTACCESSFLAGS").Value = set.EXTACCESSFLAGS;
            // A single GL link line is added. With GL_CODE_TYPE its account comes from
            // GetNextGLCode starting at GL_CODE_START; otherwise it is the fixed GL_CODE.
            var gl = a.FieldByName("GL_LINKS").Lines;
            gl.AppendLine();
            gl[0].FieldByName("TYP").Value = 1;
            gl[0].FieldByName("GLACC_CODE").Value = set.GL_CODE_TYPE ? cLogoUtils.GetNextGLCode(nr, set.GL_CODE_START) : set.GL_CODE;
            // A refused card throws, so the sale keeps the message and no slip is posted for it.
            if (!arp.Post())
                throw new Exception("Cari kart oluşturulamadı: " + LogoError(arp));

            // The number moves on only after the card is in Logo, and SaveChanges then stores the
            // number together with the customer's new code and reference.
            customer.LogoCode = code;
            customer.ERPID = ObjToInt(a.DBFieldByName("LOGICALREF").Value);
            set.CUSTOMERCODENEXTNUMBER = cLogoUtils.NextCode(set.CUSTOMERCODENEXTNUMBER);

            // The delivery address of a new card gets code 001, but only when SevkAdresiOlustur is
            // on and there is a shipping row.
            if (set.SevkAdresiOlustur && shipping != null)
                PostShipAddress(code, "001", shipping);
            db.SaveChanges();
            return code;
        }

        /// <summary>
        /// Posts the delivery address as shipment address card code of customer card arpCode.
        /// </summary>
        private static void PostShipAddress(string arpCode, string code, SMShippingDetail shipping)
        {
            // On success the code and Logo reference go on the shipping row, and the caller's
            // SaveChanges stores them; a refusal throws and fails the current sale.
            var ship = cLogoUtils.UnityApp.NewDataObject(DataObjectType.doShipAddress);
            ship.New();
            var s = ship.DataFields;
            s.FieldByName("ARP_CODE").Value = arpCode;
            s.FieldByName("CODE").Value = code;
            s.FieldByName("TITLE").Value = shipping.FullName;
            s.FieldByName("ADDRESS1").Value = shipping.Address;
            s.FieldByName("CITY").Value = shipping.City;
            s.FieldByName("TOWN").Value = shipping.District;
            s.FieldByName("POSTAL_CODE").Value = shipping.PostCode;
            s.FieldByName("TELEPHONE1").Value = shipping.Gsm;
            if (!ship.Post())
                throw new Exception("Sevk adresi oluşturulamadı: " + LogoError(ship));
            shipping.LogoCode = code;
            shipping.ERPID = ObjToInt(s.DBFieldByName("LOGICALREF").Value);
        }

        /// <summary>
        /// Posts an item card of the store's unit set, special codes and auth code.
        /// </summary>
        private static void PostItemCard(SMSanalMagazaSetting set, string code, string name)
        {
            // Card type 1 is named by the product title; a refusal throws and fails the current
            // sale.
            var item = cLogoUtils.UnityApp.NewDataObject(DataObjectType.doMaterial);
            item.New();
            var m = item.DataFields;
            m.FieldByName("CARD_TYPE").Value = 1;
            m.FieldByName("CODE").Value = code;
            m.FieldByName("NAME").Value = name;
            m.FieldByName("UNITSET_CODE").Value = set.MalzemeBirimSeti;
            m.FieldByName("AUXIL_CODE").Value = set.MalzemeozelKod1;
            m.FieldByName("AUXIL_CODE2").Value = set.MalzemeozelKod2;
            m.FieldByName("AUXIL_CODE3").Value = set.MalzemeozelKod3;
            m.FieldByName("AUXIL_CODE4").Value = set.MalzemeozelKod4;
            m.FieldByName("AUXIL_CODE5").Value = set.MalzemeozelKod5;
            m.FieldByName("AUTH_CODE").Value = set.MalzemeYetkiKodu;
            if (!item.Post())
                throw new Exception("Malzeme kartı oluşturulamadı: " + LogoError(item));
        }

        /// <summary>
        /// The window's currency index (TL, USD, EURO) as Logo's currency code.
        /// </summary>
        private static int LogoCurrency(int index)
        {
            // Index 2 becomes 20; 0 and 1 pass through unchanged.
            return index == 2 ? 20 : index;
        }

        /// <summary>
        /// The text of the marketplace fields that the store's match rows of tip name, joined by
        /// spaces; with label, each row's label goes before its text.
        /// </summary>
        private static string EslestirmeText(List<SMSanalMagazaEslestirme> eslestirmeler, EslestirmeTipi tip,
            SMSale sale, SMCustomer customer, bool label)
        {
            var texts = new List<string>();
            // Rows are taken in list order and empty texts are dropped. For example, rows labelled
            // "Kargo:" and "Takip:" with texts ABC and 123 give "Kargo:ABC Takip:123" with label
            // on and "ABC 123" without it.
            foreach (var e in eslestirmeler.Where(p => p.TYPE_ == tip))
            {
                string text;
                switch (e.ESLESTIRMEALAN)
                {
                    case EslestirmeAlani.SiparisNo: text = sale.Number; break;
                    case EslestirmeAlani.MagazaSiparisNo: text = sale.StoreNumber; break;
                    case EslestirmeAlani.MagazaAdi: text = sale.StoreName; break;
                    case EslestirmeAlani.MusteriAdSoyad: text = (customer.FirstName + " " + customer.LastName).Trim(); break;
                    case EslestirmeAlani.MusteriEmail: text = customer.eMail; break;
                    case EslestirmeAlani.MusteriTelefon: text = customer.Gsm; break;
                    case EslestirmeAlani.KargoFirmasi: text = sale.CargoFirm; break;
                    case EslestirmeAlani.KargoTakipNo: text = sale.TrackNumber; break;
                    case EslestirmeAlani.SiparisAciklama: text = sale.Description; break;
                    // TorbaModel, TorbaRenk and any other field give no text here.
                    default: text = null; break;
                }
                if (!string.IsNullOrEmpty(text))
                    texts.Add(label ? e.Etiket + text : text);
            }
            // No matching row, or no text at all, gives an empty string.
            return string.Join(" ", texts);
        }

        private static string LogoError(Data data)
        {
            // Validation errors come first as "(id) message", followed by the data object's error
            // code when it isn't 0, all joined with "; ". With neither, the result is empty.
            var errors = data.ValidateErrors.Select(p => "(" + p.ID + ") " + p.Error).ToList();
            if (data.ErrorCode != 0)
                errors.Add("Hata " + data.ErrorCode + ": " + data.ErrorDesc);
            return string.Join("; ", errors);
        }

        private static string CustomerCode(SMSanalMagazaSetting set, SMCustomer customer)
        {
            // This follows the same first rule as GetCustomerCode but does no lookup or creation;
            // in the non-bag case it uses the LogoCode that the sale's post stored on the
            // customer.
            return set.LogoTorbaCariStatus ? set.LogoTorbaCariCode : customer.LogoCode;
        }

        /// <summary>
        /// Each card payment of a sale already in Logo goes in as a credit card slip on the account
        /// and payment plan of its bank (the store's bank row named as the payment's description).
        /// </summary>
        public static void PostCreditCard()
        {
            // Only stores with CreditCart_Post take part, and only cards not yet in the ERP whose
            // sale is already posted.
            ForEachStore("PostCreditCard", p => p.CreditCart_Post, (db, set, firm) =>
            {
                foreach (var card in db.SMCreditCards.Where(p => p.SanalMagazaId == set.SanalMagazaId && !p.ERPStatus && p.Sale.LogoStatus).ToList())
                {
                    try
                    {
                        var sale = db.SMSales.First(p => p.Id == card.SaleId);
                        // The bank row is the one whose BankDefinition equals the card's
                        // PaymentDescription; if none is found, this card fails.
                        var bank = db.SMBanks.FirstOrDefault(p => p.SanalMagazaId == set.SanalMagazaId && p.BankDefinition == card.PaymentDescription);
                        if (bank == null)
                            throw new Exception("Banka tanımı bulunamadı: " + card.PaymentDescription);
                        var voucher = cLogoUtils.UnityApp.NewDataObject(DataObjectType.doARAPVoucher);
                        voucher.New();
                        var f = voucher.DataFields;
                        f.FieldByName("NUMBER").Value = "~";
                        // The voucher is of type 70 and has a single line, which credits the
                        // sale's customer with the tax-inclusive amount and is described by the
                        // order number.
                        f.FieldByName("TYPE").Value = 70;
                        f.FieldByName("DATE").Value = card.PaymentDate;
                        var lines = f.FieldByName("TRANSACTIONS").Lines;
                        lines.AppendLine();
                        var line = lines[0];
                        line.FieldByName("ARP_CODE").Value = CustomerCode(set, db.SMCustomers.First(p => p.Id == sale.CustomerId));
                        line.FieldByName("BANKACC_CODE").Value = bank.ERPHesapKodu;
                        line.FieldByName("PAYMENT_CODE").Value = bank.OdemePlani;
                        line.FieldByName("CREDIT").Value = card.TaxInTotalPrice;
                        line.FieldByName("DESCRIPTION").Value = sale.Number;
                        if (!voucher.Post())
                            throw new Exception(LogoError(voucher));
                        // The card is marked as done with Logo's reference, slip number and bank
                        // account. A failure leaves ERPStatus false and is logged, so the card is
                        // retried on the next run.
                        card.ERPStatus = true;
                        card.ERPID = ObjToInt(f.DBFieldByName("LOGICALREF").Value);
                        card.ERPCode = ObjToStr(f.FieldByName("NUMBER").Value);
                        card.ERPBankAccCode = bank.ERPHesapKodu;
                    }
                    catch (Exception ex)
                    {
                        AddLogger.Error("Kredi kartı aktarılamadı (Id:" + card.Id + "):" + ex.Message);
                    }
                    db.SaveChanges();
                }
            });
        }

        /// <summary>
        /// Each transfer goes in as a transfer slip: the transfer customer is debited with the
        /// total, each line's sale customer credited with its amount, the line described by the
        /// store's transfer-description match rows.
        /// </summary>
        public static void PostVirman()
        {
            // Every store that isn't stopped takes part, and only the store's transfer-description
            // match rows are loaded.
            ForEachStore("PostVirman", p => true, (db, set, firm) =>
            {
                var eslestirmeler = db.SMSanalMagazaEslestirmes.Where(p => p.SanalMagazaId == set.SanalMagazaId && p.TYPE_ == EslestirmeTipi.VirmanAciklama).ToList();
                foreach (var virman in db.SMVirman.Where(p => p.SanalMagazaId == set.SanalMagazaId && !p.LogoStatus).ToList())
                {
                    try
                    {
                        var voucher = cLogoUtils.UnityApp.NewDataObject(DataObjectType.doARAPVoucher);
                        voucher.New();
                        var f = voucher.DataFields;
                        f.FieldByName("NUMBER").Value = "~";
                        f.FieldByName("TYPE").Value = 5;
                        // The slip is dated now, not by the transfer.
                        f.FieldByName("DATE").Value = DateTime.Now;
                        f.FieldByName("DIVISION").Value = StrToInt(set.VirmanIsyeri);
                        f.FieldByName("AUTH_CODE").Value = set.VirmanYetkiKodu;
                        f.FieldByName("NOTES1").Value = virman.Description;
                        var lines = f.FieldByName("TRANSACTIONS").Lines;
                        double total = 0;
                        // Each line credits its sale's customer. A sale that is missing or not yet
                        // posted throws, and the whole transfer waits for a later run.
                        foreach (var vl in db.SMVirmanLines.Where(p => p.VirmanId == virman.Id).ToList())
                        {
                            var sale = db.SMSales.FirstOrDefault(p => p.SanalMagazaId == set.SanalMagazaId && p.WebId == vl.WebOrderId && p.LogoStatus);
                            if (sale == null)
                                throw new Exception("Sipariş Logo'da yok: " + vl.WebOrderId);
                            var customer = db.SMCustomers.First(p => p.Id == sale.CustomerId);
                            lines.AppendLine();
                            var line = lines[lines.Count - 1];
                            line.FieldByName("ARP_CODE").Value = CustomerCode(set, customer);
                            line.FieldByName("CREDIT").Value = vl.Total;
                            // The line description comes from the match rows and is handed,
                            // together with the line's own description, to IsNullorEmptyDynamic.
                            line.FieldByName("DESCRIPTION").Value = EslestirmeText(eslestirmeler, EslestirmeTipi.VirmanAciklama, sale, customer, false)
                                .IsNullorEmptyDynamic(vl.Description);
                            total += vl.Total;
                        }
                        // The balancing debit line goes last. For example, lines of 100 and 50 are
                        // credited, and VirmanCustomerCode is debited with 150.
                        lines.AppendLine();
                        lines[lines.Count - 1].FieldByName("ARP_CODE").Value = set.VirmanCustomerCode;
                        lines[lines.Count - 1].FieldByName("DEBIT").Value = total;
                        if (!voucher.Post())
                            throw new Exception(LogoError(voucher));
                        // Marking the transfer as posted is what keeps it out of the next run's
                        // query.
                        virman.LogoStatus = true;
                        virman.ERPID = ObjToInt(f.DBFieldByName("LOGICALREF").Value);
                        virman.LogoCode = ObjToStr(f.FieldByName("NUMBER").Value);
                    }
                    catch (Exception ex)
                    {
                        AddLogger.Error("Virman aktarılamadı (Virman:" + virman.Number + "):" + ex.Message);
                    }
                    db.SaveChanges();
                }
            });
        }
    }
}
