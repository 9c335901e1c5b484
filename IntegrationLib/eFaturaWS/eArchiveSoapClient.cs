namespace IntegrationLib.eFaturaWS {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class eArchiveSoapClient : System.ServiceModel.ClientBase<eArchiveSoap>, eArchiveSoap {
        
        public eArchiveSoapClient() {
        }
        
        public eArchiveSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public eArchiveSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public eArchiveSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public eArchiveSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getValidateGIBUserResponse eArchiveSoap.getValidateGIBUser(getValidateGIBUserRequest request) {
            return base.Channel.getValidateGIBUser(request);
        }
        
        public UserInfo getValidateGIBUser(string UserId, string Password, string VKN) {
            getValidateGIBUserRequest inValue = new getValidateGIBUserRequest();
            inValue.Body = new getValidateGIBUserRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.VKN = VKN;
            getValidateGIBUserResponse retVal = ((eArchiveSoap)(this)).getValidateGIBUser(inValue);
            return retVal.Body.getValidateGIBUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getValidateGIBUserResponse> eArchiveSoap.getValidateGIBUserAsync(getValidateGIBUserRequest request) {
            return base.Channel.getValidateGIBUserAsync(request);
        }
        
        public System.Threading.Tasks.Task<getValidateGIBUserResponse> getValidateGIBUserAsync(string UserId, string Password, string VKN) {
            getValidateGIBUserRequest inValue = new getValidateGIBUserRequest();
            inValue.Body = new getValidateGIBUserRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.VKN = VKN;
            return ((eArchiveSoap)(this)).getValidateGIBUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPackReportResponse eArchiveSoap.getPackReport(getPackReportRequest request) {
            return base.Channel.getPackReport(request);
        }
        
        public string getPackReport(string UserId, string Password, int PackReference) {
            getPackReportRequest inValue = new getPackReportRequest();
            inValue.Body = new getPackReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.PackReference = PackReference;
            getPackReportResponse retVal = ((eArchiveSoap)(this)).getPackReport(inValue);
            return retVal.Body.getPackReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPackReportResponse> eArchiveSoap.getPackReportAsync(getPackReportRequest request) {
            return base.Channel.getPackReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPackReportResponse> getPackReportAsync(string UserId, string Password, int PackReference) {
            getPackReportRequest inValue = new getPackReportRequest();
            inValue.Body = new getPackReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.PackReference = PackReference;
            return ((eArchiveSoap)(this)).getPackReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceSummaryReportResponse eArchiveSoap.getInvoiceSummaryReport(getInvoiceSummaryReportRequest request) {
            return base.Channel.getInvoiceSummaryReport(request);
        }
        
        public InvoiceSummaryReport[] getInvoiceSummaryReport(string UserId, string Password, System.DateTime StartDate, System.DateTime EndDate) {
            getInvoiceSummaryReportRequest inValue = new getInvoiceSummaryReportRequest();
            inValue.Body = new getInvoiceSummaryReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            getInvoiceSummaryReportResponse retVal = ((eArchiveSoap)(this)).getInvoiceSummaryReport(inValue);
            return retVal.Body.getInvoiceSummaryReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceSummaryReportResponse> eArchiveSoap.getInvoiceSummaryReportAsync(getInvoiceSummaryReportRequest request) {
            return base.Channel.getInvoiceSummaryReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceSummaryReportResponse> getInvoiceSummaryReportAsync(string UserId, string Password, System.DateTime StartDate, System.DateTime EndDate) {
            getInvoiceSummaryReportRequest inValue = new getInvoiceSummaryReportRequest();
            inValue.Body = new getInvoiceSummaryReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            return ((eArchiveSoap)(this)).getInvoiceSummaryReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCustomerInvoiceReportResponse eArchiveSoap.GetCustomerInvoiceReport(GetCustomerInvoiceReportRequest request) {
            return base.Channel.GetCustomerInvoiceReport(request);
        }
        
        public CustomerInvoice[] GetCustomerInvoiceReport(string UserId, string Password, string vknTckn, string customerVknTckn, string StartDate, string EndDate, string email, string faturaNo) {
            GetCustomerInvoiceReportRequest inValue = new GetCustomerInvoiceReportRequest();
            inValue.Body = new GetCustomerInvoiceReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.vknTckn = vknTckn;
            inValue.Body.customerVknTckn = customerVknTckn;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            inValue.Body.email = email;
            inValue.Body.faturaNo = faturaNo;
            GetCustomerInvoiceReportResponse retVal = ((eArchiveSoap)(this)).GetCustomerInvoiceReport(inValue);
            return retVal.Body.GetCustomerInvoiceReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCustomerInvoiceReportResponse> eArchiveSoap.GetCustomerInvoiceReportAsync(GetCustomerInvoiceReportRequest request) {
            return base.Channel.GetCustomerInvoiceReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCustomerInvoiceReportResponse> GetCustomerInvoiceReportAsync(string UserId, string Password, string vknTckn, string customerVknTckn, string StartDate, string EndDate, string email, string faturaNo) {
            GetCustomerInvoiceReportRequest inValue = new GetCustomerInvoiceReportRequest();
            inValue.Body = new GetCustomerInvoiceReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.vknTckn = vknTckn;
            inValue.Body.customerVknTckn = customerVknTckn;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            inValue.Body.email = email;
            inValue.Body.faturaNo = faturaNo;
            return ((eArchiveSoap)(this)).GetCustomerInvoiceReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceReportNewResponse eArchiveSoap.getInvoiceReportNew(getInvoiceReportNewRequest request) {
            return base.Channel.getInvoiceReportNew(request);
        }
        
        public WsResult getInvoiceReportNew(string userId, string password, string startDate, string endDate) {
            getInvoiceReportNewRequest inValue = new getInvoiceReportNewRequest();
            inValue.Body = new getInvoiceReportNewRequestBody();
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.startDate = startDate;
            inValue.Body.endDate = endDate;
            getInvoiceReportNewResponse retVal = ((eArchiveSoap)(this)).getInvoiceReportNew(inValue);
            return retVal.Body.getInvoiceReportNewResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceReportNewResponse> eArchiveSoap.getInvoiceReportNewAsync(getInvoiceReportNewRequest request) {
            return base.Channel.getInvoiceReportNewAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceReportNewResponse> getInvoiceReportNewAsync(string userId, string password, string startDate, string endDate) {
            getInvoiceReportNewRequest inValue = new getInvoiceReportNewRequest();
            inValue.Body = new getInvoiceReportNewRequestBody();
            inValue.Body.userId = userId;
            inValue.Body.password = password;
            inValue.Body.startDate = startDate;
            inValue.Body.endDate = endDate;
            return ((eArchiveSoap)(this)).getInvoiceReportNewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceReportResponse eArchiveSoap.getInvoiceReport(getInvoiceReportRequest request) {
            return base.Channel.getInvoiceReport(request);
        }
        
        public string getInvoiceReport(string UserId, string Password, string StartDate, string EndDate) {
            getInvoiceReportRequest inValue = new getInvoiceReportRequest();
            inValue.Body = new getInvoiceReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            getInvoiceReportResponse retVal = ((eArchiveSoap)(this)).getInvoiceReport(inValue);
            return retVal.Body.getInvoiceReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceReportResponse> eArchiveSoap.getInvoiceReportAsync(getInvoiceReportRequest request) {
            return base.Channel.getInvoiceReportAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceReportResponse> getInvoiceReportAsync(string UserId, string Password, string StartDate, string EndDate) {
            getInvoiceReportRequest inValue = new getInvoiceReportRequest();
            inValue.Body = new getInvoiceReportRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.StartDate = StartDate;
            inValue.Body.EndDate = EndDate;
            return ((eArchiveSoap)(this)).getInvoiceReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceStatusbyInvoiceNoResponse eArchiveSoap.getInvoiceStatusbyInvoiceNo(getInvoiceStatusbyInvoiceNoRequest request) {
            return base.Channel.getInvoiceStatusbyInvoiceNo(request);
        }
        
        public string getInvoiceStatusbyInvoiceNo(string UserId, string Password, string InvoiceNo) {
            getInvoiceStatusbyInvoiceNoRequest inValue = new getInvoiceStatusbyInvoiceNoRequest();
            inValue.Body = new getInvoiceStatusbyInvoiceNoRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.InvoiceNo = InvoiceNo;
            getInvoiceStatusbyInvoiceNoResponse retVal = ((eArchiveSoap)(this)).getInvoiceStatusbyInvoiceNo(inValue);
            return retVal.Body.getInvoiceStatusbyInvoiceNoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceStatusbyInvoiceNoResponse> eArchiveSoap.getInvoiceStatusbyInvoiceNoAsync(getInvoiceStatusbyInvoiceNoRequest request) {
            return base.Channel.getInvoiceStatusbyInvoiceNoAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceStatusbyInvoiceNoResponse> getInvoiceStatusbyInvoiceNoAsync(string UserId, string Password, string InvoiceNo) {
            getInvoiceStatusbyInvoiceNoRequest inValue = new getInvoiceStatusbyInvoiceNoRequest();
            inValue.Body = new getInvoiceStatusbyInvoiceNoRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.InvoiceNo = InvoiceNo;
            return ((eArchiveSoap)(this)).getInvoiceStatusbyInvoiceNoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceStatusbyUUIDResponse eArchiveSoap.getInvoiceStatusbyUUID(getInvoiceStatusbyUUIDRequest request) {
            return base.Channel.getInvoiceStatusbyUUID(request);
        }
        
        public string getInvoiceStatusbyUUID(string UserId, string Password, string UUID) {
            getInvoiceStatusbyUUIDRequest inValue = new getInvoiceStatusbyUUIDRequest();
            inValue.Body = new getInvoiceStatusbyUUIDRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.UUID = UUID;
            getInvoiceStatusbyUUIDResponse retVal = ((eArchiveSoap)(this)).getInvoiceStatusbyUUID(inValue);
            return retVal.Body.getInvoiceStatusbyUUIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceStatusbyUUIDResponse> eArchiveSoap.getInvoiceStatusbyUUIDAsync(getInvoiceStatusbyUUIDRequest request) {
            return base.Channel.getInvoiceStatusbyUUIDAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceStatusbyUUIDResponse> getInvoiceStatusbyUUIDAsync(string UserId, string Password, string UUID) {
            getInvoiceStatusbyUUIDRequest inValue = new getInvoiceStatusbyUUIDRequest();
            inValue.Body = new getInvoiceStatusbyUUIDRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.UUID = UUID;
            return ((eArchiveSoap)(this)).getInvoiceStatusbyUUIDAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendEArchiveXmlResponse eArchiveSoap.sendEArchiveXml(sendEArchiveXmlRequest request) {
            return base.Channel.sendEArchiveXml(request);
        }
        
        public byte[] sendEArchiveXml(string UserId, string Password, string XMLDocument) {
            sendEArchiveXmlRequest inValue = new sendEArchiveXmlRequest();
            inValue.Body = new sendEArchiveXmlRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.XMLDocument = XMLDocument;
            sendEArchiveXmlResponse retVal = ((eArchiveSoap)(this)).sendEArchiveXml(inValue);
            return retVal.Body.sendEArchiveXmlResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<sendEArchiveXmlResponse> eArchiveSoap.sendEArchiveXmlAsync(sendEArchiveXmlRequest request) {
            return base.Channel.sendEArchiveXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<sendEArchiveXmlResponse> sendEArchiveXmlAsync(string UserId, string Password, string XMLDocument) {
            sendEArchiveXmlRequest inValue = new sendEArchiveXmlRequest();
            inValue.Body = new sendEArchiveXmlRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.XMLDocument = XMLDocument;
            return ((eArchiveSoap)(this)).sendEArchiveXmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendEArchiveXml2Response eArchiveSoap.sendEArchiveXml2(sendEArchiveXml2Request request) {
            return base.Channel.sendEArchiveXml2(request);
        }
        
        public string sendEArchiveXml2(string UserId, string Password, string XMLDocument) {
            sendEArchiveXml2Request inValue = new sendEArchiveXml2Request();
            inValue.Body = new sendEArchiveXml2RequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.XMLDocument = XMLDocument;
            sendEArchiveXml2Response retVal = ((eArchiveSoap)(this)).sendEArchiveXml2(inValue);
            return retVal.Body.sendEArchiveXml2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<sendEArchiveXml2Response> eArchiveSoap.sendEArchiveXml2Async(sendEArchiveXml2Request request) {
            return base.Channel.sendEArchiveXml2Async(request);
        }
        
        public System.Threading.Tasks.Task<sendEArchiveXml2Response> sendEArchiveXml2Async(string UserId, string Password, string XMLDocument) {
            sendEArchiveXml2Request inValue = new sendEArchiveXml2Request();
            inValue.Body = new sendEArchiveXml2RequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.Password = Password;
            inValue.Body.XMLDocument = XMLDocument;
            return ((eArchiveSoap)(this)).sendEArchiveXml2Async(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelEArchiveInvoiceResponse eArchiveSoap.cancelEArchiveInvoice(cancelEArchiveInvoiceRequest request) {
            return base.Channel.cancelEArchiveInvoice(request);
        }
        
        public int cancelEArchiveInvoice(string sessionID, string uuid, string elementId) {
            cancelEArchiveInvoiceRequest inValue = new cancelEArchiveInvoiceRequest();
            inValue.Body = new cancelEArchiveInvoiceRequestBody();
            inValue.Body.sessionID = sessionID;
            inValue.Body.uuid = uuid;
            inValue.Body.elementId = elementId;
            cancelEArchiveInvoiceResponse retVal = ((eArchiveSoap)(this)).cancelEArchiveInvoice(inValue);
            return retVal.Body.cancelEArchiveInvoiceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<cancelEArchiveInvoiceResponse> eArchiveSoap.cancelEArchiveInvoiceAsync(cancelEArchiveInvoiceRequest request) {
            return base.Channel.cancelEArchiveInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<cancelEArchiveInvoiceResponse> cancelEArchiveInvoiceAsync(string sessionID, string uuid, string elementId) {
            cancelEArchiveInvoiceRequest inValue = new cancelEArchiveInvoiceRequest();
            inValue.Body = new cancelEArchiveInvoiceRequestBody();
            inValue.Body.sessionID = sessionID;
            inValue.Body.uuid = uuid;
            inValue.Body.elementId = elementId;
            return ((eArchiveSoap)(this)).cancelEArchiveInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDiagnosisResultResponse eArchiveSoap.GetDiagnosisResult(GetDiagnosisResultRequest request) {
            return base.Channel.GetDiagnosisResult(request);
        }
        
        public DiagnosticGlobalResult GetDiagnosisResult() {
            GetDiagnosisResultRequest inValue = new GetDiagnosisResultRequest();
            inValue.Body = new GetDiagnosisResultRequestBody();
            GetDiagnosisResultResponse retVal = ((eArchiveSoap)(this)).GetDiagnosisResult(inValue);
            return retVal.Body.GetDiagnosisResultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDiagnosisResultResponse> eArchiveSoap.GetDiagnosisResultAsync(GetDiagnosisResultRequest request) {
            return base.Channel.GetDiagnosisResultAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDiagnosisResultResponse> GetDiagnosisResultAsync() {
            GetDiagnosisResultRequest inValue = new GetDiagnosisResultRequest();
            inValue.Body = new GetDiagnosisResultRequestBody();
            return ((eArchiveSoap)(this)).GetDiagnosisResultAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVersionsResponse eArchiveSoap.GetVersions(GetVersionsRequest request) {
            return base.Channel.GetVersions(request);
        }
        
        public ServiceVersionResult GetVersions() {
            GetVersionsRequest inValue = new GetVersionsRequest();
            inValue.Body = new GetVersionsRequestBody();
            GetVersionsResponse retVal = ((eArchiveSoap)(this)).GetVersions(inValue);
            return retVal.Body.GetVersionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVersionsResponse> eArchiveSoap.GetVersionsAsync(GetVersionsRequest request) {
            return base.Channel.GetVersionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVersionsResponse> GetVersionsAsync() {
            GetVersionsRequest inValue = new GetVersionsRequest();
            inValue.Body = new GetVersionsRequestBody();
            return ((eArchiveSoap)(this)).GetVersionsAsync(inValue);
        }
    }
}
