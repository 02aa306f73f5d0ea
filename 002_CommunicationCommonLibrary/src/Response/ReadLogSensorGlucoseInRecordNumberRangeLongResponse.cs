/*
 * Parses a reply carrying a range of long-format sensor glucose log events. A seven-byte header
 * gives a units byte and three-byte start and end record numbers. The record count is end minus
 * start plus one, and that many events are cut from the remaining bytes through LogEventFactory,
 * each removed by its own GetSize before the next is read. The object can be built from a
 * TCPMessage, which goes through the base class, or from a bare byte array, which does not. Both
 * routes end in ParseEvents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
namespace CommunicationCommonLibrary.Response
{
    public class ReadLogSensorGlucoseInRecordNumberRangeLongResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Public, so other code can see the header layout; event data begins at byte 7.
        /// </summary>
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
        #region Public Accessors

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        #endregion
 
        #region private members
        private string _SensorGlucoseUnits = string.Empty;
        private string _StartRecordNo = string.Empty;
        private string _EndRecordNo = string.Empty;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        #endregion


        public ReadLogSensorGlucoseInRecordNumberRangeLongResponse(TCPMessage tcpMessage, UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {

                ParseEvents(responseMessageBytes.ToArray(), algorithmFormatVersion);
            }
            catch (Exception ex)
            {
                // ParseEvents already logs and rethrows, so a failure reaching here is logged a
                // second time.
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }

        /// <summary>
        /// Uses the implicit parameterless base constructor, so only the given array is parsed and
        /// the base class receives no message.
        /// </summary>
        public ReadLogSensorGlucoseInRecordNumberRangeLongResponse(byte[] responseByteArray, UInt16 algorithmFormatVersion)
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
                _StartRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList<byte>().GetRange(Offset._StartRecordNo, Size._StartRecordNo).ToArray()));
                _EndRecordNo = Helper.ToDecimal(Helper.BytesToString(responseByteArray.ToList<byte>().GetRange(Offset._EndRecordNo, Size._EndRecordNo).ToArray()));

                var events = responseByteArray.ToList<byte>();

                // Remove the bytes up to eventcollection
                events.RemoveRange(0, Offset._eventCollection);

                // The range is inclusive: start 10 and end 14 give 5 events. The subtraction is on
                // uint, so it assumes end is not below start.
                uint actualNoRecords = Convert.ToUInt32(_EndRecordNo) - Convert.ToUInt32(_StartRecordNo) + 1;
                // Fetched once, before the loop, and passed to every GetEvent call together with
                // algorithmFormatVersion.
                Int32 nFwVersion = Helper.GetFullFirmwareVersion();
                for (uint i = 0; i < actualNoRecords; i++)
                {
                    ILogEvent eventRecord = LogEventFactory.GetEvent(LogType.SENSORLONG, events, false, nFwVersion, (Int32)algorithmFormatVersion);
                    _eventCollection.Add(eventRecord);
                    events.RemoveRange(0, (int)(eventRecord.GetSize()));
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw ex;
            }
        }
        /// <summary>
        /// Returns the header length (7), not the size of any parsed instance.
        /// </summary>
        public static int GetSize()
        {
            return Offset._eventCollection;
        }
    }
}
