namespace Renvozo.Turin.Agent.AgentServerService {
    using System;
    
    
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
}
