namespace SyroDor.LineSpeedMeter.LsmServer {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LsmSoapApiSoap", Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public class LsmSoapApi : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetSpeedStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisableTestingOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConfirmProfileConfirmationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DelayGettingNewVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConfirmationPeriodicConnectionProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDnsStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPerceptionStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback AcknowledgedMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback DetailedAnalysisOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public LsmSoapApi() {
            this.Url = global::SyroDor.LineSpeedMeter.Properties.Settings.Default.LSMEngine_LsmServer_LsmServerInterface;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetSpeedStatusCompletedEventHandler GetSpeedStatusCompleted;
        
        /// <remarks/>
        public event DisableTestingCompletedEventHandler DisableTestingCompleted;
        
        /// <remarks/>
        public event ConfirmProfileConfirmationCompletedEventHandler ConfirmProfileConfirmationCompleted;
        
        /// <remarks/>
        public event DelayGettingNewVersionCompletedEventHandler DelayGettingNewVersionCompleted;
        
        /// <remarks/>
        public event ConfirmationPeriodicConnectionProfileCompletedEventHandler ConfirmationPeriodicConnectionProfileCompleted;
        
        /// <remarks/>
        public event GetDnsStatusCompletedEventHandler GetDnsStatusCompleted;
        
        /// <remarks/>
        public event GetPerceptionStatusCompletedEventHandler GetPerceptionStatusCompleted;
        
        /// <remarks/>
        public event AcknowledgedMessageCompletedEventHandler AcknowledgedMessageCompleted;
        
        /// <remarks/>
        public event SendFeedbackCompletedEventHandler SendFeedbackCompleted;
        
