/*
 * Decodes a batch of reader battery log records over a record range, either from a TCPMessage or
 * from raw bytes. The header is four bytes of start and end record numbers. After it, each record
 * is classed by how many bytes remain, as either a battery charging event or an average-voltage
 * event. LogEventFactory builds both kinds, and each is removed from the front by its own size.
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
    /// Response to Read Log Data for a range of Reader Battery Events in Record Number Range
    /// </summary>
    public class ReadLogReaderBatteryEventsInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The header record numbers are kept as decimal text and parsed back to count the records.
        /// </summary>
        string _StartRecordNumber = string.Empty;
        string _EndRecordNumber = string.Empty;
        /// <summary>
        /// ParseEvents appends and never clears, so a second call on the same object adds a second
        /// set of events.
        /// </summary>
        List<ILogEvent> _eventCollection = new List<ILogEvent>();

        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        private static class Offset
        {
            public const ushort _StartRecordNumber = 0;
            public const ushort _EndRecordNumber = _StartRecordNumber + Size._StartRecordNumber;
            public const ushort EventCollection = _EndRecordNumber + Size._EndRecordNumber;
        }
      
        private static class Size
        {
            public const ushort _StartRecordNumber = sizeof(UInt16);
            public const ushort _EndRecordNumber = sizeof(UInt16);
        }
 
        public static int GetSize()
        {
            return Size._StartRecordNumber + Size._EndRecordNumber;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadLogReaderBatteryEventsInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                ParseEvents(this.responseMessageBytes.ToArray());
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }
        
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="responseByteArray"></param>        
        public ReadLogReaderBatteryEventsInRecordNumberRangeResponse(byte[] responseByteArray)
        {
            // Raw-bytes constructor; the base is built through its parameterless constructor.
            try
            {
                ParseEvents(responseByteArray);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }

        public void ParseEvents(byte[] responseByteArray)
        {
            try
            {
                _StartRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 0));
                _EndRecordNumber = Convert.ToString(BitConverter.ToUInt16(responseByteArray, 2));

                int selectedCGMFirmwareVer = Helper.GetFullFirmwareVersion();
                // Works on a list copy, so the caller's array is not modified.
                List<byte> tempMessage = responseByteArray.ToList();
                tempMessage.RemoveRange(0, ReadLogReaderBatteryEventsInRecordNumberRangeResponse.GetSize());

                int numberOfRec = Convert.ToUInt16(_EndRecordNumber) - Convert.ToUInt16(_StartRecordNumber) + 1;

                for (UInt32 i = 0; i < numberOfRec; i++)
                {
                    // The kind is chosen again for each record. BATTERY is picked only when the
                    // remaining bytes split exactly into full-size charging records, one per
                    // remaining record. With a maximum size of 8 and 3 records left, 24 bytes pick
                    // BATTERY, while 20 bytes give 20 / 8 = 2, not 3, and pick BATTERYAVGVOLT.
                    if (tempMessage.Count / BatteryChargingEvent.GetMaxRecordSize() == numberOfRec - i && tempMessage.Count % BatteryChargingEvent.GetMaxRecordSize() == 0)
                    {
                        ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.BATTERY, tempMessage, false, selectedCGMFirmwareVer, 0, "");
                        _eventCollection.Add(incomingEvent);
                        tempMessage.RemoveRange(0, (int)incomingEvent.GetSize());

                    }
                    else
                    {
                        // Any other remainder parses the next record as BATTERYAVGVOLT. Once it is
                        // removed the test may pass for the records that follow, so one response
                        // can mix both kinds.
                        ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.BATTERYAVGVOLT, tempMessage, false, selectedCGMFirmwareVer, 0, "");
                        _eventCollection.Add(incomingEvent);
                        tempMessage.RemoveRange(0, (int)incomingEvent.GetSize());
                    }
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
