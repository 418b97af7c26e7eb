namespace SyroDor.LineSpeedMeter.LsmServer {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class HostInfo {
        
        /// <remarks/>
        public string[] dnsServers;
        
        /// <remarks/>
        public string[] defaultGateways;
        
        /// <remarks/>
        public string proxyServerIPAddress;
        
        /// <remarks/>
        public string dotNetVersion;
        
        /// <remarks/>
        public string platform;
        
        /// <remarks/>
        public string operatingSystemVersion;
        
        /// <remarks/>
        public long timeLocal;
        
        /// <remarks/>
        public long timeUtc;
        
        /// <remarks/>
        public long clockResolution;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class Version {
        
        /// <remarks/>
        public int majorVersion;
        
        /// <remarks/>
        public int minorVersion;
        
        /// <remarks/>
        public int build;
        
        /// <remarks/>
        public string culture;
        
        /// <remarks/>
        public string operatingSystem;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class SpeedResult {
        
        /// <remarks/>
        public string resource;
        
        /// <remarks/>
        public System.DateTime timeLocal;
        
        /// <remarks/>
        public System.Guid testGuid;
        
        /// <remarks/>
        public ResultTiming[] resultTimings;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class ResultTiming {
        
        /// <remarks/>
        public long timeIndexTicks;
        
        /// <remarks/>
        public int eventId;
        
        /// <remarks/>
        public long bytes;
        
        /// <remarks/>
        public ExceptionDescription[] exceptions;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class ExceptionDescription {
        
        /// <remarks/>
        public string message;
        
        /// <remarks/>
        public string stackTrace;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class LatencyResult {
        
        /// <remarks/>
        public string latencyTestHost;
        
        /// <remarks/>
        public LatencyTiming[] latencyTiming;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class LatencyTiming {
        
        /// <remarks/>
        public int status;
        
        /// <remarks/>
        public long timeMSecs;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class DnsResult {
        
        /// <remarks/>
        public string domain;
        
        /// <remarks/>
        public long lookupTickCount;
        
        /// <remarks/>
        public bool successfulLookup;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class DnsStatus {
        
        /// <remarks/>
        public bool dnsTestEnabled;
        
        /// <remarks/>
        public string[] domains;
        
        /// <remarks/>
        public long dnsTestPeriodMSecs;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class ExceptionInfo {
        
        /// <remarks/>
        public string exception;
        
        /// <remarks/>
        public long logTime;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class TestingParameters {
        
        /// <remarks/>
        public GeneralParameters generalParameters;
        
        /// <remarks/>
        public SpeedStatus speedStatus;
        
        /// <remarks/>
        public MessageInfo messageInfo;
        
        /// <remarks/>
        public NewVersionInfo newVersionInfo;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class GeneralParameters {
        
        /// <remarks/>
        public bool disableManualTestButton;
        
        /// <remarks/>
        public bool disableProfilePageButton;
        
        /// <remarks/>
        public bool disableResultsPageButton;
        
        /// <remarks/>
        public bool hideLogWindow;
        
        /// <remarks/>
        public bool hideDetailedAnalysisWindow;
        
        /// <remarks/>
        public string[] interferingProcesses;
        
        /// <remarks/>
        public bool uploadResultAffectedByInterferingProcesses;
        
        /// <remarks/>
        public long periodAfterStartupDNSTestMSecs;
        
        /// <remarks/>
        public long periodAfterStartupFirstSpeedTestMSecs;
        
        /// <remarks/>
        public long periodAfterStartupPerceptionCallMSecs;
        
        /// <remarks/>
        public long periodOfSubsequentDnsTestMSecs;
        
        /// <remarks/>
        public long periodOfSubsequentPerceptionCheckMSecs;
        
        /// <remarks/>
        public int soapRetryCount;
        
        /// <remarks/>
        public int soapRetryWaitPeriodMSec;
        
        /// <remarks/>
        public int soapTimeoutMSecs;
        
        /// <remarks/>
        public string windowTitle;
        
        /// <remarks/>
        public byte[] backgroundImageMd5;
        
        /// <remarks/>
        public string backgroundImageUrl;
        
        /// <remarks/>
        public string currentConnectionProfileDescription;
        
        /// <remarks/>
        public string newConnectionProfileDescription;
        
        /// <remarks/>
        public bool requestConnectionProfileConfirmationAfterIPChange;
        
        /// <remarks/>
        public bool showUseExistingButtons;
        
        /// <remarks/>
        public bool requestPeriodicConnectionProfileConfirmation;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class SpeedStatus {
        
        /// <remarks/>
        public bool testsAreDisabled;
        
        /// <remarks/>
        public int[] mSecsOfTestTimeDuringDay;
        
        /// <remarks/>
        public bool downloadSpeedTestEnabled;
        
        /// <remarks/>
        public string[] downloadSpeedTestUri;
        
        /// <remarks/>
        public string[] excludeDownloadSpeedTestUriFromParallelTest;
        
        /// <remarks/>
        public bool uploadSpeedTestEnabled;
        
        /// <remarks/>
        public string[] uploadSpeedTestHost;
        
        /// <remarks/>
        public string[] excludeUploadSpeedTestHostFromParallelTest;
        
        /// <remarks/>
        public bool latencyTestEnabled;
        
        /// <remarks/>
        public string[] latencyTestHost;
        
        /// <remarks/>
        public int latencyLookupCount;
        
        /// <remarks/>
        public int latencyTimeoutMSecs;
        
        /// <remarks/>
        public bool parallelDownloadTestEnabled;
        
        /// <remarks/>
        public bool parallelUploadTestEnabled;
        
        /// <remarks/>
        public bool runUploadAndDownloadSimultaneously;
        
        /// <remarks/>
        public int periodMSecsForThreadsToSettle;
        
        /// <remarks/>
        public int durationOfParallelDownload;
        
        /// <remarks/>
        public int durationOfParallelUpload;
        
        /// <remarks/>
        public long connectionTimeoutMSecs;
        
        /// <remarks/>
        public long downloadDownloadTimeoutMSecs;
        
        /// <remarks/>
        public long downloadUploadTimeoutMSecs;
        
        /// <remarks/>
        public long uploadUploadTimeoutMSecs;
        
        /// <remarks/>
        public int receiveWindowSize;
        
        /// <remarks/>
        public int sendWindowSize;
        
        /// <remarks/>
        public long uploadSize;
        
        /// <remarks/>
        public string httpGetHeader;
        
        /// <remarks/>
        public string httpPostHeader;
        
        /// <remarks/>
        public double lastDownloadSpeedResultKBitsPerSec;
        
        /// <remarks/>
        public double lastUploadSpeedResultKBitsPerSec;
        
        /// <remarks/>
        public double lastLatencySpeedResultMSecs;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class MessageInfo {
        
        /// <remarks/>
        public Message[] messages;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class Message {
        
        /// <remarks/>
        public int MessageId;
        
        /// <remarks/>
        public string MessageUri;
        
        /// <remarks/>
        public string Text;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class NewVersionInfo {
        
        /// <remarks/>
        public string downloadUri;
        
        /// <remarks/>
        public string messageToUser;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class PerceptionStatus {
        
        /// <remarks/>
        public string nameOfIspAndTechnology;
        
        /// <remarks/>
        public PerceptionMetric[] metrics;
        
        /// <remarks/>
        public long periodicCheckForNewPerceptionTimeMSecs;
        
        /// <remarks/>
        public bool perceptionStatusEnabled;
        
        /// <remarks/>
        public long timeToNextSurveyMSecs;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class PerceptionMetric {
        
        /// <remarks/>
        public int metricId;
        
        /// <remarks/>
        public string question;
        
        /// <remarks/>
        public PerceptionOption[] options;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class PerceptionOption {
        
        /// <remarks/>
        public int displayOrder;
        
        /// <remarks/>
        public int optionId;
        
        /// <remarks/>
        public string text;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class PerceptionResult {
        
        /// <remarks/>
        public long timeToNextSurveyMSecs;
        
        /// <remarks/>
        public Perception[] perceptions;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syroDor.com/LineSpeedMeter/WebServices/V401106")]
    public partial class Perception {
        
        /// <remarks/>
        public int metricId;
        
        /// <remarks/>
        public int optionId;
    }
}