        /// <remarks/>
        public event DetailedAnalysisCompletedEventHandler DetailedAnalysisCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/GetSpeedStatus", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TestingParameters GetSpeedStatus(string lineSpeedMeterId, Version version, SpeedResult[] downloadResult, SpeedResult[] uploadResult, SpeedResult[] parallelDownloadResult, SpeedResult[] parallelUploadResult, LatencyResult[] latencyResult, ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] md5, bool scheduledTest) {
            object[] results = this.Invoke("GetSpeedStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        downloadResult,
                        uploadResult,
                        parallelDownloadResult,
                        parallelUploadResult,
                        latencyResult,
                        exceptionInfos,
                        interferingProcesses,
                        hostInfo,
                        md5,
                        scheduledTest});
            return ((TestingParameters)(results[0]));
        }
        
        /// <remarks/>
        public void GetSpeedStatusAsync(string lineSpeedMeterId, Version version, SpeedResult[] downloadResult, SpeedResult[] uploadResult, SpeedResult[] parallelDownloadResult, SpeedResult[] parallelUploadResult, LatencyResult[] latencyResult, ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, byte[] md5, bool scheduledTest) {
            this.GetSpeedStatusAsync(lineSpeedMeterId, version, downloadResult, uploadResult, parallelDownloadResult, parallelUploadResult, latencyResult, exceptionInfos, interferingProcesses, hostInfo, md5, scheduledTest, null);
        }
        
        /// <remarks/>
        public void GetSpeedStatusAsync(string lineSpeedMeterId, Version version, SpeedResult[] downloadResult, SpeedResult[] uploadResult, SpeedResult[] parallelDownloadResult, SpeedResult[] parallelUploadResult, LatencyResult[] latencyResult, ExceptionInfo[] exceptionInfos, string[] interferingProcesses, HostInfo hostInfo, byte[] md5, bool scheduledTest, object userState) {
            if ((this.GetSpeedStatusOperationCompleted == null)) {
                this.GetSpeedStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpeedStatusOperationCompleted);
            }
            this.InvokeAsync("GetSpeedStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        downloadResult,
                        uploadResult,
                        parallelDownloadResult,
                        parallelUploadResult,
                        latencyResult,
                        exceptionInfos,
                        interferingProcesses,
                        hostInfo,
                        md5,
                        scheduledTest}, this.GetSpeedStatusOperationCompleted, userState);
        }
        
        private void OnGetSpeedStatusOperationCompleted(object arg) {
            if ((this.GetSpeedStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSpeedStatusCompleted(this, new GetSpeedStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/DisableTesting", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DisableTesting(string lineSpeedMeterId, Version version) {
            object[] results = this.Invoke("DisableTesting", new object[] {
                        lineSpeedMeterId,
                        version});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DisableTestingAsync(string lineSpeedMeterId, Version version) {
            this.DisableTestingAsync(lineSpeedMeterId, version, null);
        }
        
        /// <remarks/>
        public void DisableTestingAsync(string lineSpeedMeterId, Version version, object userState) {
            if ((this.DisableTestingOperationCompleted == null)) {
                this.DisableTestingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDisableTestingOperationCompleted);
            }
            this.InvokeAsync("DisableTesting", new object[] {
                        lineSpeedMeterId,
                        version}, this.DisableTestingOperationCompleted, userState);
        }
        
        private void OnDisableTestingOperationCompleted(object arg) {
            if ((this.DisableTestingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DisableTestingCompleted(this, new DisableTestingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/ConfirmProfileConfirmation", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ConfirmProfileConfirmation(string lineSpeedMeterId, Version version, long timeToNextProfileConfirmationMSecs) {
            object[] results = this.Invoke("ConfirmProfileConfirmation", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextProfileConfirmationMSecs});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void ConfirmProfileConfirmationAsync(string lineSpeedMeterId, Version version, long timeToNextProfileConfirmationMSecs) {
            this.ConfirmProfileConfirmationAsync(lineSpeedMeterId, version, timeToNextProfileConfirmationMSecs, null);
        }
        
        /// <remarks/>
        public void ConfirmProfileConfirmationAsync(string lineSpeedMeterId, Version version, long timeToNextProfileConfirmationMSecs, object userState) {
            if ((this.ConfirmProfileConfirmationOperationCompleted == null)) {
                this.ConfirmProfileConfirmationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfirmProfileConfirmationOperationCompleted);
            }
            this.InvokeAsync("ConfirmProfileConfirmation", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextProfileConfirmationMSecs}, this.ConfirmProfileConfirmationOperationCompleted, userState);
        }
        
        private void OnConfirmProfileConfirmationOperationCompleted(object arg) {
            if ((this.ConfirmProfileConfirmationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConfirmProfileConfirmationCompleted(this, new ConfirmProfileConfirmationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/DelayGettingNewVersion", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DelayGettingNewVersion(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs) {
            object[] results = this.Invoke("DelayGettingNewVersion", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextReminderMSecs});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DelayGettingNewVersionAsync(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs) {
            this.DelayGettingNewVersionAsync(lineSpeedMeterId, version, timeToNextReminderMSecs, null);
        }
        
        /// <remarks/>
        public void DelayGettingNewVersionAsync(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs, object userState) {
            if ((this.DelayGettingNewVersionOperationCompleted == null)) {
                this.DelayGettingNewVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDelayGettingNewVersionOperationCompleted);
            }
            this.InvokeAsync("DelayGettingNewVersion", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextReminderMSecs}, this.DelayGettingNewVersionOperationCompleted, userState);
        }
        
        private void OnDelayGettingNewVersionOperationCompleted(object arg) {
            if ((this.DelayGettingNewVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DelayGettingNewVersionCompleted(this, new DelayGettingNewVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/ConfirmationPeriodicConnecti" +
            "onProfile", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ConfirmationPeriodicConnectionProfile(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs) {
            object[] results = this.Invoke("ConfirmationPeriodicConnectionProfile", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextReminderMSecs});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void ConfirmationPeriodicConnectionProfileAsync(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs) {
            this.ConfirmationPeriodicConnectionProfileAsync(lineSpeedMeterId, version, timeToNextReminderMSecs, null);
        }
        
        /// <remarks/>
        public void ConfirmationPeriodicConnectionProfileAsync(string lineSpeedMeterId, Version version, long timeToNextReminderMSecs, object userState) {
            if ((this.ConfirmationPeriodicConnectionProfileOperationCompleted == null)) {
                this.ConfirmationPeriodicConnectionProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfirmationPeriodicConnectionProfileOperationCompleted);
            }
            this.InvokeAsync("ConfirmationPeriodicConnectionProfile", new object[] {
                        lineSpeedMeterId,
                        version,
                        timeToNextReminderMSecs}, this.ConfirmationPeriodicConnectionProfileOperationCompleted, userState);
        }
        
        private void OnConfirmationPeriodicConnectionProfileOperationCompleted(object arg) {
            if ((this.ConfirmationPeriodicConnectionProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConfirmationPeriodicConnectionProfileCompleted(this, new ConfirmationPeriodicConnectionProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/GetDnsStatus", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DnsStatus GetDnsStatus(string lineSpeedMeterId, Version version, DnsResult[] dnsResult, HostInfo hostInfo) {
            object[] results = this.Invoke("GetDnsStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        dnsResult,
                        hostInfo});
            return ((DnsStatus)(results[0]));
        }
        
        /// <remarks/>
        public void GetDnsStatusAsync(string lineSpeedMeterId, Version version, DnsResult[] dnsResult, HostInfo hostInfo) {
            this.GetDnsStatusAsync(lineSpeedMeterId, version, dnsResult, hostInfo, null);
        }
        
        /// <remarks/>
        public void GetDnsStatusAsync(string lineSpeedMeterId, Version version, DnsResult[] dnsResult, HostInfo hostInfo, object userState) {
            if ((this.GetDnsStatusOperationCompleted == null)) {
                this.GetDnsStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDnsStatusOperationCompleted);
            }
            this.InvokeAsync("GetDnsStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        dnsResult,
                        hostInfo}, this.GetDnsStatusOperationCompleted, userState);
        }
        
        private void OnGetDnsStatusOperationCompleted(object arg) {
            if ((this.GetDnsStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDnsStatusCompleted(this, new GetDnsStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/GetPerceptionStatus", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PerceptionStatus GetPerceptionStatus(string lineSpeedMeterId, Version version, PerceptionResult perceptionResult) {
            object[] results = this.Invoke("GetPerceptionStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        perceptionResult});
            return ((PerceptionStatus)(results[0]));
        }
        
        /// <remarks/>
        public void GetPerceptionStatusAsync(string lineSpeedMeterId, Version version, PerceptionResult perceptionResult) {
            this.GetPerceptionStatusAsync(lineSpeedMeterId, version, perceptionResult, null);
        }
        
        /// <remarks/>
        public void GetPerceptionStatusAsync(string lineSpeedMeterId, Version version, PerceptionResult perceptionResult, object userState) {
            if ((this.GetPerceptionStatusOperationCompleted == null)) {
                this.GetPerceptionStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPerceptionStatusOperationCompleted);
            }
            this.InvokeAsync("GetPerceptionStatus", new object[] {
                        lineSpeedMeterId,
                        version,
                        perceptionResult}, this.GetPerceptionStatusOperationCompleted, userState);
        }
        
        private void OnGetPerceptionStatusOperationCompleted(object arg) {
            if ((this.GetPerceptionStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPerceptionStatusCompleted(this, new GetPerceptionStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/AcknowledgedMessage", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AcknowledgedMessage(string lineSpeedMeterId, Version version, int messageId) {
            object[] results = this.Invoke("AcknowledgedMessage", new object[] {
                        lineSpeedMeterId,
                        version,
                        messageId});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AcknowledgedMessageAsync(string lineSpeedMeterId, Version version, int messageId) {
            this.AcknowledgedMessageAsync(lineSpeedMeterId, version, messageId, null);
        }
        
        /// <remarks/>
        public void AcknowledgedMessageAsync(string lineSpeedMeterId, Version version, int messageId, object userState) {
            if ((this.AcknowledgedMessageOperationCompleted == null)) {
                this.AcknowledgedMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAcknowledgedMessageOperationCompleted);
            }
            this.InvokeAsync("AcknowledgedMessage", new object[] {
                        lineSpeedMeterId,
                        version,
                        messageId}, this.AcknowledgedMessageOperationCompleted, userState);
        }
        
        private void OnAcknowledgedMessageOperationCompleted(object arg) {
            if ((this.AcknowledgedMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AcknowledgedMessageCompleted(this, new AcknowledgedMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/SendFeedback", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendFeedback(string lineSpeedMeterId, Version version, string name, string emailAddress, string message) {
            object[] results = this.Invoke("SendFeedback", new object[] {
                        lineSpeedMeterId,
                        version,
                        name,
                        emailAddress,
                        message});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SendFeedbackAsync(string lineSpeedMeterId, Version version, string name, string emailAddress, string message) {
            this.SendFeedbackAsync(lineSpeedMeterId, version, name, emailAddress, message, null);
        }
        
        /// <remarks/>
        public void SendFeedbackAsync(string lineSpeedMeterId, Version version, string name, string emailAddress, string message, object userState) {
            if ((this.SendFeedbackOperationCompleted == null)) {
                this.SendFeedbackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendFeedbackOperationCompleted);
            }
            this.InvokeAsync("SendFeedback", new object[] {
                        lineSpeedMeterId,
                        version,
                        name,
                        emailAddress,
                        message}, this.SendFeedbackOperationCompleted, userState);
        }
        
        private void OnSendFeedbackOperationCompleted(object arg) {
            if ((this.SendFeedbackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendFeedbackCompleted(this, new SendFeedbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://syroDor.com/LineSpeedMeter/WebServices/V401106/DetailedAnalysis", RequestNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", ResponseNamespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DetailedAnalysis(string lineSpeedMeterId, Version version, [System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)] [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfSpeedResult")] SpeedResult[][] downloadResult, [System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)] [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfSpeedResult")] SpeedResult[][] uploadResult, HostInfo hostInfo, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] md5) {
            object[] results = this.Invoke("DetailedAnalysis", new object[] {
                        lineSpeedMeterId,
                        version,
                        downloadResult,
                        uploadResult,
                        hostInfo,
                        md5});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DetailedAnalysisAsync(string lineSpeedMeterId, Version version, SpeedResult[][] downloadResult, SpeedResult[][] uploadResult, HostInfo hostInfo, byte[] md5) {
            this.DetailedAnalysisAsync(lineSpeedMeterId, version, downloadResult, uploadResult, hostInfo, md5, null);
        }
        
        /// <remarks/>
        public void DetailedAnalysisAsync(string lineSpeedMeterId, Version version, SpeedResult[][] downloadResult, SpeedResult[][] uploadResult, HostInfo hostInfo, byte[] md5, object userState) {
            if ((this.DetailedAnalysisOperationCompleted == null)) {
                this.DetailedAnalysisOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDetailedAnalysisOperationCompleted);
            }
            this.InvokeAsync("DetailedAnalysis", new object[] {
                        lineSpeedMeterId,
                        version,
                        downloadResult,
                        uploadResult,
                        hostInfo,
                        md5}, this.DetailedAnalysisOperationCompleted, userState);
        }
        
        private void OnDetailedAnalysisOperationCompleted(object arg) {
            if ((this.DetailedAnalysisCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DetailedAnalysisCompleted(this, new DetailedAnalysisCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
