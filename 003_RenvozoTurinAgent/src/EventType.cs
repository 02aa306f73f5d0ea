namespace Renvozo.Turin.Agent
{
    /// <summary>
    /// Slots of the device data array (byte[][]) that a device adaptor returns and the upload
    /// sends, in this order.
    /// </summary>
    public enum EventType
    {
        Offset = 0,
        SensorGlucoseInformation = 1,
        MeterGlucoseInformation = 2,
        PatientInformation = 3,
        Alert = 4
    }
}
