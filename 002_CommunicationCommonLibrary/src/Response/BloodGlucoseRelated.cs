/*
 * Decodes reader responses about blood glucose data from the payload bytes held by ResponseBase
 * into typed fields. Fixed-layout responses read two-byte words with BitConverter at constant
 * positions, described by each class's private Offset and Size tables. The two range-log responses
 * strip a five-byte header of start record, end record and units. They then repeatedly parse one
 * event from the front of a byte list and remove that event's byte count, so every event parser
 * must report its exact size for the next record to line up. All parsing happens inside the
 * constructors or in ParseEvents.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
#endregion

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Response to Send blood glucose value to Reader
    /// </summary>
    public class SendBloodGlucoseValueToReaderResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The status byte is the first and only field this response reads from the payload.
        /// </summary>
        private static class Offset
        {
            public const ushort Status = 0;
        }

        private static class Size
        {
            public const ushort Status = sizeof(byte);
        }

        byte _Status = 0;
        public byte Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public SendBloodGlucoseValueToReaderResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
             // An empty payload makes this index throw IndexOutOfRangeException before the object
             // exists; the whole list is copied to an array just to read this one byte.
             _Status = responseMessageBytes.ToArray()[Offset.Status];
        }

        /// <summary>
        /// Adds nothing to the base behaviour; ResponseBase cannot see the private _Status, so the
        /// bytes returned do not come from it.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }

    /// <summary>
    /// Response to Read Single Blood Glucose Data Record
    /// </summary>
    public class ReadSingleBloodGlucoseDataRecordResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Record layout of 14 bytes: record number at 0, date at 2, time at 4, glucose value at 6,
        /// meter identifier at 8, calibration flag at 10 and a three-byte sensor glucose record
        /// number at 11 to 13. Each offset is the previous offset plus the previous size, so
        /// resizing one field shifts every field after it.
        /// </summary>
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = recordNo + Size.recordNo;
            public const ushort time = date + Size.date;
            public const ushort glucoseValue = time + Size.time;
            public const ushort meterIdentifier = glucoseValue + Size.glucoseValue;
            public const ushort calibrationFlag = meterIdentifier + Size.meterIdentifier;
            public const ushort recordNoSensorGlucoseData = calibrationFlag + Size.calibrationFlag;
        }

        private static class Size
        {
            public const ushort recordNo = sizeof(UInt16);
            public const ushort date = sizeof(UInt16);
            public const ushort time = sizeof(UInt16);
            public const ushort glucoseValue = sizeof(UInt16);
            public const ushort meterIdentifier = sizeof(UInt16);
            public const ushort calibrationFlag = sizeof(byte);
            /// <summary>
            /// Three bytes, read with a zero high byte added as a UInt32.
            /// </summary>
            public const ushort recordNoSensorGlucoseData = 3;
        }
        public ushort recordNo;
        /// <summary>
        /// Display strings produced by DateUtil from the packed date and time words of the record.
        /// </summary>
        public string date_entry;
        public string time_entry;
        public string date_sample;
        public string time_sample;
        public ushort glucoseValue;
        public ushort meterIdentifier;
        public byte calibrationFlag;
        public uint recordNoSensorGlucoseData;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadSingleBloodGlucoseDataRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {    
            // The literal 0 equals Offset.recordNo. Each read calls ToArray again and copies the
            // whole payload. A payload shorter than 14 bytes makes BitConverter or GetRange throw
            // an argument exception.
            recordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            date_entry = Util.DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.date), false, null);
            time_entry = Util.DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.time), false, null);
            date_sample = Util.DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.date), false, null);
            time_sample = Util.DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.time), false, null);
            // The glucose value is kept as the raw unsigned word, with no unit conversion here.
            glucoseValue = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.glucoseValue);
            meterIdentifier = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.meterIdentifier);
            calibrationFlag = responseMessageBytes.ToArray()[Offset.calibrationFlag];
            // Appending a zero gives ToUInt32 the four bytes it needs. On a little-endian host,
            // bytes 01 02 03 at offsets 11 to 13 become 0x00030201, which is 197121.
            recordNoSensorGlucoseData = BitConverter.ToUInt32(responseMessageBytes.GetRange(Offset.recordNoSensorGlucoseData, Size.recordNoSensorGlucoseData).Concat(new byte[] { 0 }).ToArray(), 0);
        }
    }

    /// <summary>
    /// Response to Read First and Last Blood Glucose Data Record Numbers
    /// </summary>
    public class ReadFirstandLastBloodGluDataRecordNumbersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Two consecutive words, the first record number at 0 and the last at 2; the constructor
        /// reads the same positions with the literals 0 and 2.
        /// </summary>
        private static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = firstRecordNo + Size.firstRecordNo;
        }

        private static class Size
        {
            public const ushort firstRecordNo = sizeof(UInt16);
            public const ushort lastRecordNo = sizeof(UInt16);
        }

        public ushort firstRecordNo;
        public ushort lastRecordNo;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadFirstandLastBloodGluDataRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            lastRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 2);
        }      
    }


    /// <summary>
    /// Response to Read Log Data for a range of Blood Glucose Records
    /// </summary>
    public class ReadLogBloodGlucoseRecordRangeResponse018 : ResponseBase, IResponse
    {
        /// <summary>
        /// Header layout: start record at 0, end record at 2 and one units byte at 4; the events
        /// begin at offset 5, which is also the value of GetSize().
        /// </summary>
        private static class Offset
        {
            public const ushort _StartRecordNumber = 0;
            public const ushort _EndRecordNumber = _StartRecordNumber + Size._StartRecordNumber;
            public const ushort _BloodGlucoseUnits = _EndRecordNumber + Size._EndRecordNumber;
            public const ushort _GlucoseDataCollection = _BloodGlucoseUnits + Size._BloodGlucoseUnits;
        }

        private static class Size
        {
            public const ushort _StartRecordNumber = sizeof(UInt16);
            public const ushort _EndRecordNumber = sizeof(UInt16);
            public const ushort _BloodGlucoseUnits = sizeof(byte);
        }

        /// <summary>
        /// The header values are kept as decimal strings and parsed back to numbers when the record
        /// count is worked out.
        /// </summary>
        private string _StartRecordNumber;
        private string _EndRecordNumber;
        private string _BloodGlucoseUnits;
        /// <summary>
        /// Grows by one entry per parsed record. ParseEvents never clears it, so calling
        /// ParseEvents twice on the same object appends a second set of events.
        /// </summary>
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        /// <summary>
        /// Header length, 2 + 2 + 1 = 5 bytes, removed before the first event is parsed.
        /// </summary>
        public static int GetSize() 
        {
            return Size._StartRecordNumber + Size._EndRecordNumber + Size._BloodGlucoseUnits;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadLogBloodGlucoseRecordRangeResponse018(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(this.responseMessageBytes.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="responseByteArray"></param>
        public ReadLogBloodGlucoseRecordRangeResponse018(byte[] responseByteArray)
        {
            // Builds the response from raw bytes without a TCPMessage, so the base is created
            // through its parameterless constructor.
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _StartRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 0));
                _EndRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 2));
                _BloodGlucoseUnits = Convert.ToString(responseByteArray[4]);
                // Works on a list copy of the array, so the caller's array stays unchanged while
                // bytes are consumed from the front of the copy.
                List<byte> byteArray = responseByteArray.ToList();
                byteArray.RemoveRange(0, ReadLogBloodGlucoseRecordRangeResponse018.GetSize());


                // The count is inclusive: start 10 and end 14 give 14 - 10 + 1 = 5 records. The
                // subtraction is done in int, so an end below the start gives a count of zero or
                // less and the loop does nothing.
                int numberOfRec = Convert.ToUInt16(_EndRecordNumber) - Convert.ToUInt16(_StartRecordNumber) + 1;

                for (UInt32 i = 0; i < numberOfRec; i++)
                {
                    // Each event is read from the front of the remaining list, and its GetSize
                    // decides where the next event starts.
                    BloodGlucoseEvent018 incomingEvent = new BloodGlucoseEvent018(byteArray);

                        _eventCollection.Add(incomingEvent);
                        // RemoveRange throws ArgumentException if an event reports more bytes than
                        // remain, and that ends parsing through the catch block.
                        byteArray.RemoveRange(0, (int)incomingEvent.GetSize());
                  
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 
    }
    
    /// <summary>
    /// Uses the same wire layout and inclusive record count as the 018 variant. Each record is
    /// built by LogEventFactory for the BLOODGLUCOSE log type, using the firmware version from
    /// Helper.
    /// </summary>
    public class ReadLogBloodGlucoseRecordRangeResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort _StartRecordNumber = 0;
            public const ushort _EndRecordNumber = _StartRecordNumber + Size._StartRecordNumber;
            public const ushort _BloodGlucoseUnits = _EndRecordNumber + Size._EndRecordNumber;
            public const ushort _GlucoseDataCollection = _BloodGlucoseUnits + Size._BloodGlucoseUnits;
        }

        private static class Size
        {
            public const ushort _StartRecordNumber = sizeof(UInt16);
            public const ushort _EndRecordNumber = sizeof(UInt16);
            public const ushort _BloodGlucoseUnits = sizeof(byte);
        }

        #region Parameters

        private string _StartRecordNumber;
        private string _EndRecordNumber;
        private string _BloodGlucoseUnits;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();

        #endregion


        #region Public Functions

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }
        
        public static int GetSize() 
        {
            return Size._StartRecordNumber + Size._EndRecordNumber + Size._BloodGlucoseUnits;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadLogBloodGlucoseRecordRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
           try
            {
                ParseEvents(this.responseMessageBytes.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;

            }
           
        }
        
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="responseByteArray"></param>
        public ReadLogBloodGlucoseRecordRangeResponse(byte[] responseByteArray)
        {
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
     
        /// <summary>
        /// Public and callable again: it parses whatever array it is given and adds to the existing
        /// collection.
        /// </summary>
        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _StartRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 0));
                _EndRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 2));
                _BloodGlucoseUnits = Convert.ToString(responseByteArray[4]);

                // The firmware version is read once before the loop, so every record in this
                // response is decoded with the same version.
                int selectedSensorVer = Helper.GetFullFirmwareVersion();

                List<byte> byteArray = responseByteArray.ToList();
                byteArray.RemoveRange(0, ReadLogBloodGlucoseRecordRangeResponse.GetSize());


                int numberOfRec = Convert.ToUInt16(_EndRecordNumber) - Convert.ToUInt16(_StartRecordNumber) + 1;

                for (UInt32 i = 0; i < numberOfRec; i++)
                {
                    // The factory picks the concrete event class. That event's GetSize, not a
                    // fixed record length, advances the list, so records of different sizes can
                    // follow one another.
                    ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.BLOODGLUCOSE, byteArray, false, selectedSensorVer, 0, "");
                        _eventCollection.Add(incomingEvent);
                        byteArray.RemoveRange(0, (int)incomingEvent.GetSize());
                }
            }
            catch (Exception ex)
            {
                throw ex;
                    
            }
        } 
        #endregion
    
    }

}
