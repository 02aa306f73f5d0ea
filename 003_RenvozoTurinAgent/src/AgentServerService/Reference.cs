namespace Renvozo.Turin.Agent.AgentServerService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AgentServerService.IAgentServerService")]
    public interface IAgentServerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadDeviceEvents", ReplyAction="http://tempuri.org/IAgentServerService/UploadDeviceEventsResponse")]
        int[] UploadDeviceEvents(int userID, string pw, string deviceType, string deviceName, string deviceID, byte[][] data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadTransmitterInfo", ReplyAction="http://tempuri.org/IAgentServerService/UploadTransmitterInfoResponse")]
        bool UploadTransmitterInfo(string TxSNo, string TxName, string TxAddress, int userID, string pw, string TxModelNo, string TxVersion, string TxVersionExtn, int TxFormatVersion, System.DateTime TxStartCalibrationPhaseDt, string TxLastFaultCritical, string TXCurrentCalibPhase, int TxSamplingInterval, bool TxActive);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadThresholds", ReplyAction="http://tempuri.org/IAgentServerService/UploadThresholdsResponse")]
        bool UploadThresholds(int userID, string pw, int GlucoseUnitOfMeasure, int GlucoseLowThreshold, int GlucoseHighThreshold, int GlucoseAlertLowThreshold, int GlucoseAlertHighThreshold, int GlucoseAlarmLowThreshold, int GlucoseAlarmHighThreshold, bool PredectiveFlag, bool RateFlag, int PredectiveMins, float RateOfChange);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadSensorInfo", ReplyAction="http://tempuri.org/IAgentServerService/UploadSensorInfoResponse")]
        bool UploadSensorInfo(string SnSNo, string SNLnkdSNID, string SNUNLnkdSNID, System.DateTime SNInsertionDT, int UserID, string pw, string SNMEP, float SNMSP, bool SnActive);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadAppInfo", ReplyAction="http://tempuri.org/IAgentServerService/UploadAppInfoResponse")]
        bool UploadAppInfo(string AppOS, string AppVersion, int UserID, string pw, string DeviceType, string AppOSVersion, string CountryLanguage, bool AppActive);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadTransmitterInfo_Generic", ReplyAction="http://tempuri.org/IAgentServerService/UploadTransmitterInfo_GenericResponse")]
        bool UploadTransmitterInfo_Generic(string TxSNo, string TxName, string TxAddress, int userID, string pw, string TxModelNo, string TxVersion, string TxVersionExtn, int TxFormatVersion, System.DateTime TxStartCalibrationPhaseDt, string TxLastFaultCritical, string TXCurrentCalibPhase, int TxSamplingInterval, bool TxActive, int TempUserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadThresholds_Generic", ReplyAction="http://tempuri.org/IAgentServerService/UploadThresholds_GenericResponse")]
        bool UploadThresholds_Generic(int userID, string pw, int GlucoseUnitOfMeasure, int GlucoseLowThreshold, int GlucoseHighThreshold, int GlucoseAlertLowThreshold, int GlucoseAlertHighThreshold, int GlucoseAlarmLowThreshold, int GlucoseAlarmHighThreshold, bool PredectiveFlag, bool RateFlag, int PredectiveMins, float RateOfChange, int TempUserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadSensorInfo_Generic", ReplyAction="http://tempuri.org/IAgentServerService/UploadSensorInfo_GenericResponse")]
        bool UploadSensorInfo_Generic(string SnSNo, string SNLnkdSNID, string SNUNLnkdSNID, System.DateTime SNInsertionDT, int UserID, string pw, string SNMEP, float SNMSP, bool SnActive, int TempUserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/UploadAppInfo_Generic", ReplyAction="http://tempuri.org/IAgentServerService/UploadAppInfo_GenericResponse")]
        bool UploadAppInfo_Generic(string AppOS, string AppVersion, int UserID, string pw, string DeviceType, string AppOSVersion, string CountryLanguage, bool AppActive, int TempUserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/GetLastEventDate", ReplyAction="http://tempuri.org/IAgentServerService/GetLastEventDateResponse")]
        System.Nullable<System.DateTime> GetLastEventDate(int userID, string deviceName, string deviceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/GetDeviceResumePoints", ReplyAction="http://tempuri.org/IAgentServerService/GetDeviceResumePointsResponse")]
        System.Nullable<int>[] GetDeviceResumePoints(int userID, string pw, string deviceName, string deviceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/GetUserIDByUserEmail", ReplyAction="http://tempuri.org/IAgentServerService/GetUserIDByUserEmailResponse")]
        int GetUserIDByUserEmail(string userEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAgentServerService/GetUserEmailByUserID", ReplyAction="http://tempuri.org/IAgentServerService/GetUserEmailByUserIDResponse")]
        string GetUserEmailByUserID(int userID);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAgentServerServiceChannel : Renvozo.Turin.Agent.AgentServerService.IAgentServerService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AgentServerServiceClient : System.ServiceModel.ClientBase<Renvozo.Turin.Agent.AgentServerService.IAgentServerService>, Renvozo.Turin.Agent.AgentServerService.IAgentServerService {
        
        public AgentServerServiceClient() {
        }
        
        public AgentServerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AgentServerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AgentServerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AgentServerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int[] UploadDeviceEvents(int userID, string pw, string deviceType, string deviceName, string deviceID, byte[][] data) {
            return base.Channel.UploadDeviceEvents(userID, pw, deviceType, deviceName, deviceID, data);
        }
        
        public bool UploadTransmitterInfo(string TxSNo, string TxName, string TxAddress, int userID, string pw, string TxModelNo, string TxVersion, string TxVersionExtn, int TxFormatVersion, System.DateTime TxStartCalibrationPhaseDt, string TxLastFaultCritical, string TXCurrentCalibPhase, int TxSamplingInterval, bool TxActive) {
            return base.Channel.UploadTransmitterInfo(TxSNo, TxName, TxAddress, userID, pw, TxModelNo, TxVersion, TxVersionExtn, TxFormatVersion, TxStartCalibrationPhaseDt, TxLastFaultCritical, TXCurrentCalibPhase, TxSamplingInterval, TxActive);
        }
        
        public bool UploadThresholds(int userID, string pw, int GlucoseUnitOfMeasure, int GlucoseLowThreshold, int GlucoseHighThreshold, int GlucoseAlertLowThreshold, int GlucoseAlertHighThreshold, int GlucoseAlarmLowThreshold, int GlucoseAlarmHighThreshold, bool PredectiveFlag, bool RateFlag, int PredectiveMins, float RateOfChange) {
            return base.Channel.UploadThresholds(userID, pw, GlucoseUnitOfMeasure, GlucoseLowThreshold, GlucoseHighThreshold, GlucoseAlertLowThreshold, GlucoseAlertHighThreshold, GlucoseAlarmLowThreshold, GlucoseAlarmHighThreshold, PredectiveFlag, RateFlag, PredectiveMins, RateOfChange);
        }
        
        public bool UploadSensorInfo(string SnSNo, string SNLnkdSNID, string SNUNLnkdSNID, System.DateTime SNInsertionDT, int UserID, string pw, string SNMEP, float SNMSP, bool SnActive) {
            return base.Channel.UploadSensorInfo(SnSNo, SNLnkdSNID, SNUNLnkdSNID, SNInsertionDT, UserID, pw, SNMEP, SNMSP, SnActive);
        }
        
        public bool UploadAppInfo(string AppOS, string AppVersion, int UserID, string pw, string DeviceType, string AppOSVersion, string CountryLanguage, bool AppActive) {
            return base.Channel.UploadAppInfo(AppOS, AppVersion, UserID, pw, DeviceType, AppOSVersion, CountryLanguage, AppActive);
        }
        
        public bool UploadTransmitterInfo_Generic(string TxSNo, string TxName, string TxAddress, int userID, string pw, string TxModelNo, string TxVersion, string TxVersionExtn, int TxFormatVersion, System.DateTime TxStartCalibrationPhaseDt, string TxLastFaultCritical, string TXCurrentCalibPhase, int TxSamplingInterval, bool TxActive, int TempUserID) {
            return base.Channel.UploadTransmitterInfo_Generic(TxSNo, TxName, TxAddress, userID, pw, TxModelNo, TxVersion, TxVersionExtn, TxFormatVersion, TxStartCalibrationPhaseDt, TxLastFaultCritical, TXCurrentCalibPhase, TxSamplingInterval, TxActive, TempUserID);
        }
        
        public bool UploadThresholds_Generic(int userID, string pw, int GlucoseUnitOfMeasure, int GlucoseLowThreshold, int GlucoseHighThreshold, int GlucoseAlertLowThreshold, int GlucoseAlertHighThreshold, int GlucoseAlarmLowThreshold, int GlucoseAlarmHighThreshold, bool PredectiveFlag, bool RateFlag, int PredectiveMins, float RateOfChange, int TempUserID) {
            return base.Channel.UploadThresholds_Generic(userID, pw, GlucoseUnitOfMeasure, GlucoseLowThreshold, GlucoseHighThreshold, GlucoseAlertLowThreshold, GlucoseAlertHighThreshold, GlucoseAlarmLowThreshold, GlucoseAlarmHighThreshold, PredectiveFlag, RateFlag, PredectiveMins, RateOfChange, TempUserID);
        }
        
        public bool UploadSensorInfo_Generic(string SnSNo, string SNLnkdSNID, string SNUNLnkdSNID, System.DateTime SNInsertionDT, int UserID, string pw, string SNMEP, float SNMSP, bool SnActive, int TempUserID) {
            return base.Channel.UploadSensorInfo_Generic(SnSNo, SNLnkdSNID, SNUNLnkdSNID, SNInsertionDT, UserID, pw, SNMEP, SNMSP, SnActive, TempUserID);
        }
        
        public bool UploadAppInfo_Generic(string AppOS, string AppVersion, int UserID, string pw, string DeviceType, string AppOSVersion, string CountryLanguage, bool AppActive, int TempUserID) {
            return base.Channel.UploadAppInfo_Generic(AppOS, AppVersion, UserID, pw, DeviceType, AppOSVersion, CountryLanguage, AppActive, TempUserID);
        }
        
        public System.Nullable<System.DateTime> GetLastEventDate(int userID, string deviceName, string deviceID) {
            return base.Channel.GetLastEventDate(userID, deviceName, deviceID);
        }
        
        public System.Nullable<int>[] GetDeviceResumePoints(int userID, string pw, string deviceName, string deviceID) {
            return base.Channel.GetDeviceResumePoints(userID, pw, deviceName, deviceID);
        }
        
        public int GetUserIDByUserEmail(string userEmail) {
            return base.Channel.GetUserIDByUserEmail(userEmail);
        }
        
        public string GetUserEmailByUserID(int userID) {
            return base.Channel.GetUserEmailByUserID(userID);
        }
    }
}
