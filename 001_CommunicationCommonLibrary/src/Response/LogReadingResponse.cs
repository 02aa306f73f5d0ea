/*
 * Decodes binary reply payloads for sensor glucose and alarm/alert commands into typed fields and
 * lists of event objects. Each response class derives from ResponseBase and reads the inherited
 * responseMessageBytes list right after the base constructor runs. Each class finds its fields
 * through a private or public Offset table, with a matching Size table for multi-byte or ranged
 * reads. Single-record responses pick values from fixed positions. Log responses read a short
 * header, then repeatedly build an event from the head of a byte list and remove that event's
 * GetSize() bytes, so the next event always starts at index zero. Multi-byte integers come from
 * BitConverter, and display text for units, flags, dates and trend comes from the helper classes.
 */
namespace CommunicationCommonLibrary.Response {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CommunicationCommonLibrary.Command;
    using CommunicationCommonLibrary.Connection;
    using CommunicationCommonLibrary.Util;
    using CommunicationCommonLibrary.Common;
    using System.Globalization;
    /// <summary>
    /// Decodes the most recent sensor glucose reading, a fixed 47-byte payload, into display
    /// strings. Construction ends in an exception instead of an object when the sensor ID field is
    /// zero.
    /// </summary>
    public class ReadMostRecentSensorGlucoseMeasLongResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Byte positions of each field. Each offset is the previous offset plus its width, e.g.
        /// RawSensorData at 11 plus 16 bytes puts Accelerometer at 27. The last field sits at 46,
        /// so the payload must hold at least 47 bytes.
        /// </summary>
        private static class Offset
        {
            public const ushort SensorID = 0;
            public const ushort ReadingDate = 4;
            public const ushort ReadingTime = 6;
            public const ushort SensorUnits = 8;
            public const ushort SensorValue = 9;
            public const ushort RawSensorData = 11;
            public const ushort Accelerometer = 27;
            public const ushort AccelerometerTemperature = 29;
            public const ushort SensorTrendValue = 30;
            public const ushort SensorTrendDirection = 32;
            public const ushort GlucoseAlarmFlags = 33;
            public const ushort GlucoseAlertFlags = 34;
            public const ushort RateAlertFlags = 35;
            public const ushort PredictiveAlertFlags = 36;
            public const ushort HardwareStatusFlags = 37;
            public const ushort ReadAlertFlags = 38;
            public const ushort ReplacementStatusFlags = 39;
            public const ushort CalibrationStatusFlags = 40;
            public const ushort ReaderStatusFlags = 41;
            public const ushort ReaderBatteryFlags = 42;
            public const ushort SnoozeStatusFlags = 43;
            public const ushort SensorFieldCurrent = 44;
            public const ushort BatteryVoltageIndicator = 46;
        }

        /// <summary>
        /// Field widths. In this class only RawSensorData and Accelerometer are read through these,
        /// via GetRange. The other fields are read at their offset by a fixed-width BitConverter
        /// call or a single index.
        /// </summary>
        private static class Size
        {
            public const ushort SensorID = 4;
            public const ushort ReadingDate = 2;
            public const ushort ReadingTime = 2;
            public const ushort SensorUnits = 1;
            public const ushort SensorValue = 2;
            public const ushort RawSensorData = 16;
            public const ushort Accelerometer = 2;
            public const ushort AccelerometerTemperature = 1;
            public const ushort SensorTrendValue = 2;
            public const ushort SensorTrendDirection = 1;
            public const ushort GlucoseAlarmFlags = 1;
            public const ushort GlucoseAlertFlags = 1;
            public const ushort RateAlertFlags = 1;
            public const ushort PredictiveAlertFlags = 1;
            public const ushort HardwareStatusFlags = 1;
            public const ushort ReadAlertFlags = 1;
            public const ushort ReplacementStatusFlags = 1;
            public const ushort CalibrationStatusFlags = 1;
            public const ushort ReaderStatusFlags = 1;
            public const ushort ReaderBatteryFlags = 1;
            public const ushort SnoozeStatusFlags = 1;
            public const ushort SensorFieldCurrent = 2;
            public const ushort BatteryVoltageIndicator = 1;
        }

        /// <summary>
        /// Every field starts as an empty string. A successful construction assigns all of them,
        /// but ReadingDate and ReadingTime are assigned empty when either raw value is zero.
        /// </summary>
        public string SensorID = string.Empty;
        public string ReadingDate = string.Empty;
        public string ReadingTime = string.Empty;
        public string SensorUnits = string.Empty;
        public string SensorValue = string.Empty;
        public string RawSensorData = string.Empty;
        public string Accelerometer = string.Empty;
        public string AccelerometerTemperature = string.Empty;
        public string SensorTrendValue = string.Empty;
        public string SensorTrendDirection = string.Empty;
        public string GlucoseAlarmFlags = string.Empty;
        public string GlucoseAlertFlags = string.Empty;
        public string RateAlertFlags = string.Empty;
        public string PredictiveAlertFlags = string.Empty;
        public string HardwareStatusFlags = string.Empty;
        public string ReadAlertFlags = string.Empty;
        public string ReplacementStatusFlags = string.Empty;
        public string CalibrationStatusFlags = string.Empty;
        public string ReaderStatusFlags = string.Empty;
        public string ReaderBatteryFlags = string.Empty;
        public string SnoozeStatusFlags = string.Empty;
        public string SensorFieldCurrent = string.Empty;
       
