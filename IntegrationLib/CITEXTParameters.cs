/*
 * Builds a multi-line address and identity text for a sale from per-store caption rows. The
 * store's rows are loaded once and picked by Type_: 0–6 for billing and 7–13 for shipping. Each
 * active row appends its Caption, the matching value and a newline. The billing block comes first
 * and the shipping block after it. Any failure is logged with the sale code and yields an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IntegrationLib
{
    public static class cITEXTParameters
    {
        public static string GetITEXT(int SanalMagazaId, string SaleCode, SMCustomer CustomerData,
            SMShippingDetail ShippingDetail, SMBillingDetail BillingDetails)
        {
            try
            {
                string ITEXT = string.Empty;
                using (var Entity = new DbModel())
                {
                    // Each Type_ from 0 to 13 needs a row for the store. If one is missing,
                    // reading its IsActive throws and the whole result falls back to the empty
                    // string from the catch.
                    List<SMITEXTParameters> List = Entity.SMITEXTParameters.Where(p => p.SanalMagazaId == SanalMagazaId).ToList();

                    var TitleNumber = List.FirstOrDefault(p => p.Type_ == 0);
                    var Name = List.FirstOrDefault(p => p.Type_ == 1);
                    var Code = List.FirstOrDefault(p => p.Type_ == 2);
                    var GSM = List.FirstOrDefault(p => p.Type_ == 3);
                    var Ili = List.FirstOrDefault(p => p.Type_ == 4);
                    var Ilcesi = List.FirstOrDefault(p => p.Type_ == 5);
                    var Adres = List.FirstOrDefault(p => p.Type_ == 6);
                    var Teslimat = List.FirstOrDefault(p => p.Type_ == 7);
                    var cISIM = List.FirstOrDefault(p => p.Type_ == 8);
                    var cCODE = List.FirstOrDefault(p => p.Type_ == 9);
                    var cGSM = List.FirstOrDefault(p => p.Type_ == 10);
                    var cIli = List.FirstOrDefault(p => p.Type_ == 11);
                    var cIlce = List.FirstOrDefault(p => p.Type_ == 12);
                    var cAdres = List.FirstOrDefault(p => p.Type_ == 13);
                    // Null fields on the caller's objects are overwritten with empty strings, so
                    // the caller sees these changes after the call.
                    CustomerData.TCKimlikNo = (CustomerData.TCKimlikNo == null) ? "" : CustomerData.TCKimlikNo;
                    CustomerData.TaxCode = (CustomerData.TaxCode == null) ? "" : CustomerData.TaxCode;

                    // The billing section is skipped entirely when there is no billing object or
                    // its Address is null.
                    if (BillingDetails != null)
                        if (BillingDetails.Address != null)
                        {
                            BillingDetails.City = (BillingDetails.City == null) ? "" : BillingDetails.City;
                            BillingDetails.District = (BillingDetails.District == null) ? "" : BillingDetails.District;
                            BillingDetails.FullName = (BillingDetails.FullName == null) ? "" : BillingDetails.FullName;
                            BillingDetails.Gsm = (BillingDetails.Gsm == null) ? "" : BillingDetails.Gsm;

                            ITEXT += TitleNumber.IsActive ? TitleNumber.Caption + "\n" : "";
                            // Example: with an active caption "Ad: " and FullName "murat" this
                            // appends "Ad: MURAT\n"; an inactive row appends nothing.
                            ITEXT += Name.IsActive ? Name.Caption + (string.IsNullOrEmpty(BillingDetails.FullName) ? "" : BillingDetails.FullName.ToUpper()) + "\n" : "";
                            // The identity line uses TaxCode when it is non-empty and TCKimlikNo
                            // otherwise; both were forced non-null above.
                            ITEXT += Code.IsActive ? Code.Caption + (CustomerData.TaxCode.Length == 0 ? CustomerData.TCKimlikNo : CustomerData.TaxCode) + "\n" : "";
                            ITEXT += GSM.IsActive ? GSM.Caption + (string.IsNullOrEmpty(BillingDetails.Gsm) ? "" : BillingDetails.Gsm) + "\n" : "";
                            ITEXT += Ili.IsActive ? Ili.Caption + BillingDetails.City.ToUpper() + "\n" : "";
                            ITEXT += Ilcesi.IsActive ? Ilcesi.Caption + (string.IsNullOrEmpty(BillingDetails.District) ? "" : BillingDetails.District.ToUpper()) + "\n" : "";
                            ITEXT += Adres.IsActive ? Adres.Caption + BillingDetails.Address.ToUpper() + "\n" : "";
                        }

                    if (ShippingDetail != null)
                        if (ShippingDetail.Address != null)
                        {
                            ShippingDetail.City = (ShippingDetail.City == null) ? "" : ShippingDetail.City;
                            ShippingDetail.District = (ShippingDetail.District == null) ? "" : ShippingDetail.District;
                            ShippingDetail.FullName = (ShippingDetail.FullName == null) ? "" : ShippingDetail.FullName;
                            ShippingDetail.Gsm = (ShippingDetail.Gsm == null) ? "" : ShippingDetail.Gsm;
                            // When the billing part produced no text, because it was skipped or
                            // all its rows were inactive, a fixed heading line opens the shipping
                            // part instead.
                            if (string.IsNullOrEmpty(ITEXT))
                                ITEXT = "Fatura ve Teslimat Adresi \n";
                            ITEXT += Teslimat.IsActive ? Teslimat.Caption + "\n" : "";
                            ITEXT += cISIM.IsActive ? cISIM.Caption + ShippingDetail.FullName.ToUpper() + "\n" : "";
                            ITEXT += cCODE.IsActive ? cCODE.Caption + (CustomerData.TaxCode.Length == 0 ? CustomerData.TCKimlikNo : CustomerData.TaxCode) + "\n" : "";
                            ITEXT += cGSM.IsActive ? cGSM.Caption + (string.IsNullOrEmpty(ShippingDetail.Gsm) ? "" : ShippingDetail.Gsm) + "\n" : "";
                            ITEXT += cIli.IsActive ? cIli.Caption + ShippingDetail.City.ToUpper() + "\n" : "";
                            // District was already forced non-null, so ToUpper here cannot meet a
                            // null.
                            ITEXT += cIlce.IsActive ? cIlce.Caption + (string.IsNullOrEmpty(ShippingDetail.District.ToUpper()) ? "" : ShippingDetail.District.ToUpper()) + "\n" : "";
                            ITEXT += cAdres.IsActive ? cAdres.Caption + ShippingDetail.Address.ToUpper() + "\n" : "";
                        }
                }
                // The text is empty when both sections are skipped or every row is inactive.
                return ITEXT;
            }
            catch (Exception e)
            {
                Helper.AddLogger.Info("Detay Bilgi Metni oluşturulurken Hata (SaleCode:" + SaleCode + "):" + e.Message);
                return "";
            }
        }
    }
}
