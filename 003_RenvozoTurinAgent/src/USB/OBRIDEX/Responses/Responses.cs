using System;
using System.Linq;
using CommunicationCommonLibrary.Util;

namespace Renvozo.Turin.USB.OBRIDEX.Responses
{
    /// <summary>
    /// A reply read from the reader, kept as the payload bytes that GetBytes returns and Factory
    /// reads back.
    /// </summary>
    public class Response
    {
        protected byte[] bytes = new byte[0];

        public static T Factory<T>(byte[] bytes) where T : Response, new()
        {
            T response = new T();
            response.bytes = bytes;
            return response;
        }

        public byte[] GetBytes()
        {
            return bytes;
        }
    }

    #region First and last record numbers

    /// <summary>
    /// The lowest and highest record numbers of one log; both are 0 when the log is empty.
    /// </summary>
    public class FirstAndLastRecordNumbersResponse
    {
        public int FirstRecordNumber { get; set; }
        public int LastRecordNumber { get; set; }
    }

    public class AlertsReadFirstAndLastRecordNumbersResponse : FirstAndLastRecordNumbersResponse { }
    public class PatientEventsReadFirstAndLastRecordNumbersResponse : FirstAndLastRecordNumbersResponse { }
    public class ManualGlucoseReadFirstAndLastRecordNumbersResponse : FirstAndLastRecordNumbersResponse { }
    public class SensorGlucoseReadFirstAndLastRecordNumbersResponse : FirstAndLastRecordNumbersResponse { }

    #endregion

    #region Read log

    /// <summary>
    /// Alert log reply: [start 2][end 2][sensor ID 4][units 1][records].
    /// </summary>
    public class AlertsReadLogResponse : Response { }

    /// <summary>
    /// Patient event log reply: [start 2][end 2][records].
    /// </summary>
    public class PatientEventsReadLogResponse : Response { }
    public class PatientEventsReadLogResponse60205 : Response { }

    /// <summary>
    /// Blood glucose (meter) log reply: [start 2][end 2][units 1][records].
    /// </summary>
    public class ManualGlucoseReadLogResponse : Response { }
    public class ManualGlucoseReadLogResponse60205 : Response { }
    public class ManualGlucoseReadLogResponse60401 : Response { }

    /// <summary>
    /// Sensor glucose log reply (long format): [units 1][start 3][end 3][records]. The record
    /// numbers are read as 002's ReadLogSensorGlucoseInRecordNumberRangeLongResponse reads them.
    /// </summary>
    public class SensorGlucoseReadLogResponse : Response
    {
        public const int HeaderSize = 7;

        public uint StartRecordNumber
        {
            get { return GetRecordNumber(1); }
        }

        public uint EndRecordNumber
        {
            get { return GetRecordNumber(4); }
        }

        public byte[] SensorGlucoseData
        {
            get { return bytes.Skip(HeaderSize).ToArray(); }
        }

        private uint GetRecordNumber(int offset)
        {
            return Convert.ToUInt32(Helper.ToDecimal(Helper.BytesToString(bytes.Skip(offset).Take(3).ToArray())));
        }
    }

    public class SensorGlucoseReadLogResponse60205 : SensorGlucoseReadLogResponse { }
    public class SensorGlucoseReadLogResponse60401 : SensorGlucoseReadLogResponse { }
    public class SensorGlucoseReadLogResponseAlgo5 : SensorGlucoseReadLogResponse { }

    #endregion
}