        public string BatteryVoltageIndicator = string.Empty;

        /// <summary>
        /// Renders the 32-bit ID as its top byte in two-digit uppercase hex inside "(0x..)",
        /// followed by its low 24 bits in decimal. For example, 0x0A00012C becomes "(0x0A) 300". An
        /// all-ones ID (uint.MaxValue) is shown as "N/A".
        /// </summary>
        private string GetFormattedSensorID(uint sensorID)
        {
            if (Convert.ToUInt32(sensorID) == uint.MaxValue)
            {
                return "N/A";
            }
            else
            {
                // Masks the top byte and shifts it down 24 bits, e.g. 0x0A00012C gives 0x0A.
                byte deviceSource = Convert.ToByte((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);
                // ToString("X") drops leading zeros, so PadLeft supplies the two-character width;
                // 0x05 becomes "05".
                string strDeviceSource = String.Format("{0:D2}", deviceSource.ToString("X").PadLeft(2, '0'));
                // The low 24 bits are printed as plain decimal with no padding, so 0x0A000007
                // gives "(0x0A) 7".
                string formattedSerialNumber = "(0x" + strDeviceSource +")"+" " + (Convert.ToUInt32(sensorID) & 0x00FFFFFF).ToString();
                return formattedSerialNumber;
            }
        }
        /// <summary>
        /// Parses the fields in payload order. Any failure, including the zero-ID case, is logged
        /// through CommLibraryLogger.ErrorDump and rethrown, so the caller gets either a filled
        /// object or an exception.
        /// </summary>
        public ReadMostRecentSensorGlucoseMeasLongResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                // Bytes 0-3 are read as a 32-bit integer in the host byte order BitConverter uses,
                // which is little-endian on common .NET platforms.
                uint sensorID = System.BitConverter.ToUInt32(responseMessageBytes.ToArray(), 0);
                // A zero ID is treated as having no record. Throwing here stops all later parsing,
                // and the catch below logs it as an error before rethrowing.
                if (sensorID == 0)
                {
                    throw new Exception("No record available");
                }

                SensorID = GetFormattedSensorID(sensorID);

                ushort sensorDate = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.ReadingDate);
                ushort sensorTime = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.ReadingTime);
                // If either half is zero, both date and time are left empty, so a reading never
                // shows a date without a time or a time without a date.
                if (sensorDate == 0 || sensorTime == 0)
                {
                    ReadingDate = string.Empty;
                    ReadingTime = string.Empty;
                }
                else
                {
                    // The raw date and time are first converted to text. GMTToDisplayDateTime then
                    // builds a DateTime from that text, and the final strings are re-rendered with
                    // the MM/dd/yyyy and HH:mm:ss patterns.
                    ReadingDate = DateUtil.SensorDateToDisplayDate(sensorDate, false);
                    ReadingTime = DateUtil.SensorTimeToDisplayTime(sensorTime, false);
                    DateTime gmtToDisp = DateUtil.GMTToDisplayDateTime(ReadingDate, ReadingTime, true);
                    ReadingDate = gmtToDisp.ToString("MM/dd/yyyy");
                    ReadingTime = gmtToDisp.ToString("HH:mm:ss");   
                }

                // Byte 8 is a unit code that Helper.GetGlucoseUnits turns into text. SensorValue
                // is the unsigned 16-bit number at bytes 9-10, written as a plain decimal without
                // any scaling.
                SensorUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[(int)Offset.SensorUnits]);
                SensorValue = Convert.ToString(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.SensorValue));

                // The 16 raw bytes at 11-26 and the two accelerometer bytes at 27-28 are copied
                // out with GetRange and passed to CommonSensorGlucose for formatting.
                RawSensorData = CommonSensorGlucose.GetRawSensorData(responseMessageBytes.GetRange((int)Offset.RawSensorData, (int)Size.RawSensorData).ToArray());
                Accelerometer = CommonSensorGlucose.GetAccelerometer(responseMessageBytes.GetRange((int)Offset.Accelerometer, (int)Size.Accelerometer).ToArray());
                // The temperature is one unsigned byte, so its text is always a whole number from
                // 0 to 255.
                AccelerometerTemperature = Convert.ToString(responseMessageBytes.ToArray()[(int)Offset.AccelerometerTemperature]);

                // The trend is a signed 16-bit count of tenths. A raw -15 becomes -1.5 and is
                // shown with two decimals as -1.50, using the current culture's decimal separator.
                float sensorTrendValue = System.BitConverter.ToInt16(responseMessageBytes.ToArray(), (int)Offset.SensorTrendValue) / (float)10.0;
                SensorTrendValue = String.Format("{0:f2}", sensorTrendValue);
                // Bytes 32 through 43 are one code or flag byte each, and each is decoded to text
                // by its own CommonSensorGlucose helper.
                SensorTrendDirection = CommonSensorGlucose.GetSensorTrendDirection(responseMessageBytes.ToArray()[(int)Offset.SensorTrendDirection]);
                GlucoseAlarmFlags = CommonSensorGlucose.GetGlucoseAlarmFlags(responseMessageBytes.ToArray()[(int)Offset.GlucoseAlarmFlags]);
                GlucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlertFlags(responseMessageBytes.ToArray()[(int)Offset.GlucoseAlertFlags]);
                RateAlertFlags = CommonSensorGlucose.GetRateAlertStatus(responseMessageBytes.ToArray()[(int)Offset.RateAlertFlags]);
                PredictiveAlertFlags = CommonSensorGlucose.GetPredictiveStatus(responseMessageBytes.ToArray()[(int)Offset.PredictiveAlertFlags]);
                HardwareStatusFlags = CommonSensorGlucose.GetSensorHardwareStatus(responseMessageBytes.ToArray()[(int)Offset.HardwareStatusFlags]);
                ReadAlertFlags = CommonSensorGlucose.GetAlertStatus(responseMessageBytes.ToArray()[(int)Offset.ReadAlertFlags]);
                ReplacementStatusFlags = CommonSensorGlucose.GetReplacementStatus(responseMessageBytes.ToArray()[(int)Offset.ReplacementStatusFlags]);
                CalibrationStatusFlags = CommonSensorGlucose.GetCalibrationStatus(responseMessageBytes.ToArray()[(int)Offset.CalibrationStatusFlags]);
                ReaderStatusFlags = CommonSensorGlucose.GetReaderStatus(responseMessageBytes.ToArray()[(int)Offset.ReaderStatusFlags]);
                ReaderBatteryFlags = CommonSensorGlucose.GetReaderBattery(responseMessageBytes.ToArray()[(int)Offset.ReaderBatteryFlags]);
                SnoozeStatusFlags = CommonSensorGlucose.GetSnoozeStatus(responseMessageBytes.ToArray()[(int)Offset.SnoozeStatusFlags]);
                // The field current is read as an unsigned 16-bit number and passed to
                // GetSensorCurrent as its decimal string; a raw 1234 is passed as "1234".
                ushort sensorCurrent = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.SensorFieldCurrent);
                SensorFieldCurrent = CommonSensorGlucose.GetSensorCurrent(Convert.ToString(sensorCurrent));
                // The final byte, at offset 46, is decoded by QuickCommands instead of
                // CommonSensorGlucose. A shorter payload makes one of these reads throw, and the
                // catch logs and rethrows it.
                BatteryVoltageIndicator = CommunicationCommonLibrary.Command.QuickCommands.GetBatteryVoltageIndicator(responseMessageBytes.ToArray()[(int)Offset.BatteryVoltageIndicator]);

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }//end constructor

        /// <summary>
        /// Returns whatever ResponseBase.GetResponseBytes returns; the override adds nothing.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }//end class


    /// <summary>
    /// Decodes a run of sensor glucose log records, selected by record-number range, into
    /// short-form events exposed through EventCollection.
    /// </summary>
    public class ReadLogSensorGlucoseInRecordNumberRangeShortResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Header layout: one unit byte, then start and end record numbers of three bytes each.
        /// Events begin at byte 7 (1 + 3 + 3).
        /// </summary>
        private static class Offset
        {
            public const ushort _SensorGlucoseUnits = 0;
            public const ushort _StartRecordNo = 1;
            public const ushort _EndRecordNo = 4;
            public const ushort _eventCollection = 7;
        }

        private static class Size
        {
            public const ushort _SensorGlucoseUnits = 1;
            public const ushort _StartRecordNo = 3;
            public const ushort _EndRecordNo = 3;
        }
        /// <summary>
        /// Header values are kept as text. The record numbers hold the strings returned by
        /// Helper.ToDecimal and are converted back to numbers only to count the events.
        /// </summary>
        private string _SensorGlucoseUnits = string.Empty;
        private string _StartRecordNo = string.Empty;
        private string _EndRecordNo = string.Empty;

        /// <summary>
        /// Holds events in payload order. The setter replaces the list, and ParseEvents appends to
        /// whichever list is current at the time.
        /// </summary>
        public List<ILogEvent> EventCollection
        {
            get
            {
                return _eventCollection;
            }
            set
            {
                _eventCollection = value;
            }
        }
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        /// <summary>
        /// Parses the inherited payload through ParseEvents. A failure inside ParseEvents reaches
        /// ErrorDump there and again here before it propagates.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeShortResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray());
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Parses a byte array supplied by the caller with no TCPMessage; ResponseBase is set up
        /// through its parameterless constructor.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeShortResponse(byte[] responseByteArray)
        {
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Reads the header, copies the array into a list, drops the 7 header bytes, then builds
        /// end - start + 1 events, each consuming its own GetSize() bytes from the list head. For
        /// start 10 and end 12, three events are read. Calling it again appends to the existing
        /// collection.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                // The unit byte is stored as the decimal text of its raw code, e.g. "1", and is
                // not mapped through Helper.GetGlucoseUnits.
                _SensorGlucoseUnits = Convert.ToString(responseByteArray[(int)Offset._SensorGlucoseUnits]);
                _StartRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange((int)Offset._StartRecordNo, (int)Size._StartRecordNo).ToArray()));
                _EndRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange((int)Offset._EndRecordNo, (int)Size._EndRecordNo).ToArray()));

                // ToList creates a separate list, so the removals below leave the caller's array
                // untouched.
                List<byte> dataList = responseByteArray.ToList();

                dataList.RemoveRange(0, (int)Offset._eventCollection);
                // The count assumes end is not below start; both values come from the strings set
                // just above.
                uint total = Convert.ToUInt32(_EndRecordNo) - Convert.ToUInt32(_StartRecordNo) + 1;

                for (uint i = 0; i < total; ++i)
                {
                    // Each event reads from the front of dataList, and removing GetSize() bytes
                    // moves to the next record. The event constructor and GetSize must agree on
                    // the record length, or every later event is misaligned.
                    SensorGlucoseShortEvent logEvent = new SensorGlucoseShortEvent(dataList);
                    _eventCollection.Add(logEvent);                    
                    dataList.RemoveRange(0, (int)logEvent.GetSize());
                }
              
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

    }

    /// <summary>
    /// Uses the same header and loop as the short-form range response, but decodes each record as a
    /// SensorGlucoseLongEvent. Its Offset and Size tables are public.
    /// </summary>
    public class ReadLogSensorGlucoseInRecordNumberRangeLongResponse : ResponseBase, IResponse
    {
        public static class Offset
        {
            public const ushort _SensorGlucoseUnits = 0;
            public const ushort _StartRecordNo = 1;
            public const ushort _EndRecordNo = 4;
            public const ushort _eventCollection = 7;
        }

        public static class Size
        {
            public const ushort _SensorGlucoseUnits = 1;
            public const ushort _StartRecordNo = 3;
            public const ushort _EndRecordNo = 3;
        }

        private string _SensorGlucoseUnits = string.Empty;
        private string _StartRecordNo = string.Empty;
        private string _EndRecordNo = string.Empty;
        /// <summary>
        /// Holds the long-form events in payload order; the setter swaps the list that ParseEvents
        /// appends to.
        /// </summary>
        public List<ILogEvent> EventCollection
        {
            get
            {
                return _eventCollection;
            }
            set
            {
                _eventCollection = value;
            }
        }
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        /// <summary>
        /// Delegates to ParseEvents on the inherited payload, and logs and rethrows any failure.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeLongResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray());
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Parses a raw byte array without a TCPMessage, with ResponseBase built through its
        /// parameterless constructor.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeLongResponse(byte[] responseByteArray)
        {
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Reads the header from bytes 0-6, then reads end - start + 1 SensorGlucoseLongEvent
        /// records, each built with false as its second argument and trimmed from the list head by
        /// its GetSize(). Start 1 and end 4 give four records.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _SensorGlucoseUnits = Convert.ToString(responseByteArray[(int)Offset._SensorGlucoseUnits]);
                _StartRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange((int)Offset._StartRecordNo, (int)Size._StartRecordNo).ToArray()));
                _EndRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList().GetRange((int)Offset._EndRecordNo, (int)Size._EndRecordNo).ToArray()));

                // A copy of the array, so trimming it does not alter the input.
                List<byte> dataList = responseByteArray.ToList();

                dataList.RemoveRange(0, (int)Offset._eventCollection);
                uint total = Convert.ToUInt32(_EndRecordNo) - Convert.ToUInt32(_StartRecordNo) + 1;

                for (uint i = 0; i < total; i++)
                {
                    SensorGlucoseLongEvent logEvent = new SensorGlucoseLongEvent(dataList, false);
                    _eventCollection.Add(logEvent);
                    dataList.RemoveRange(0, (int)logEvent.GetSize());
                }
              
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the header length only, 1 + 3 + 3 = 7, the same value as
        /// Offset._eventCollection; it counts no event bytes.
        /// </summary>
        public static int GetSize()
        {
            return (int)Size._SensorGlucoseUnits + (int)Size._StartRecordNo + (int)Size._EndRecordNo;
        }

    }

    /// <summary>
    /// Decodes a date-range glucose reply: a unit byte and two 16-bit counts, followed by long-form
    /// glucose events in GlucoseReadingCollection.
    /// </summary>
    public class ReadGlucoseDateRangeUsbResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Header: unit byte at 0, total count at bytes 1-2, returned count at bytes 3-4; readings
        /// start at byte 5.
        /// </summary>
        private static class Offset
        {
            public const ushort SensorGlucoseUnit = 0;
            public const ushort TotalReadingCount = 1;
            public const ushort MaximumReadingCount = 3;
            public const ushort _glucoseReadingCollection = 5;
        }

        private static class Size
        {
            public const ushort SensorGlucoseUnit = sizeof(Byte);
            public const ushort TotalReadingCount = sizeof(UInt16);
            public const ushort MaximumReadingCount = sizeof(UInt16);
        }

        /// <summary>
        /// Header values stay private. TotalReadingCount is recorded but does not decide how many
        /// readings are parsed.
        /// </summary>
        private byte SensorGlucoseUnit;
        private int TotalReadingCount;
        private int MaximumReadingReturned;

        public List<ILogEvent> GlucoseReadingCollection
        {
            get
            {
                return _glucoseReadingCollection;
            }
            set
            {
                _glucoseReadingCollection = value;
            }
        }

        /// <summary>
        /// Returns the base bytes unchanged.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

        private List<ILogEvent> _glucoseReadingCollection = new List<ILogEvent>();

        public ReadGlucoseDateRangeUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                // Reads the header before dataList is trimmed below, because the trimming shifts
                // these positions away.
                SensorGlucoseUnit = responseMessageBytes.ToArray()[(int)Offset.SensorGlucoseUnit];
                TotalReadingCount = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.TotalReadingCount);
                MaximumReadingReturned = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.MaximumReadingCount);

                // dataList is the inherited list itself, not a copy, so removing the header and
                // each reading also shortens responseMessageBytes. After construction it holds
                // only the bytes past the last parsed reading.
                List<byte> dataList = responseMessageBytes;
                dataList.RemoveRange(0, (int)Offset._glucoseReadingCollection);
                // The loop count is the value at bytes 3-4. With a total of 500 and 100 returned,
                // 100 readings are parsed, each consuming its GetSize() bytes.
                for (uint i = 0; i < MaximumReadingReturned; ++i)
                {
                    SensorGlucoseLongEvent logEvent = new SensorGlucoseLongEvent(dataList, false);
                    _glucoseReadingCollection.Add(logEvent);                    
                    dataList.RemoveRange(0, (int)logEvent.GetSize());
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }
    }

    /// <summary>
    /// Decodes the list of dates with stored sensor glucose values: a 16-bit count followed by that
    /// many GlucoseDateEvent records.
    /// </summary>
    public class ReadLogSensorGluValuesStoredDatesResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort _TotalNumberRecordsRequested = 0;
            public const ushort _EventCollection = 2;

        }
        private static class Size
        {
            public const ushort _TotalNumberRecordsRequested = sizeof(UInt16);

        }

        public List<GlucoseDateEvent> EventCollection
        {
            get
            {
                return _eventCollection;
            }
            set
            {
                _eventCollection = value;
            }
        }
        private List<GlucoseDateEvent> _eventCollection = new List<GlucoseDateEvent>();

        /// <summary>
        /// The count from bytes 0-1, which sets the number of date events read.
        /// </summary>
        private UInt16 totalNumberofDatesStored;
        
        public ReadLogSensorGluValuesStoredDatesResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                totalNumberofDatesStored = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset._TotalNumberRecordsRequested);
                // Aliases the inherited list, so the header and each parsed date are removed from
                // responseMessageBytes as well.
                List<byte> dataList = responseMessageBytes;
                dataList.RemoveRange(0, (int)Offset._EventCollection);
                // A count of zero leaves EventCollection empty. Each date event takes its
                // GetSize() bytes from the front.
                for (uint i = 0; i < totalNumberofDatesStored; ++i)
                {
                    GlucoseDateEvent logEvent = new GlucoseDateEvent(dataList);
                    _eventCollection.Add(logEvent);                  
                    dataList.RemoveRange(0, (int)logEvent.GetSize());
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }
    }

    /// <summary>
    /// Converts two three-byte record numbers into decimal strings, mapping 0xFFFFFF and unparsable
    /// text to "0".
    /// </summary>
    public class ReadFirstandLastSensorGluRecordNumbersByDateResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = 3;
        }

        private static class Size
        {
            public const ushort firstRecordNo = 3;
            public const ushort lastRecordNo = 3;
        }
        public string firstRecordNo = string.Empty;
        public string lastRecordNo = string.Empty;

        /// <summary>
        /// This constructor has no try/catch, so a payload shorter than 6 bytes throws from
        /// GetRange without a log entry.
        /// </summary>
        public ReadFirstandLastSensorGluRecordNumbersByDateResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            UInt32 val = 0;
            // Bytes 0-2 and 3-5 first become text through Helper.BytesToString, and that text is
            // read back as hexadecimal below.
            firstRecordNo = Helper.BytesToString(responseMessageBytes.GetRange((int)Offset.firstRecordNo, (int)Size.firstRecordNo).ToArray());
            lastRecordNo = Helper.BytesToString(responseMessageBytes.GetRange((int)Offset.lastRecordNo, (int)Size.lastRecordNo).ToArray());
            // TryParse sets val to 0 when parsing fails, so bad text yields "0" instead of an
            // exception. Text "00012C" would give 300.
            UInt32.TryParse(firstRecordNo, NumberStyles.HexNumber, null, out val);
            // 0xFFFFFF is 16777215, the largest three-byte value, and it is reported as 0.
            if (val == 0XFFFFFF)//To handle the special invalid case
                val = 0;
            firstRecordNo = val.ToString();
            // val is reused, but TryParse always overwrites it, so the first result cannot carry
            // into the second.
            UInt32.TryParse(lastRecordNo, NumberStyles.HexNumber, null, out val);
            if (val == 0XFFFFFF)//To handle the special invalid case
                val = 0;
            lastRecordNo = val.ToString();
        }
    }

    /// <summary>
    /// Decodes two 16-bit sensor dates, at bytes 0-1 and 2-3, through
    /// DateUtil.SensorDateToDisplayDate with true as the flag. No zero check or GMT adjustment is
    /// applied, and there is no try/catch.
    /// </summary>
    public class ReadEarliestandMostRecentDatesSensorGluRecordResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort earliestDate = 0;
            public const ushort mostRecentDate = 2;
        }

        private static class Size
        {
            public const ushort earliestDate = 2;
            public const ushort mostRecentDate = 2;
        }
        public string earliestDate = string.Empty;
        public string mostRecentDate = string.Empty;

        public ReadEarliestandMostRecentDatesSensorGluRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

            earliestDate = DateUtil.SensorDateToDisplayDate(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.earliestDate), true);
            mostRecentDate = DateUtil.SensorDateToDisplayDate(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.mostRecentDate), true);
        }
    }
    
    /// <summary>
    /// Holds eleven single-byte alarm, alert and snooze flag sets exactly as received, without
    /// decoding them to text.
    /// </summary>
    public class ReadAlarmAlertStatusResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The offsets run consecutively from 0 to 10, one byte each, so the payload needs at least
        /// 11 bytes.
        /// </summary>
        private static class Offset
        {
            public const ushort GlucoseLevelAlarmFlags = 0;
            public const ushort GlucoseLevelAlertFlags = 1;
            public const ushort RateAlertFlags = 2;
            public const ushort PredictiveAlertFlags = 3;
            public const ushort SensorHardwareStatusAlarmandAlertFlags = 4;
            public const ushort SensorReadAlertFlags = 5;
            public const ushort SensorReplacementStatusAlarmandAlertFlags = 6;
            public const ushort SensorCalibrationStatusAlarmandAlertFlags = 7;
            public const ushort ReaderStatusAlertFlags = 8;
            public const ushort ReaderBatteryAlertFlags = 9;
            public const ushort SnoozeStatusFlags = 10;

        }

        private static class Size
        {
            public const ushort GlucoseLevelAlarmFlags = sizeof(byte);
            public const ushort GlucoseLevelAlertFlags = sizeof(byte);
            public const ushort RateAlertFlags = sizeof(byte);
            public const ushort PredictiveAlertFlags = sizeof(byte);
            public const ushort SensorHardwareStatusAlarmandAlertFlags = sizeof(byte);
            public const ushort SensorReadAlertFlags = sizeof(byte);
            public const ushort SensorReplacementStatusAlarmandAlertFlags = sizeof(byte);
            public const ushort SensorCalibrationStatusAlarmandAlertFlags = sizeof(byte);
            public const ushort ReaderStatusAlertFlags = sizeof(byte);
            public const ushort ReaderBatteryAlertFlags = sizeof(byte);
            public const ushort SnoozeStatusFlags = sizeof(byte);

        }

        /// <summary>
        /// Raw flag bytes behind the public properties, whose setters let callers overwrite the
        /// parsed values.
        /// </summary>
        private byte _glucoseLevelAlarmFlags;
        private byte _glucoseLevelAlertFlags;
        private byte _rateAlertFlags;
        private byte _predictiveAlertFlags;
        private byte _sensorHardwareStatusAlarmandAlertFlags;
        private byte _sensorReadAlertFlags;
        private byte _sensorReplacementStatusAlarmandAlertFlags;
        private byte _sensorCalibrationStatusAlarmandAlertFlags;
        private byte _readerStatusAlertFlags;
        private byte _readerBatteryAlertFlags;
        private byte _snoozeStatusFlags;
        
        public byte GlucoseLevelAlarmFlags
        {
            get
            {
                return _glucoseLevelAlarmFlags;
            }
            set
            {
                _glucoseLevelAlarmFlags = value;
            }
        }
        public byte GlucoseLevelAlertFlags
        {
            get
            {
                return _glucoseLevelAlertFlags;
            }
            set
            {
                _glucoseLevelAlertFlags = value;
            }
        }
        public byte RateAlertFlags
        {
            get
            {
                return _rateAlertFlags;
            }
            set
            {
                _rateAlertFlags = value;
            }
        }
        public byte PredictiveAlertFlags
        {
            get
            {
                return _predictiveAlertFlags;
            }
            set
            {
                _predictiveAlertFlags = value;
            }
        }
        public byte SensorHardwareStatusAlarmandAlertFlags
        {
            get
            {
                return _sensorHardwareStatusAlarmandAlertFlags;
            }
            set
            {
                _sensorHardwareStatusAlarmandAlertFlags = value;
            }
        }
        public byte SensorReadAlertFlags
        {
            get
            {
                return _sensorReadAlertFlags;
            }
            set
            {
                _sensorReadAlertFlags = value;
            }
        }
        public byte SensorReplacementStatusAlarmandAlertFlags
        {
            get
            {
                return _sensorReplacementStatusAlarmandAlertFlags;
            }
            set
            {
                _sensorReplacementStatusAlarmandAlertFlags = value;
            }
        }
        public byte SensorCalibrationStatusAlarmandAlertFlags
        {
            get
            {
                return _sensorCalibrationStatusAlarmandAlertFlags;
            }
            set
            {
                _sensorCalibrationStatusAlarmandAlertFlags = value;
            }
        }
        public byte ReaderStatusAlertFlags
        {
            get
            {
                return _readerStatusAlertFlags;
            }
            set
            {
                _readerStatusAlertFlags = value;
            }
        }
        public byte ReaderBatteryAlertFlags
        {
            get
            {
                return _readerBatteryAlertFlags;
            }
            set
            {
                _readerBatteryAlertFlags = value;
            }
        }
        public byte SnoozeStatusFlags
        {
            get 
            { 
                return _snoozeStatusFlags; 
            }
            set 
            { 
                _snoozeStatusFlags = value; 
            }
        }

        /// <summary>
        /// Copies bytes 0 through 10 in order. A shorter payload throws IndexOutOfRangeException,
        /// and no try/catch logs it.
        /// </summary>
        public ReadAlarmAlertStatusResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            _glucoseLevelAlarmFlags = responseMessageBytes.ToArray()[(int)Offset.GlucoseLevelAlarmFlags];
            _glucoseLevelAlertFlags = responseMessageBytes.ToArray()[(int)Offset.GlucoseLevelAlertFlags];
            _rateAlertFlags = responseMessageBytes.ToArray()[(int)Offset.RateAlertFlags];
            _predictiveAlertFlags = responseMessageBytes.ToArray()[(int)Offset.PredictiveAlertFlags];
            _sensorHardwareStatusAlarmandAlertFlags = responseMessageBytes.ToArray()[(int)Offset.SensorHardwareStatusAlarmandAlertFlags];
            _sensorReadAlertFlags = responseMessageBytes.ToArray()[(int)Offset.SensorReadAlertFlags];
            _sensorReplacementStatusAlarmandAlertFlags = responseMessageBytes.ToArray()[(int)Offset.SensorReplacementStatusAlarmandAlertFlags];
            _sensorCalibrationStatusAlarmandAlertFlags = responseMessageBytes.ToArray()[(int)Offset.SensorCalibrationStatusAlarmandAlertFlags];
            _readerStatusAlertFlags = responseMessageBytes.ToArray()[(int)Offset.ReaderStatusAlertFlags];
            _readerBatteryAlertFlags = responseMessageBytes.ToArray()[(int)Offset.ReaderBatteryAlertFlags];
            _snoozeStatusFlags = responseMessageBytes.ToArray()[(int)Offset.SnoozeStatusFlags];

        }


        /// <summary>
        /// Returns the base bytes unchanged.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }

    /// <summary>
    /// Decodes one 13-byte alarm/alert record: record number, date, time, type code, glucose value,
    /// signed rate and threshold.
    /// </summary>
    public class ReadSingleAlarmAlertRecordResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Consecutive layout: 16-bit values at 0, 2 and 4, the type byte at 6, then 16-bit values
        /// at 7, 9 and 11, ending at byte 12.
        /// </summary>
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 2;
            public const ushort time = 4;
            public const ushort alertType = 6;
            public const ushort glucoseValue = 7;
            public const ushort glucoseRateValue = 9;
            public const ushort alertThreshold = 11;

        }
        private static class Size
        {
            public const ushort recordNo = sizeof(UInt16);
            public const ushort date = sizeof(UInt16);
            public const ushort time = sizeof(UInt16);
            public const ushort alertType = sizeof(byte);
            public const ushort glucoseValue = sizeof(UInt16);
            public const ushort glucoseRateValue = sizeof(Int16);
            public const ushort alertThreshold =sizeof(UInt16);
        }

        public UInt16 recordNo;
        public string date = string.Empty;
        public string time = string.Empty;
        public byte alertType;
        public UInt16 glucoseValue;
        public Int16 glucoseRateValue;
        public UInt16 alertThreshold;
        public ReadSingleAlarmAlertRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            recordNo = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.recordNo);
            // Date and time use the false flag, like the most recent reading, but skip
            // GMTToDisplayDateTime and have no zero check.
            date = DateUtil.SensorDateToDisplayDate(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.date), false);
            time = DateUtil.SensorTimeToDisplayTime(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.time), false);
            // The byte is kept as its raw numeric code.
            alertType = Convert.ToByte(responseMessageBytes.ToArray()[(int)Offset.alertType]);
            glucoseValue = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.glucoseValue);
            // The rate is the only signed field here; on a little-endian host, bytes 0xF6 0xFF
            // read as -10.
            glucoseRateValue = System.BitConverter.ToInt16(responseMessageBytes.ToArray(), (int)Offset.glucoseRateValue);
            alertThreshold = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.alertThreshold);
        }
    }
    
    /// <summary>
    /// Reads the first and last alarm/alert record numbers as 16-bit values at bytes 0-1 and 2-3,
    /// stored as read.
    /// </summary>
    public class ReadFirstandLastAlarmAlertRecordNumbersResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = 2;
        }

        private static class Size
        {
            public const ushort firstRecordNo = sizeof(UInt16);
            public const ushort lastRecordNo = sizeof(UInt16);
        }

        public UInt16 firstRecordNo;
        public UInt16 lastRecordNo;
        public ReadFirstandLastAlarmAlertRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.firstRecordNo);
            lastRecordNo = System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.lastRecordNo);
        }
    }

    /// <summary>
    /// Decodes a range of alarm/alert log records: a 9-byte header with start and end record
    /// numbers, a 32-bit sensor ID and a unit byte, then one AlarmEvent per record.
    /// </summary>
    public class ReadLogAlarmAlertInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort StartRecordNo = 0;
            public const ushort EndRecordNo = 2;
            public const ushort SensorID = 4;
            public const ushort GlucoseUnits = 8;
            public const ushort eventCollection = 9;
        }
        private static class Size
        {
            public const ushort StartRecordNo = sizeof(UInt16);
            public const ushort EndRecordNo = sizeof(UInt16);
            public const ushort SensorID = sizeof(UInt32);
            public const ushort GlucoseUnits = sizeof(byte);
        }

        /// <summary>
        /// Returns the header length only, 2 + 2 + 4 + 1 = 9, the same as Offset.eventCollection.
        /// </summary>
        public static int GetSize()
        {
            return (int)Size.StartRecordNo + (int)Size.EndRecordNo + (int)Size.SensorID + (int)Size.GlucoseUnits;
        }

        /// <summary>
        /// Header values are kept as text. SensorID here is the plain decimal form of the 32-bit
        /// value, not the "(0x..)" form used by the most recent reading.
        /// </summary>
        public string StartRecordNo = string.Empty;
        public string EndRecordNo = string.Empty;
        public string SensorID = string.Empty;
        public string GlucoseUnits = string.Empty;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        public List<ILogEvent> EventCollection
        {
            get
            {
                return _eventCollection;
            }
            set
            {
                _eventCollection = value;
            }
        }
        public ReadLogAlarmAlertInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                StartRecordNo = Convert.ToString(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.StartRecordNo));
                EndRecordNo = Convert.ToString(System.BitConverter.ToUInt16(responseMessageBytes.ToArray(), (int)Offset.EndRecordNo));
                SensorID = Convert.ToString(System.BitConverter.ToUInt32(responseMessageBytes.ToArray(), (int)Offset.SensorID));
                GlucoseUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[(int)Offset.GlucoseUnits]);

                // The inherited list itself, so the header and each alarm event are removed from
                // responseMessageBytes too.
                List<byte> dataList = responseMessageBytes;
                dataList.RemoveRange(0, (int)Offset.eventCollection);

                // Both record numbers are parsed back from their strings and subtracted as int.
                // Start 5 and end 9 give 5 events, while an end below start gives a negative count
                // and the loop runs zero times.
                int count = Convert.ToUInt16(EndRecordNo) - Convert.ToUInt16(StartRecordNo) + 1;
                for (UInt32 i = 0; i < count; ++i)
                {
                    // Each AlarmEvent is built with false as its second argument from the list
                    // head, then its GetSize() bytes are removed so the next record starts at
                    // index zero.
                    AlarmEvent logEvent = new AlarmEvent(dataList, false);
                    _eventCollection.Add(logEvent);
                    dataList.RemoveRange(0, (int)logEvent.GetSize());  
                }              
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }
    }

    /// <summary>
    /// The constructor runs only ResponseBase's constructor and reads no payload fields.
    /// </summary>
    public class AssertSnoozeAgainstAlarmsResponse : ResponseBase, IResponse
    {
        public AssertSnoozeAgainstAlarmsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }

}//end namespace
