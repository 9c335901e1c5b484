// Service contract of the e-archive web service (ASMX, SOAP 1.1) that eArchiveSoapClient calls, in the form svcutil generates;
// only the operations and types the client names. Under Mono the Task-returning variants do not work (its WCF has no
// task-based operations); the synchronous calls do.
namespace IntegrationLib.eFaturaWS {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// ConfigurationName is the contract name an endpoint in the application config must give for a
    /// client of this interface to bind to it. Every Action below starts with the same tempuri.org
    /// namespace the messages use, so renaming either breaks the match with the service or with the
    /// config.
    /// </summary>
    [ServiceContract(Namespace="http://tempuri.org/", ConfigurationName="eFaturaWS.eArchiveSoap")]
    public interface eArchiveSoap {

        /// <summary>
        /// The Action string is sent as the SOAPAction header and must match the service's
        /// operation name exactly, case included. ReplyAction "*" accepts a reply carrying any
        /// action. The result comes back in Body.getValidateGIBUserResult as a UserInfo.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getValidateGIBUser", ReplyAction="*")]
        getValidateGIBUserResponse getValidateGIBUser(getValidateGIBUserRequest request);

        /// <summary>
        /// Each Task-returning method keeps the same Action and message types as its synchronous
        /// twin. WCF treats a Task method whose name ends in Async as the async form of the
        /// operation named by the part before it, so the two are one operation on the wire.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getValidateGIBUser", ReplyAction="*")]
        Task<getValidateGIBUserResponse> getValidateGIBUserAsync(getValidateGIBUserRequest request);

        /// <summary>
        /// Identifies the pack by an integer PackReference rather than a string, and returns the
        /// report as a single string.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getPackReport", ReplyAction="*")]
        getPackReportResponse getPackReport(getPackReportRequest request);

        [OperationContract(Action="http://tempuri.org/getPackReport", ReplyAction="*")]
        Task<getPackReportResponse> getPackReportAsync(getPackReportRequest request);

