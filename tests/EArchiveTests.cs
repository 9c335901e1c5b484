/*
 * Runs a self-hosted SOAP stub of the e-archive service on a free loopback port and drives it
 * through the generated client. Each test gets its own host and client, which the constructor
 * builds and Dispose tears down. The single test sends an invoice, reads its status by UUID, opens
 * a session and cancels the invoice, checking the status after each step.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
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
            // Binding port 0 makes the OS pick a free port, and the listener is stopped at once so
            // the service host can take that port.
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

        [Fact]
        public void SentInvoice_HasStatusAndIsCancelled()
        {
            var invoice = "<Invoice xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\">" +
                "<cbc:ID>ARS2024000000001</cbc:ID><cbc:UUID>u-1</cbc:UUID><cbc:IssueDate>2024-05-02</cbc:IssueDate></Invoice>";
            Assert.Equal("1", client.sendEArchiveXml2(User, Password, invoice));
            Assert.Equal("ACCEPTED", client.getInvoiceStatusbyUUID(User, Password, "u-1"));

            var session = client.getValidateGIBUser(User, Password, Vkn).SessionID;
            Assert.Equal(1, client.cancelEArchiveInvoice(session, "u-1", null));
            Assert.Equal("CANCELLED", client.getInvoiceStatusbyUUID(User, Password, "u-1"));
        }
    }
}
