using System;
using System.Linq;
using CommunicationCommonLibrary.Response;

namespace Renvozo.Turin.USB.OBRIDEX.Responses
{
    /// <summary>
    /// One 27-byte sensor glucose record (algorithm version below 5), laid out as 002's
    /// SensorGlucoseLongEvent.
    /// </summary>
    public class SensorGlucoseEvent
    {
        public uint SensorID { get; private set; }

        public static SensorGlucoseEvent Factory(byte[] bytes)
        {
            SensorGlucoseLongEvent logEvent = new SensorGlucoseLongEvent(bytes.ToList(), false);
            return new SensorGlucoseEvent { SensorID = Convert.ToUInt32(logEvent.SensorID) };
        }
    }

    /// <summary>
    /// One 41-byte sensor glucose record (firmware 60401 and up), laid out as 002's
    /// Gen16SensorGlucoseLongEvent60400.
    /// </summary>
    public class SensorGlucoseEvent60401
    {
        public uint SensorID { get; private set; }

        public static SensorGlucoseEvent60401 Factory(byte[] bytes)
        {
            Gen16SensorGlucoseLongEvent60400 logEvent = new Gen16SensorGlucoseLongEvent60400(bytes.ToList(), false);
            return new SensorGlucoseEvent60401 { SensorID = Convert.ToUInt32(logEvent.SensorID) };
        }
    }

    /// <summary>
    /// One 97-byte sensor glucose record (firmware 60205 and 60207 up), laid out as 002's
    /// Gen16SensorGlucoseLongEvent60205.
    /// </summary>
    public class SensorGlucoseEvent60205
    {
        public uint SensorID { get; private set; }

        public static SensorGlucoseEvent60205 Factory(byte[] bytes)
        {
            Gen16SensorGlucoseLongEvent60205 logEvent = new Gen16SensorGlucoseLongEvent60205(bytes.ToList(), false);
            return new SensorGlucoseEvent60205 { SensorID = Convert.ToUInt32(logEvent.SensorID) };
        }
    }

    /// <summary>
    /// One 92-byte sensor glucose record (algorithm version 5, older firmware), laid out as 002's
    /// Gen16SensorGlucoseLongEvent.
    /// </summary>
    public class SensorGlucoseEventAlgo5
    {
        public uint SensorID { get; private set; }

        public static SensorGlucoseEventAlgo5 Factory(byte[] bytes)
        {
            Gen16SensorGlucoseLongEvent logEvent = new Gen16SensorGlucoseLongEvent(bytes.ToList(), false);
            return new SensorGlucoseEventAlgo5 { SensorID = Convert.ToUInt32(logEvent.SensorID) };
        }
    }
}