        /// <summary>
        /// This is the only request here whose date range is typed as DateTime; the other report
        /// calls take their dates as strings.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getInvoiceSummaryReport", ReplyAction="*")]
        getInvoiceSummaryReportResponse getInvoiceSummaryReport(getInvoiceSummaryReportRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceSummaryReport", ReplyAction="*")]
        Task<getInvoiceSummaryReportResponse> getInvoiceSummaryReportAsync(getInvoiceSummaryReportRequest request);

        /// <summary>
        /// Its Action starts with a capital G, unlike getInvoiceReport and getInvoiceReportNew.
        /// Actions are compared as exact strings, so the case must stay as it is.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/GetCustomerInvoiceReport", ReplyAction="*")]
        GetCustomerInvoiceReportResponse GetCustomerInvoiceReport(GetCustomerInvoiceReportRequest request);

        [OperationContract(Action="http://tempuri.org/GetCustomerInvoiceReport", ReplyAction="*")]
        Task<GetCustomerInvoiceReportResponse> GetCustomerInvoiceReportAsync(GetCustomerInvoiceReportRequest request);

        /// <summary>
        /// Returns a WsResult (a flag plus a detail string) where getInvoiceReport returns a bare
        /// string, and its request fields are spelled in lower case.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getInvoiceReportNew", ReplyAction="*")]
        getInvoiceReportNewResponse getInvoiceReportNew(getInvoiceReportNewRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceReportNew", ReplyAction="*")]
        Task<getInvoiceReportNewResponse> getInvoiceReportNewAsync(getInvoiceReportNewRequest request);

        /// <summary>
        /// Takes the same four request fields as getInvoiceReportNew but with capitalised element
        /// names, and returns a single string.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getInvoiceReport", ReplyAction="*")]
        getInvoiceReportResponse getInvoiceReport(getInvoiceReportRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceReport", ReplyAction="*")]
        Task<getInvoiceReportResponse> getInvoiceReportAsync(getInvoiceReportRequest request);

        /// <summary>
        /// Looks the status up by invoice number; getInvoiceStatusbyUUID below does the same by
        /// UUID. Both return the status as a plain string.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/getInvoiceStatusbyInvoiceNo", ReplyAction="*")]
        getInvoiceStatusbyInvoiceNoResponse getInvoiceStatusbyInvoiceNo(getInvoiceStatusbyInvoiceNoRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceStatusbyInvoiceNo", ReplyAction="*")]
        Task<getInvoiceStatusbyInvoiceNoResponse> getInvoiceStatusbyInvoiceNoAsync(getInvoiceStatusbyInvoiceNoRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceStatusbyUUID", ReplyAction="*")]
        getInvoiceStatusbyUUIDResponse getInvoiceStatusbyUUID(getInvoiceStatusbyUUIDRequest request);

        [OperationContract(Action="http://tempuri.org/getInvoiceStatusbyUUID", ReplyAction="*")]
        Task<getInvoiceStatusbyUUIDResponse> getInvoiceStatusbyUUIDAsync(getInvoiceStatusbyUUIDRequest request);

        /// <summary>
        /// Sends the invoice XML as a string and gets back a byte array. sendEArchiveXml2 takes the
        /// same three fields but returns a string.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/sendEArchiveXml", ReplyAction="*")]
        sendEArchiveXmlResponse sendEArchiveXml(sendEArchiveXmlRequest request);

        [OperationContract(Action="http://tempuri.org/sendEArchiveXml", ReplyAction="*")]
        Task<sendEArchiveXmlResponse> sendEArchiveXmlAsync(sendEArchiveXmlRequest request);

        [OperationContract(Action="http://tempuri.org/sendEArchiveXml2", ReplyAction="*")]
        sendEArchiveXml2Response sendEArchiveXml2(sendEArchiveXml2Request request);

        [OperationContract(Action="http://tempuri.org/sendEArchiveXml2", ReplyAction="*")]
        Task<sendEArchiveXml2Response> sendEArchiveXml2Async(sendEArchiveXml2Request request);

        /// <summary>
        /// The only operation here that takes a sessionID instead of UserId and Password. UserInfo,
        /// returned by getValidateGIBUser, is the only type in this contract with a SessionID
        /// field. The result is an int.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/cancelEArchiveInvoice", ReplyAction="*")]
        cancelEArchiveInvoiceResponse cancelEArchiveInvoice(cancelEArchiveInvoiceRequest request);

        [OperationContract(Action="http://tempuri.org/cancelEArchiveInvoice", ReplyAction="*")]
        Task<cancelEArchiveInvoiceResponse> cancelEArchiveInvoiceAsync(cancelEArchiveInvoiceRequest request);

        /// <summary>
        /// GetDiagnosisResult and GetVersions take no arguments: their request bodies are empty
        /// classes, so the call sends only the empty operation element.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/GetDiagnosisResult", ReplyAction="*")]
        GetDiagnosisResultResponse GetDiagnosisResult(GetDiagnosisResultRequest request);

        [OperationContract(Action="http://tempuri.org/GetDiagnosisResult", ReplyAction="*")]
        Task<GetDiagnosisResultResponse> GetDiagnosisResultAsync(GetDiagnosisResultRequest request);

        [OperationContract(Action="http://tempuri.org/GetVersions", ReplyAction="*")]
        GetVersionsResponse GetVersions(GetVersionsRequest request);

        [OperationContract(Action="http://tempuri.org/GetVersions", ReplyAction="*")]
        Task<GetVersionsResponse> GetVersionsAsync(GetVersionsRequest request);
    }

    [MessageContract(IsWrapped=false)]
    public partial class getValidateGIBUserRequest {

        [MessageBodyMember(Name="getValidateGIBUser", Namespace="http://tempuri.org/", Order=0)]
        public getValidateGIBUserRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getValidateGIBUserRequestBody {

        /// <summary>
        /// EmitDefaultValue=false leaves a null string out of the message entirely. Order fixes the
        /// element sequence, here UserId, Password, VKN. A DataMember without Name sends the field
        /// name as the element name, so renaming a field changes the wire format.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string VKN;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getValidateGIBUserResponse {

        [MessageBodyMember(Name="getValidateGIBUserResponse", Namespace="http://tempuri.org/", Order=0)]
        public getValidateGIBUserResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getValidateGIBUserResponseBody {

        /// <summary>
        /// Stays null when the response carries no result element, so callers must check it before
        /// reading SessionID.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public UserInfo getValidateGIBUserResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getPackReportRequest {

        [MessageBodyMember(Name="getPackReport", Namespace="http://tempuri.org/", Order=0)]
        public getPackReportRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getPackReportRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        /// <summary>
        /// Value-type members here carry no EmitDefaultValue=false, so they are always sent. A
        /// PackReference of 0 goes out as &lt;PackReference&gt;0&lt;/PackReference&gt; rather than
        /// being left out.
        /// </summary>
        [DataMember(Order=2)]
        public int PackReference;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getPackReportResponse {

        [MessageBodyMember(Name="getPackReportResponse", Namespace="http://tempuri.org/", Order=0)]
        public getPackReportResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getPackReportResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string getPackReportResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceSummaryReportRequest {

        [MessageBodyMember(Name="getInvoiceSummaryReport", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceSummaryReportRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceSummaryReportRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        /// <summary>
        /// DataContractSerializer writes a DateTime in ISO form together with its Kind. A Utc value
        /// ends in Z, a Local one carries the machine's offset, and an Unspecified one has neither.
        /// An unset field goes out as 0001-01-01T00:00:00.
        /// </summary>
        [DataMember(Order=2)]
        public System.DateTime StartDate;

        [DataMember(Order=3)]
        public System.DateTime EndDate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceSummaryReportResponse {

        [MessageBodyMember(Name="getInvoiceSummaryReportResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceSummaryReportResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceSummaryReportResponseBody {

        /// <summary>
        /// A missing result element leaves this null, so a caller iterating it must test for null
        /// as well as for zero length.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public InvoiceSummaryReport[] getInvoiceSummaryReportResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCustomerInvoiceReportRequest {

        [MessageBodyMember(Name="GetCustomerInvoiceReport", Namespace="http://tempuri.org/", Order=0)]
        public GetCustomerInvoiceReportRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetCustomerInvoiceReportRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        /// <summary>
        /// vknTckn and customerVknTckn are passed on exactly as the caller gives them. With
        /// EmitDefaultValue=false, a field left null is not sent at all, which is not the same as
        /// sending an empty string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string vknTckn;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string customerVknTckn;

        /// <summary>
        /// Dates travel as plain strings here, so their format is whatever the caller builds.
        /// Nothing in this contract checks or converts them.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string StartDate;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public string EndDate;

        [DataMember(EmitDefaultValue=false, Order=6)]
        public string email;

        [DataMember(EmitDefaultValue=false, Order=7)]
        public string faturaNo;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCustomerInvoiceReportResponse {

        [MessageBodyMember(Name="GetCustomerInvoiceReportResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetCustomerInvoiceReportResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetCustomerInvoiceReportResponseBody {

        /// <summary>
        /// Each CustomerInvoice carries a UUID, an invoice number, the customer VknTckn and an
        /// IssueDate. The field is null when no result element is returned.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public CustomerInvoice[] GetCustomerInvoiceReportResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceReportNewRequest {

        [MessageBodyMember(Name="getInvoiceReportNew", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceReportNewRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceReportNewRequestBody {

        /// <summary>
        /// Lower-case member names become lower-case element names (userId, password, startDate,
        /// endDate). getInvoiceReportRequestBody has the same fields capitalised, so the two cannot
        /// share one body class.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string userId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string startDate;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string endDate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceReportNewResponse {

        [MessageBodyMember(Name="getInvoiceReportNewResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceReportNewResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceReportNewResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public WsResult getInvoiceReportNewResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceReportRequest {

        [MessageBodyMember(Name="getInvoiceReport", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceReportRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceReportRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string StartDate;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string EndDate;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceReportResponse {

        [MessageBodyMember(Name="getInvoiceReportResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceReportResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceReportResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string getInvoiceReportResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceStatusbyInvoiceNoRequest {

        [MessageBodyMember(Name="getInvoiceStatusbyInvoiceNo", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceStatusbyInvoiceNoRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceStatusbyInvoiceNoRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string InvoiceNo;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceStatusbyInvoiceNoResponse {

        [MessageBodyMember(Name="getInvoiceStatusbyInvoiceNoResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceStatusbyInvoiceNoResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceStatusbyInvoiceNoResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string getInvoiceStatusbyInvoiceNoResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceStatusbyUUIDRequest {

        [MessageBodyMember(Name="getInvoiceStatusbyUUID", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceStatusbyUUIDRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceStatusbyUUIDRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string UUID;
    }

    [MessageContract(IsWrapped=false)]
    public partial class getInvoiceStatusbyUUIDResponse {

        [MessageBodyMember(Name="getInvoiceStatusbyUUIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceStatusbyUUIDResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class getInvoiceStatusbyUUIDResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string getInvoiceStatusbyUUIDResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class sendEArchiveXmlRequest {

        [MessageBodyMember(Name="sendEArchiveXml", Namespace="http://tempuri.org/", Order=0)]
        public sendEArchiveXmlRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class sendEArchiveXmlRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        /// <summary>
        /// The XML document travels as string content, so the serializer escapes it. An invoice
        /// starting with &lt;Invoice&gt; is sent as &amp;lt;Invoice&amp;gt; and arrives as the
        /// original text once the message is parsed.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string XMLDocument;
    }

    [MessageContract(IsWrapped=false)]
    public partial class sendEArchiveXmlResponse {

        [MessageBodyMember(Name="sendEArchiveXmlResponse", Namespace="http://tempuri.org/", Order=0)]
        public sendEArchiveXmlResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class sendEArchiveXmlResponseBody {

        /// <summary>
        /// A byte array is carried as base64 text. The three bytes 1, 2, 3 arrive as AQID and are
        /// decoded back into this array. The field is null when the element is absent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public byte[] sendEArchiveXmlResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class sendEArchiveXml2Request {

        [MessageBodyMember(Name="sendEArchiveXml2", Namespace="http://tempuri.org/", Order=0)]
        public sendEArchiveXml2RequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class sendEArchiveXml2RequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Password;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string XMLDocument;
    }

    [MessageContract(IsWrapped=false)]
    public partial class sendEArchiveXml2Response {

        [MessageBodyMember(Name="sendEArchiveXml2Response", Namespace="http://tempuri.org/", Order=0)]
        public sendEArchiveXml2ResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class sendEArchiveXml2ResponseBody {

        /// <summary>
        /// The request is the same as sendEArchiveXml, but the result comes back as text rather
        /// than bytes.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string sendEArchiveXml2Result;
    }

    [MessageContract(IsWrapped=false)]
    public partial class cancelEArchiveInvoiceRequest {

        [MessageBodyMember(Name="cancelEArchiveInvoice", Namespace="http://tempuri.org/", Order=0)]
        public cancelEArchiveInvoiceRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class cancelEArchiveInvoiceRequestBody {

        /// <summary>
        /// The three fields are lower-case and are sent in the order sessionID, uuid, elementId.
        /// Any field left null is not sent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string sessionID;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string uuid;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string elementId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class cancelEArchiveInvoiceResponse {

        [MessageBodyMember(Name="cancelEArchiveInvoiceResponse", Namespace="http://tempuri.org/", Order=0)]
        public cancelEArchiveInvoiceResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class cancelEArchiveInvoiceResponseBody {

        /// <summary>
        /// This int has no EmitDefaultValue=false. If the reply lacks the element, the field is
        /// left at 0, so a 0 cannot be told apart from a missing result.
        /// </summary>
        [DataMember(Order=0)]
        public int cancelEArchiveInvoiceResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetDiagnosisResultRequest {

        [MessageBodyMember(Name="GetDiagnosisResult", Namespace="http://tempuri.org/", Order=0)]
        public GetDiagnosisResultRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDiagnosisResultRequestBody {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetDiagnosisResultResponse {

        [MessageBodyMember(Name="GetDiagnosisResultResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetDiagnosisResultResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetDiagnosisResultResponseBody {

        /// <summary>
        /// Holds only a Status string, and is null when the reply has no result element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public DiagnosticGlobalResult GetDiagnosisResultResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetVersionsRequest {

        [MessageBodyMember(Name="GetVersions", Namespace="http://tempuri.org/", Order=0)]
        public GetVersionsRequestBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetVersionsRequestBody {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetVersionsResponse {

        [MessageBodyMember(Name="GetVersionsResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetVersionsResponseBody Body;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetVersionsResponseBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public ServiceVersionResult GetVersionsResult;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class UserInfo {

        /// <summary>
        /// getValidateGIBUser returns this type: the user id, VKN and a SessionID, in that element
        /// order.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UserId;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string VKN;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string SessionID;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class InvoiceSummaryReport {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UUID;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string InvoiceNo;

        /// <summary>
        /// Always read as a DateTime, here and in CustomerInvoice.IssueDate. A reply without
        /// IssueDate leaves DateTime.MinValue, never null.
        /// </summary>
        [DataMember(Order=2)]
        public System.DateTime IssueDate;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string Status;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class CustomerInvoice {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string UUID;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string InvoiceNo;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string CustomerVknTckn;

        [DataMember(Order=3)]
        public System.DateTime IssueDate;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class WsResult {

        /// <summary>
        /// A missing Result element leaves false, the same as a real false, so a false Result alone
        /// does not show whether the service answered.
        /// </summary>
        [DataMember(Order=0)]
        public bool Result;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Detail;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class DiagnosticGlobalResult {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Status;
    }

    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ServiceVersionResult {

        /// <summary>
        /// Version is kept as a free string and is not parsed into System.Version here.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Version;
    }
}
