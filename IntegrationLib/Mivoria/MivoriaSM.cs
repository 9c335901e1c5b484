/*
 * Moves data between the marketplace API and the local SM tables. GetOrders and GetVirmans page
 * through orders and transfers for each store and insert those whose WebId is not yet stored. The
 * two Bulk methods post back the results held in LogoStatus, LogoCode and LogoError, then flag the
 * rows the API acknowledges. Every public method runs through ForEachStore, which loads apps,
 * stores and settings once and turns each store's failure into a log entry. Requests go through
 * Send with the app's key and token headers, and GetPages follows page numbers lazily until a page
 * is empty or has no next link.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using IntegrationLib.Mivoria.Concrete;
using Newtonsoft.Json;

namespace IntegrationLib
{
    /// <summary>
    /// The marketplace API at Helper.ApiBaseAddress: orders and transfers into the SM tables, Logo's results back.
    /// </summary>
    public static class MivoriaSM
    {
        public static void GetOrders()
        {
            // Passing true makes stores with StopGetOrdersFromWeb set be skipped.
            ForEachStore(true, (app, store, setting) =>
            {
                // The query carries the store's StoreId, the status as its enum number and the day
                // from SmDateFilter, or today when that is null. The day is written in invariant
                // yyyy-MM-dd so the culture cannot change it, and GetPages appends &page=N.
                string path = "orders?store=" + store.StoreId + "&status=" + (int)setting.OrderStatus
                    + "&date=" + (setting.SmDateFilter ?? DateTime.Today).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    + "&limit=" + setting.Limit;
                // GetPages is lazy, so each page is fetched only when the loop reaches it, and
                // every order gets its own short-lived DbModel; an exception from AddSale or
                // SaveChanges ends this store's run, and orders already saved stay saved.
                foreach (var order in GetPages<Order>(app, path))
                    using (var entity = new DbModel())
                    {
                        // An order whose WebId is already in SMSales is skipped, so rerunning over
                        // the same day imports nothing twice; the check looks at WebId alone, not
                        // at the store.
                        if (entity.SMSales.Any(p => p.WebId == order.id))
                            continue;
                        AddSale(entity, store, order);
                        // This save writes the sale with its lines and credit cards, plus the
                        // billing and shipping rows that AddSale left pending; if AddSale throws
                        // first, no sale is stored and the order is tried again next run.
                        entity.SaveChanges();
                    }
            });
        }

        public static void BulkUpdateOrderStatus()
        {
            // Passing false lets status pushes run even for stores that have StopGetOrdersFromWeb
            // set.
            ForEachStore(false, (app, store, setting) =>
            {
                using (var entity = new DbModel())
                {
                    // A sale is ready to report once it has a result, either LogoStatus set or a
                    // non-empty LogoError, and has not been reported yet.
                    var sales = entity.SMSales.Where(p => p.SanalMagazaId == store.Id && !p.UpdateOrderStatus
                        && (p.LogoStatus || (p.LogoError != null && p.LogoError != ""))).ToList();
                    // This return leaves only this store's job; ForEachStore goes on with the next
                    // store.
                    if (sales.Count == 0)
                        return;
                    // All pending sales go in one POST body, one entry per sale: status carries
                    // LogoStatus, and the message is LogoCode on success or LogoError otherwise.
                    var reply = JsonConvert.DeserializeObject<List<OrderStatusUpdateResponse>>(Send(app, "orders/status",
                        sales.Select(p => new OrderStatusUpdateRequest { order = p.WebId, status = p.LogoStatus, status_message = p.LogoStatus ? p.LogoCode : p.LogoError }).ToList()));
                    // Only sales whose WebId comes back in the reply are flagged; the rest stay
                    // pending and are sent again on the next run.
                    foreach (var sale in sales.Where(p => reply.Any(r => r.order == p.WebId)))
                        sale.UpdateOrderStatus = true;
                    entity.SaveChanges();
                }
            });
        }

        public static void GetVirmans()
        {
            // Like GetOrders this is a pull, so StopGetOrdersFromWeb skips the store, but no
            // status or date filter is sent.
            ForEachStore(true, (app, store, setting) =>
            {
                foreach (var virman in GetPages<Virman>(app, "transfers?store=" + store.StoreId + "&limit=" + setting.Limit))
                    using (var entity = new DbModel())
                    {
                        if (entity.SMVirman.Any(p => p.WebId == virman.id))
                            continue;
                        // The transfer and its lines are added together, so the one SaveChanges
                        // below stores both; a null lines list gives a transfer with no lines.
                        var smVirman = new SMVirman { SanalMagazaId = store.Id, WebId = virman.id, Number = virman.number, Description = virman.description };
                        foreach (var line in virman.lines ?? new List<VirmanLine>())
                            smVirman.VirmanLines.Add(new SMVirmanLine
                            {
                                WebId = line.id, WebOrderId = line.order, ErpOrder = line.erp_order, ErpInvoice = line.erp_invoice,
                                Total = Helper.ObjToDouble(line.total), Description = line.description, VirmanWebId = line.virman
                            });
                        entity.SMVirman.Add(smVirman);
                        entity.SaveChanges();
                    }
            });
        }

        public static void BulkUpdateVirmanStatus()
        {
            ForEachStore(false, (app, store, setting) =>
            {
                using (var entity = new DbModel())
                {
                    // Only transfers with LogoStatus set and not yet acknowledged are sent, so
                    // status is always true and the message is the LogoCode.
                    var virmans = entity.SMVirman.Where(p => p.SanalMagazaId == store.Id && p.LogoStatus && !p.UpdateVirmanStatus).ToList();
                    if (virmans.Count == 0)
                        return;
                    var reply = JsonConvert.DeserializeObject<List<VirmanStatusUpdateResponse>>(Send(app, "transfers/status",
                        virmans.Select(p => new VirmanStatusUpdateRequest { Transfer = p.WebId, status = true, status_message = p.LogoCode }).ToList()));
                    // Acknowledged transfers are matched by WebId in the reply; unmatched ones are
                    // sent again next run.
                    foreach (var virman in virmans.Where(p => reply.Any(r => r.transfer == p.WebId)))
                        virman.UpdateVirmanStatus = true;
                    entity.SaveChanges();
                }
            });
        }

        /// <summary>
        /// Runs the job for each store of each app; a failure is logged and the next store goes on.
        /// </summary>
        private static void ForEachStore(bool gettingFromWeb, Action<SMApp, SMSanalMagaza, SMSanalMagazaSetting> job,
            [CallerMemberName] string caller = null)
        {
            try
            {
                List<SMApp> apps;
                List<SMSanalMagaza> stores;
                List<SMSanalMagazaSetting> settings;
                // The three tables are read into lists and the context is disposed before any job
                // runs, so each job opens its own DbModel.
                using (var entity = new DbModel())
                {
                    apps = entity.SMApps.ToList();
                    stores = entity.SMSanalMagazas.ToList();
                    settings = entity.SMSanalMagazaSettings.ToList();
                }

                // Stores are grouped under apps by App_Id; a store whose App_Id matches no app is
                // never visited.
                foreach (var app in apps)
                    foreach (var store in stores.Where(p => p.App_Id == app.App_Id))
                    {
                        // The first settings row for the store is used; with none, a new instance
                        // supplies the property defaults: limit 100, today's date, Confirmed
                        // status, nothing stopped.
                        var setting = settings.FirstOrDefault(p => p.SanalMagazaId == store.Id) ?? new SMSanalMagazaSetting();
                        if (gettingFromWeb && setting.StopGetOrdersFromWeb)
                            continue;
                        // Catching per store keeps one store's network or data error from stopping
                        // the others; caller, filled in by CallerMemberName, names the public
                        // method in the log.
                        try
                        {
                            job(app, store, setting);
                        }
                        catch (Exception e)
                        {
                            Helper.AddLogger.Error("MivoriaSM." + caller + " (" + store.StoreName + "): " + e.Message);
                        }
                    }
            }
            catch (Exception e)
            {
                // Reached when reading apps, stores or settings fails, in which case no job runs.
                Helper.AddLogger.Error("MivoriaSM." + caller + ": " + e.Message);
            }
        }

        /// <summary>
        /// The path must already hold a query string, because the page number is appended with
        /// &amp;. For example, transfers?store=7&amp;limit=100 is requested with &amp;page=1, then
        /// &amp;page=2, for as long as page.next stays non-empty.
        /// </summary>
        private static IEnumerable<T> GetPages<T>(SMApp app, string path)
        {
            for (int page = 1; ; page++)
            {
                var root = JsonConvert.DeserializeObject<Root<IList<T>, Page>>(Send(app, path + "&page=" + page));
                // A missing body, missing data or an empty page stops the sequence even if more
                // pages were announced.
                if (root?.data == null || root.data.Count == 0)
                    yield break;
                foreach (var item in root.data)
                    yield return item;
                // An empty or absent next link ends paging after this page's items have been
                // yielded.
                if (string.IsNullOrEmpty(root.page?.next))
                    yield break;
            }
        }

        /// <summary>
        /// Without a body this sends a GET and returns the response text; with one it POSTs the
        /// body as JSON. A non-success HTTP status makes WebClient throw a WebException, which
        /// reaches ForEachStore.
        /// </summary>
        private static string Send(SMApp app, string path, object body = null)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers["App-Key"] = app.App_Key;
                client.Headers["App-Token"] = app.App_Token;
                if (body == null)
                    return client.DownloadString(Helper.ApiBaseAddress + path);
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(Helper.ApiBaseAddress + path, JsonConvert.SerializeObject(body));
            }
        }

        /// <summary>
        /// The value passes through double before becoming decimal, and Convert.ToDecimal(double)
        /// keeps at most 15 significant digits.
        /// </summary>
        private static decimal ToDecimal(string value)
        {
            return Convert.ToDecimal(Helper.ObjToDouble(value));
        }

        /// <summary>
        /// Adds the order's products, customer, addresses and sale to entity; the products and
        /// customer are saved here, while the rest waits for the caller's SaveChanges.
        /// </summary>
        private static void AddSale(DbModel entity, SMSanalMagaza store, Order order)
        {
            // A sale line's ProductId is the SMProduct row's Id.
            var lines = order.lines ?? new List<Line>();
            // products[i] is the row for lines[i]; the sale lines below pair them by index.
            var products = new List<SMProduct>();
            foreach (var line in lines)
            {
                string productId = line.product_id.ToString();
                var product = entity.SMProducts.FirstOrDefault(p => p.ProductId == productId && p.SanalMagazaId == store.Id);
                if (product == null)
                {
                    // LogoCode is taken from the line only when the product row is created; an
                    // existing row keeps its code, while its seller code, title, price and tax
                    // rate are refreshed from every order.
                    product = entity.SMProducts.Add(new SMProduct { ProductId = productId, SanalMagazaId = store.Id });
                    product.LogoCode = Helper.ObjToStr(line.product_erp_code);
                }
                product.ProductSellerCode = line.product_code;
                product.Title = line.product_title;
                product.Price = ToDecimal(line.unit_price);
                product.KDV = (int)Helper.ObjToDouble(line.tax_rate);
                // Saving here gives a new product its Id for the sale line and lets a later line
                // with the same product_id find it, because the query above reads the database,
                // not rows only added to the context.
                entity.SaveChanges();
                products.Add(product);
            }

            var c = order.customer ?? new Customer();
            // With no customer in the order, c is empty with id 0, so the row for WebId 0 in this
            // store is used or created.
            var customer = entity.SMCustomers.FirstOrDefault(p => p.WebId == c.id && p.SanalMagazaId == store.Id)
                ?? entity.SMCustomers.Add(new SMCustomer { WebId = c.id, SanalMagazaId = store.Id });
            // Customer fields are overwritten with each order's values, nulls included.
            customer.FirstName = c.first_name;
            customer.LastName = c.last_name;
            customer.eMail = c.email;
            customer.Gsm = c.phone;
            customer.TCKimlikNo = c.identity_number;
            customer.TaxCode = c.tax_number;
            customer.TaxOffice = c.tax_office;
            customer.CompanyTitle = order.invoice_address?.company_title;
            // This save gives a new customer its Id before the billing and shipping lookups and
            // the sale use it.
            entity.SaveChanges();

            // One billing and one shipping address a customer: the latest order's.
            var invoice = order.invoice_address ?? new InvoiceAddress();
            var billing = entity.SMBillingDetails.FirstOrDefault(p => p.CustomerId == customer.Id)
                ?? entity.SMBillingDetails.Add(new SMBillingDetail { CustomerId = customer.Id });
            // A missing invoice address writes nulls over the stored billing fields, and the
            // shipping block below works the same way.
            billing.FullName = invoice.full_name;
            billing.CompanyTitle = invoice.company_title;
            billing.Address = invoice.address;
            billing.City = invoice.city;
            billing.District = invoice.district;
            billing.PostCode = invoice.post_code;
            billing.Gsm = invoice.phone;
            var shipment = order.shipment_address ?? new ShipmentAddress();
            var shipping = entity.SMShippingDetails.FirstOrDefault(p => p.CustomerId == customer.Id)
                ?? entity.SMShippingDetails.Add(new SMShippingDetail { CustomerId = customer.Id });
            shipping.FullName = shipment.full_name;
            shipping.Address = shipment.address;
            shipping.City = shipment.city;
            shipping.District = shipment.district;
            shipping.PostCode = shipment.post_code;
            shipping.Gsm = shipment.phone;

            // Only the first shipment entry supplies the cargo firm and tracking number.
            var cargo = order.shipment_details?.FirstOrDefault();
            DateTime orderDate;
            // OrderDate falls back to the current time when order.date does not parse with the
            // invariant culture; PaymentType comes from the first payment only.
            var sale = entity.SMSales.Add(new SMSale
            {
                SanalMagazaId = store.Id,
                WebId = order.id,
                Number = order.number,
                StoreNumber = order.store_number,
                StoreName = order.store_name,
                OrderDate = DateTime.TryParse(order.date, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate) ? orderDate : DateTime.Now,
                Description = order.description,
                DiscountTotal = ToDecimal(order.discount_total),
                ShipmentTotal = ToDecimal(order.shipment_total),
                SubTotal = ToDecimal(order.sub_total),
                TaxTotal = ToDecimal(order.tax_total),
                Total = ToDecimal(order.total),
                CargoFirm = cargo?.cargo_firm,
                TrackNumber = cargo?.track_number,
                PaymentType = order.payments?.FirstOrDefault()?.type,
                CustomerId = customer.Id
            });

            // Lines and products were built in the same order, one product per line, so index i
            // pairs each line with its product's Id.
            for (int i = 0; i < lines.Count; i++)
                sale.SaleLines.Add(new SMSaleLine
                {
                    ProductId = products[i].Id,
                    Quantity = ToDecimal(lines[i].quantity),
                    Price = ToDecimal(lines[i].unit_price),
                    DiscountTotal = ToDecimal(lines[i].discount_total),
                    InvoiceAmount = ToDecimal(lines[i].total),
                    Kdv = (int)Helper.ObjToDouble(lines[i].tax_rate),
                    Description = Helper.ObjToStr(lines[i].description),
                    IsPromotion = Helper.ObjToBoolean(lines[i].is_promotion)
                });

            // Only payments of type credit_card get a card row, and a null payments list adds
            // none. The holder name is trimmed, so first_name "A" with a null last_name gives "A "
            // and then "A".
            foreach (var payment in (order.payments ?? new List<Payment>()).Where(p => p.type == "credit_card"))
                sale.CreditCards.Add(new SMCreditCard
                {
                    CustomerId = customer.Id,
                    SanalMagazaId = store.Id,
                    PaymentId = payment.id,
                    PaymentDate = payment.created_at,
                    TaxInTotalPrice = Helper.ObjToDouble(payment.total),
                    ExchangePrice = Helper.ObjToDouble(payment.currency_rate),
                    PaymentDescription = payment.description,
                    CreditCardHolder = (c.first_name + " " + c.last_name).Trim()
                });
        }
    }
}
