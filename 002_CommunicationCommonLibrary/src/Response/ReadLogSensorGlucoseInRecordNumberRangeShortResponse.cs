/*
 * Parses a reply carrying a range of short-format sensor glucose events. It uses the same
 * seven-byte header as the long variant: a units byte, then three-byte start and end record
 * numbers. After the header, end minus start plus one SensorGlucoseShortEvent records are read in
 * turn from the head of the byte list, each sized by its own GetSize. Unlike the long variant, it
 * builds the event type directly and passes only algorithmFormatVersion, with no firmware version
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System.Xml.Serialization;

namespace CommunicationCommonLibrary.Response
{
    public class ReadLogSensorGlucoseInRecordNumberRangeShortResponse : ResponseBase, IResponse
    {
        static class Offset
        {
            public const ushort _SensorGlucoseUnits = 0;
            public const ushort _StartRecordNo = 1;
            public const ushort _EndRecordNo = 4;
            public const ushort _eventCollection = 7;
        }

        static class Size
        {
            public const ushort _SensorGlucoseUnits = 1;
            public const ushort _StartRecordNo = 3;
            public const ushort _EndRecordNo = 3;
        }
        #region Public Accessors

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        #endregion

        #region Public FUnctions
        /// <summary>
        /// Static; it returns 7, the length of the header before the first event, regardless of any
        /// instance.
        /// </summary>
        public static int GetSize()
        {
            return Offset._eventCollection;
        }
        #endregion

        #region private members
        private string _SensorGlucoseUnits = string.Empty;
        private string _StartRecordNo = string.Empty;
        private string _EndRecordNo = string.Empty;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        #endregion


        public ReadLogSensorGlucoseInRecordNumberRangeShortResponse(TCPMessage tcpMessage, UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(responseMessageBytes.ToArray(), algorithmFormatVersion);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Bypasses any message handling in the base class; ParseEvents reads only the array passed
        /// in.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeShortResponse(byte[] responseByteArray, UInt16 algorithmFormatVersion)
        {
            try
            {
                ParseEvents(responseByteArray, algorithmFormatVersion);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }


        /// <summary>
        /// parse the events by type
        /// </summary>
        /// <param name="responseByteArray"></param>
        public void ParseEvents(byte[] responseByteArray, UInt16 algorithmFormatVersion)
        {
            try
            {
                _SensorGlucoseUnits = Convert.ToString(responseByteArray[Offset._SensorGlucoseUnits]);
                // Offsets 1 and 4 are read as three-byte groups and turned into text and then
                // decimal strings by Helper. Convert.ToUInt32 below parses them back into numbers.
                _StartRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList<byte>().GetRange(Offset._StartRecordNo, Size._StartRecordNo).ToArray()));
                _EndRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList<byte>().GetRange(Offset._EndRecordNo, Size._EndRecordNo).ToArray()));

                var events = responseByteArray.ToList<byte>();

                // Remove the bytes up to eventcollection
                events.RemoveRange(0, Offset._eventCollection);

                // Both ends count: records 100 through 100 give one event. The unsigned arithmetic
                // assumes end is at least start.
                uint actualNoRecords = Convert.ToUInt32(_EndRecordNo) - Convert.ToUInt32(_StartRecordNo) + 1;
                for (uint i = 0; i < actualNoRecords; i++)
                {
                    SensorGlucoseShortEvent eventRecord = new SensorGlucoseShortEvent(events, algorithmFormatVersion);
                    _eventCollection.Add(eventRecord);
                    // Drops the bytes just consumed so the next event starts at index 0 of the
                    // list. If the list runs out, construction throws, and the exception is logged
                    // and rethrown.
                    events.RemoveRange(0, (int)(eventRecord.GetSize()));
                }

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

    }
  
}
