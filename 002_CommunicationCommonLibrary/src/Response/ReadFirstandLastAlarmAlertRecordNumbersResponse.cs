/*
 * Decodes alarm and alert log responses: the first and last record numbers, and a batch of records
 * over a record range. The batch header is nine bytes: start and end record numbers, a 32-bit
 * sensor ID and a units byte. The header values are exposed as strings. The records after the
 * header are built one at a time by LogEventFactory for the ALARM log type, and each is removed by
 * its own size before the next is read.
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
    /// Response to Read First and Last Alarm Alert Record Numbers
    /// </summary>
    public class ReadFirstandLastAlarmAlertRecordNumbersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The first record number is at offset 0 and the last at 2; the constructor reads the same
        /// positions with literals.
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

        public ushort firstRecordNo = 0;
        public ushort lastRecordNo = 0;

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadFirstandLastAlarmAlertRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            lastRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 2);

        }
    }

     public class ReadLogAlarmAlertInRecordNumberRangeResponse : ResponseBase, IResponse
     {
        /// <summary>
        /// Header layout: start at 0, end at 2, sensor ID at 4 to 7 and the units byte at 8; the
        /// events begin at offset 9.
        /// </summary>
        private static class Offset
        {
            public const ushort StartRecordNo = 0;
            public const ushort EndRecordNo = StartRecordNo + Size.StartRecordNo;
            public const ushort SensorID = EndRecordNo + Size.EndRecordNo;
            public const ushort GlucoseUnits = SensorID + Size.SensorID;
            public const ushort eventCollection = GlucoseUnits + Size.GlucoseUnits;
        }

        private static class Size
        {
            public const ushort StartRecordNo = sizeof(UInt16);
            public const ushort EndRecordNo = sizeof(UInt16);
            public const ushort SensorID = sizeof(UInt32);
            public const ushort GlucoseUnits = sizeof(byte);
        }
        /// <summary>
        /// first record number
        /// </summary>
        public string StartRecordNo = string.Empty;
        /// <summary>
        /// Last  record number
        /// </summary>
        public string EndRecordNo = string.Empty;
        /// <summary>
        /// Sensor ID
        /// </summary>
        public string SensorID = string.Empty;
        /// <summary>
        /// Glucose Units
        /// </summary>
        public string GlucoseUnits = string.Empty;

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        /// <summary>
        /// variable to hold the response Log Event
        /// </summary>
        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        /// <summary>
        /// Header length is 2 + 2 + 4 + 1 = 9 bytes, stripped before the first record.
        /// </summary>
        public static int GetSize()
        {
            return Size.StartRecordNo + Size.EndRecordNo + Size.SensorID + Size.GlucoseUnits;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadLogAlarmAlertInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {

                StartRecordNo = Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.StartRecordNo));
                EndRecordNo = Convert.ToString( BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.EndRecordNo));
                // The sensor ID is a 32-bit word converted to its decimal text.
                SensorID = Convert.ToString(BitConverter.ToUInt32(responseMessageBytes.ToArray(), Offset.SensorID));
                // Helper.GetGlucoseUnits turns the units byte into display text.
                GlucoseUnits = Helper.GetGlucoseUnits(responseMessageBytes.ToArray()[Offset.GlucoseUnits]);    

                int selectedCGMFirmwareVer = Helper.GetFullFirmwareVersion();

                //remove the header first 
                List<byte> tempMessage = responseMessageBytes;

                // tempMessage is the base list itself, so this removal and every removal in the
                // loop shrink responseMessageBytes.
                tempMessage.RemoveRange(0, ReadLogAlarmAlertInRecordNumberRangeResponse.GetSize());

                // Parses the record numbers back from the strings: start 20 and end 24 give 5
                // records, and an end below the start gives none.
                int numberOfRec = Convert.ToUInt16(EndRecordNo) - Convert.ToUInt16(StartRecordNo) + 1;

                for (UInt32 i = 0; i < numberOfRec; i++)
                {
                    // The firmware version fetched once above applies to every record.
                    ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.ALARM, tempMessage, false, selectedCGMFirmwareVer, 0, "");
                    _eventCollection.Add(incomingEvent);
                    tempMessage.RemoveRange(0, (int)incomingEvent.GetSize());
                }

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }
     }

}
