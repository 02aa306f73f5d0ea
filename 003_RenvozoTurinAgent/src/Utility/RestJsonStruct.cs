namespace Renvozo.Turin.Agent.Utility
{
    /// <summary>
    /// JSON body of the device-events upload. The five *Bytes fields are the base64 slots of the
    /// device data (see EventType); a missing slot stays null.
    /// </summary>
    public class RestJsonStruct
    {
        public int userID;
        public string deviceType;
        public string deviceName;
        public string deviceID;
        public string offsetBytes;
        public string sgBytes;
        public string mgBytes;
        public string patientBytes;
        public string alertBytes;
        public ushort algorithmVersion;
        public int fwVersion;
    }
}
