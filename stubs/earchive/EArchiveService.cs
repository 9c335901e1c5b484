// Stand-in for the e-archive web service that IntegrationLib.eFaturaWS.eArchiveSoapClient calls: keeps the invoice XMLs
// it is sent in memory and answers statuses, reports, cancelling and the user check from them, for its one configured user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using IntegrationLib.eFaturaWS;

namespace EArchiveStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class EArchiveService : eArchiveSoap
    {
        class Doc { public int Ref; public string UUID, InvoiceNo, CustomerVkn, Email, Xml, Status; public DateTime IssueDate; }

        readonly List<Doc> docs = new List<Doc>();
        readonly string userId, password, vkn, sessionId = Guid.NewGuid().ToString("N");

        public EArchiveService(string userId, string password, string vkn)
        {
            this.userId = userId; this.password = password; this.vkn = vkn;
        }

        public static ServiceHost Open(EArchiveService service, int port)
        {
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(eArchiveSoap), new BasicHttpBinding(), "http://127.0.0.1:" + port + "/eArchive.asmx");
            host.Open();
            return host;
        }

        void Check(string user, string pass)
        {
            if (user != userId || pass != password) throw new FaultException("Invalid user or password.");
        }

        static DateTime Date(string s) => DateTime.Parse(s, CultureInfo.InvariantCulture);

        static string Line(Doc d) => d.UUID + ";" + d.InvoiceNo + ";" + d.IssueDate.ToString("yyyy-MM-dd") + ";" + d.Status;

        Doc Find(Func<Doc, bool> match, string what)
        {
            lock (docs) return docs.FirstOrDefault(match) ?? throw new FaultException("No invoice with " + what + ".");
        }

        Doc[] Between(DateTime start, DateTime end)
        {
            lock (docs) return docs.Where(d => d.IssueDate >= start.Date && d.IssueDate <= end.Date).ToArray();
        }

        string Report(string user, string pass, string start, string end)
        {
            Check(user, pass);
            return string.Join("\n", Between(Date(start), Date(end)).Select(Line));
        }

        // Stores a UBL invoice: its UUID, ID (the invoice number), IssueDate and the customer's VKN/TCKN and e-mail.
        int Store(string user, string pass, string xml)
        {
            Check(user, pass);
            var x = XElement.Parse(xml);
            XElement Child(XElement e, string name) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == name);
            string Text(XElement e, string name) => e?.Descendants().FirstOrDefault(c => c.Name.LocalName == name)?.Value;
            var customer = Child(x, "AccountingCustomerParty");
            var doc = new Doc { UUID = Child(x, "UUID")?.Value, InvoiceNo = Child(x, "ID")?.Value, CustomerVkn = Text(customer, "ID"), Email = Text(customer, "ElectronicMail"), Xml = xml, Status = "ACCEPTED" };
            var issueDate = Child(x, "IssueDate")?.Value;
            if (doc.UUID == null || doc.InvoiceNo == null || issueDate == null) throw new FaultException("The invoice has no UUID, ID or IssueDate.");
            doc.IssueDate = Date(issueDate);
            lock (docs)
            {
                if (docs.Any(d => d.UUID == doc.UUID || d.InvoiceNo == doc.InvoiceNo)) throw new FaultException("Invoice " + doc.InvoiceNo + " / " + doc.UUID + " was already sent.");
                doc.Ref = docs.Count + 1;
                docs.Add(doc);
            }
            return doc.Ref;
        }

        public getValidateGIBUserResponse getValidateGIBUser(getValidateGIBUserRequest request)
        {
            var b = request.Body;
            Check(b.UserId, b.Password);
            if (b.VKN != vkn) throw new FaultException("VKN " + b.VKN + " does not belong to user " + b.UserId + ".");
            return new getValidateGIBUserResponse { Body = new getValidateGIBUserResponseBody { getValidateGIBUserResult = new UserInfo { UserId = userId, VKN = vkn, SessionID = sessionId } } };
        }

        public getPackReportResponse getPackReport(getPackReportRequest request)
        {
            Check(request.Body.UserId, request.Body.Password);
            var d = Find(x => x.Ref == request.Body.PackReference, "reference " + request.Body.PackReference);
            return new getPackReportResponse { Body = new getPackReportResponseBody { getPackReportResult = Line(d) } };
        }

        public getInvoiceSummaryReportResponse getInvoiceSummaryReport(getInvoiceSummaryReportRequest request)
        {
            var b = request.Body;
            Check(b.UserId, b.Password);
            var list = Between(b.StartDate, b.EndDate).Select(d => new InvoiceSummaryReport { UUID = d.UUID, InvoiceNo = d.InvoiceNo, IssueDate = d.IssueDate, Status = d.Status });
            return new getInvoiceSummaryReportResponse { Body = new getInvoiceSummaryReportResponseBody { getInvoiceSummaryReportResult = list.ToArray() } };
        }

        public GetCustomerInvoiceReportResponse GetCustomerInvoiceReport(GetCustomerInvoiceReportRequest request)
        {
            var b = request.Body;
            Check(b.UserId, b.Password);
            bool Match(string filter, string value) => string.IsNullOrEmpty(filter) || filter == value;
            var list = Between(Date(b.StartDate), Date(b.EndDate))
                .Where(d => b.vknTckn == vkn && Match(b.customerVknTckn, d.CustomerVkn) && Match(b.email, d.Email) && Match(b.faturaNo, d.InvoiceNo))
                .Select(d => new CustomerInvoice { UUID = d.UUID, InvoiceNo = d.InvoiceNo, CustomerVknTckn = d.CustomerVkn, IssueDate = d.IssueDate });
            return new GetCustomerInvoiceReportResponse { Body = new GetCustomerInvoiceReportResponseBody { GetCustomerInvoiceReportResult = list.ToArray() } };
        }

        public getInvoiceReportNewResponse getInvoiceReportNew(getInvoiceReportNewRequest request)
        {
            var b = request.Body;
            WsResult result;
            try { result = new WsResult { Result = true, Detail = Report(b.userId, b.password, b.startDate, b.endDate) }; }
            catch (FaultException e) { result = new WsResult { Result = false, Detail = e.Message }; }
            return new getInvoiceReportNewResponse { Body = new getInvoiceReportNewResponseBody { getInvoiceReportNewResult = result } };
        }

        public getInvoiceReportResponse getInvoiceReport(getInvoiceReportRequest request)
        {
            var b = request.Body;
            return new getInvoiceReportResponse { Body = new getInvoiceReportResponseBody { getInvoiceReportResult = Report(b.UserId, b.Password, b.StartDate, b.EndDate) } };
        }

        public getInvoiceStatusbyInvoiceNoResponse getInvoiceStatusbyInvoiceNo(getInvoiceStatusbyInvoiceNoRequest request)
        {
            var b = request.Body;
            Check(b.UserId, b.Password);
            return new getInvoiceStatusbyInvoiceNoResponse { Body = new getInvoiceStatusbyInvoiceNoResponseBody { getInvoiceStatusbyInvoiceNoResult = Find(d => d.InvoiceNo == b.InvoiceNo, "number " + b.InvoiceNo).Status } };
        }

        public getInvoiceStatusbyUUIDResponse getInvoiceStatusbyUUID(getInvoiceStatusbyUUIDRequest request)
        {
            var b = request.Body;
            Check(b.UserId, b.Password);
            return new getInvoiceStatusbyUUIDResponse { Body = new getInvoiceStatusbyUUIDResponseBody { getInvoiceStatusbyUUIDResult = Find(d => d.UUID == b.UUID, "UUID " + b.UUID).Status } };
        }

        public sendEArchiveXmlResponse sendEArchiveXml(sendEArchiveXmlRequest request)
        {
            var b = request.Body;
            var reference = Store(b.UserId, b.Password, b.XMLDocument).ToString();
            return new sendEArchiveXmlResponse { Body = new sendEArchiveXmlResponseBody { sendEArchiveXmlResult = Encoding.UTF8.GetBytes(reference) } };
        }

        public sendEArchiveXml2Response sendEArchiveXml2(sendEArchiveXml2Request request)
        {
            var b = request.Body;
            return new sendEArchiveXml2Response { Body = new sendEArchiveXml2ResponseBody { sendEArchiveXml2Result = Store(b.UserId, b.Password, b.XMLDocument).ToString() } };
        }

        // The session is the one the user check answers; 1 = cancelled now, 0 = it was already cancelled.
        public cancelEArchiveInvoiceResponse cancelEArchiveInvoice(cancelEArchiveInvoiceRequest request)
        {
            var b = request.Body;
            if (b.sessionID != sessionId) throw new FaultException("Invalid session.");
            var d = Find(x => x.UUID == b.uuid, "UUID " + b.uuid);
            int result = d.Status == "CANCELLED" ? 0 : 1;
            d.Status = "CANCELLED";
            return new cancelEArchiveInvoiceResponse { Body = new cancelEArchiveInvoiceResponseBody { cancelEArchiveInvoiceResult = result } };
        }

        public GetDiagnosisResultResponse GetDiagnosisResult(GetDiagnosisResultRequest request)
        {
            int count;
            lock (docs) count = docs.Count;
            return new GetDiagnosisResultResponse { Body = new GetDiagnosisResultResponseBody { GetDiagnosisResultResult = new DiagnosticGlobalResult { Status = "OK, " + count + " invoices" } } };
        }

        public GetVersionsResponse GetVersions(GetVersionsRequest request)
        {
            var version = typeof(EArchiveService).Assembly.GetName().Version.ToString();
            return new GetVersionsResponse { Body = new GetVersionsResponseBody { GetVersionsResult = new ServiceVersionResult { Version = version } } };
        }

        public Task<getValidateGIBUserResponse> getValidateGIBUserAsync(getValidateGIBUserRequest request) => Task.FromResult(getValidateGIBUser(request));
        public Task<getPackReportResponse> getPackReportAsync(getPackReportRequest request) => Task.FromResult(getPackReport(request));
        public Task<getInvoiceSummaryReportResponse> getInvoiceSummaryReportAsync(getInvoiceSummaryReportRequest request) => Task.FromResult(getInvoiceSummaryReport(request));
        public Task<GetCustomerInvoiceReportResponse> GetCustomerInvoiceReportAsync(GetCustomerInvoiceReportRequest request) => Task.FromResult(GetCustomerInvoiceReport(request));
        public Task<getInvoiceReportNewResponse> getInvoiceReportNewAsync(getInvoiceReportNewRequest request) => Task.FromResult(getInvoiceReportNew(request));
        public Task<getInvoiceReportResponse> getInvoiceReportAsync(getInvoiceReportRequest request) => Task.FromResult(getInvoiceReport(request));
        public Task<getInvoiceStatusbyInvoiceNoResponse> getInvoiceStatusbyInvoiceNoAsync(getInvoiceStatusbyInvoiceNoRequest request) => Task.FromResult(getInvoiceStatusbyInvoiceNo(request));
        public Task<getInvoiceStatusbyUUIDResponse> getInvoiceStatusbyUUIDAsync(getInvoiceStatusbyUUIDRequest request) => Task.FromResult(getInvoiceStatusbyUUID(request));
        public Task<sendEArchiveXmlResponse> sendEArchiveXmlAsync(sendEArchiveXmlRequest request) => Task.FromResult(sendEArchiveXml(request));
        public Task<sendEArchiveXml2Response> sendEArchiveXml2Async(sendEArchiveXml2Request request) => Task.FromResult(sendEArchiveXml2(request));
        public Task<cancelEArchiveInvoiceResponse> cancelEArchiveInvoiceAsync(cancelEArchiveInvoiceRequest request) => Task.FromResult(cancelEArchiveInvoice(request));
        public Task<GetDiagnosisResultResponse> GetDiagnosisResultAsync(GetDiagnosisResultRequest request) => Task.FromResult(GetDiagnosisResult(request));
        public Task<GetVersionsResponse> GetVersionsAsync(GetVersionsRequest request) => Task.FromResult(GetVersions(request));
    }
}
