using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using EArchiveStub;
using IntegrationLib.eFaturaWS;
using Xunit;

namespace SMIntegration.Tests
{
    public class EArchiveTests : IDisposable
    {
        const string User = "earchive", Password = "secret", Vkn = "1234567890";
        readonly ServiceHost host;
        readonly eArchiveSoapClient client;

        public EArchiveTests()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            host = EArchiveService.Open(new EArchiveService(User, Password, Vkn), port);
            client = new eArchiveSoapClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:" + port + "/eArchive.asmx"));
        }

        public void Dispose()
        {
            client.Abort();
            host.Close();
        }

        static string Invoice(string uuid, string no, string date, string customerVkn) =>
            "<Invoice xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\">" +
            "<cbc:ID>" + no + "</cbc:ID><cbc:UUID>" + uuid + "</cbc:UUID><cbc:IssueDate>" + date + "</cbc:IssueDate>" +
            "<cac:AccountingCustomerParty><cac:Party><cac:PartyIdentification><cbc:ID schemeID=\"TCKN\">" + customerVkn + "</cbc:ID></cac:PartyIdentification>" +
            "<cac:Contact><cbc:ElectronicMail>buyer@example.com</cbc:ElectronicMail></cac:Contact></cac:Party></cac:AccountingCustomerParty></Invoice>";

        [Fact]
        public void SentInvoices_AnswerStatusReportsAndCancel()
        {
            Assert.Equal("1", client.sendEArchiveXml2(User, Password, Invoice("u-1", "ARS2024000000001", "2024-05-02", "11111111111")));
            Assert.Equal("2", Encoding.UTF8.GetString(client.sendEArchiveXml(User, Password, Invoice("u-2", "ARS2024000000002", "2024-06-10", "22222222222"))));

            Assert.Equal("ACCEPTED", client.getInvoiceStatusbyUUID(User, Password, "u-1"));
            Assert.Equal("ACCEPTED", client.getInvoiceStatusbyInvoiceNo(User, Password, "ARS2024000000002"));
            Assert.Equal("u-2;ARS2024000000002;2024-06-10;ACCEPTED", client.getPackReport(User, Password, 2));

            var may = client.getInvoiceSummaryReport(User, Password, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31));
            Assert.Equal("ARS2024000000001", Assert.Single(may).InvoiceNo);
            Assert.Equal("u-1;ARS2024000000001;2024-05-02;ACCEPTED\nu-2;ARS2024000000002;2024-06-10;ACCEPTED", client.getInvoiceReport(User, Password, "2024-01-01", "2024-12-31"));
            Assert.Equal("u-2", Assert.Single(client.GetCustomerInvoiceReport(User, Password, Vkn, "22222222222", "2024-01-01", "2024-12-31", null, null)).UUID);

            var user = client.getValidateGIBUser(User, Password, Vkn);
            Assert.Equal(Vkn, user.VKN);
            Assert.Equal(1, client.cancelEArchiveInvoice(user.SessionID, "u-1", null));
            Assert.Equal(0, client.cancelEArchiveInvoice(user.SessionID, "u-1", null));
            Assert.Equal("CANCELLED", client.getInvoiceStatusbyInvoiceNo(User, Password, "ARS2024000000001"));
            Assert.ThrowsAny<FaultException>(() => client.cancelEArchiveInvoice("other", "u-2", null));
            Assert.ThrowsAny<FaultException>(() => client.getInvoiceStatusbyUUID(User, Password, "u-9"));
        }

        [Fact]
        public void WrongPassword_IsRefused()
        {
            Assert.Equal("Invalid user or password.", Assert.ThrowsAny<FaultException>(() => client.getValidateGIBUser(User, "wrong", Vkn)).Message);
            Assert.ThrowsAny<FaultException>(() => client.sendEArchiveXml2(User, "wrong", Invoice("u-3", "ARS2024000000003", "2024-05-02", "1")));
            var report = client.getInvoiceReportNew(User, "wrong", "2024-01-01", "2024-12-31");
            Assert.False(report.Result);
            Assert.Equal("Invalid user or password.", report.Detail);
            Assert.ThrowsAny<FaultException>(() => client.getInvoiceStatusbyUUID(User, Password, "u-3"));
        }
    }
}
