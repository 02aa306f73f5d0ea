/*
 * Decodes reader responses for system error records and the bootloader log: one error record, the
 * first and last error record numbers, a batch of error records over a record range, and a
 * bootloader log that ends at a marker byte. Batches are consumed from the front of a byte list.
 * Each record is built by LogEventFactory for its log type, with the firmware version from Helper,
 * and then removed by its own size. Batch failures are logged through CommLibraryLogger and thrown
 * again.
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
    /// Response to Read a Single System Error Data Record.
    /// </summary>
    public class ReadSingleErrorRecordResponse : ResponseBase, IResponse
    {
        public ErrorEvent errorEvent = null;
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadSingleErrorRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // The whole payload is parsed as one ErrorEvent, with no header removed.
            errorEvent = new ErrorEvent(responseMessageBytes, false);
        }
    }

    /// <summary>
    /// Response to Read First and Last System Error Data Record Numbers
    /// </summary>
    public class ReadFirstandLastErrorRecordNumbersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The first record number is at offset 0 and the last at 2.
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
        public ReadFirstandLastErrorRecordNumbersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            firstRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 0);
            lastRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), 2);
        }       

    }

    /// <summary>
    /// Response to Read Log in record number range command 
    /// </summary>
    public class ReadLogErrorInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The header is two record-number words; the error records begin at offset 4.
        /// </summary>
        private static class Offset
        {
            public const ushort StartRecordNo = 0;
            public const ushort EndRecordNo = StartRecordNo + Size.StartRecordNo;
            public const ushort eventCollection = EndRecordNo + Size.EndRecordNo;
        }

        private static class Size
        {
            public const ushort StartRecordNo = sizeof(UInt16);
            public const ushort EndRecordNo = sizeof(UInt16);
        }
        /// <summary>
        /// The header values are kept as decimal text and parsed back with Convert.ToInt32 to bound
        /// the loop.
        /// </summary>
        string StartRecordNo = string.Empty;
        string EndRecordNo = string.Empty;

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        public static int GetSize()
        {
            return Size.StartRecordNo + Size.EndRecordNo;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public ReadLogErrorInRecordNumberRangeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {

                StartRecordNo = Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.StartRecordNo));
                EndRecordNo = Convert.ToString(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.EndRecordNo));

                int selectedCGMFirmwareVer = Helper.GetFullFirmwareVersion();
  

                //remove the header first 
                List<byte> tempMessage = new List<byte>();
                // Assigns the base list itself, so the removals below consume
                // responseMessageBytes.
                tempMessage = responseMessageBytes;

                tempMessage.RemoveRange(0, ReadLogErrorInRecordNumberRangeResponse.GetSize());


         
                // The bound is recomputed from the strings on each pass: start 0 and end 9 parse
                // 10 records, and an end below the start parses none.
                for (UInt32 i = 0; i < (Convert.ToInt32(this.EndRecordNo) - Convert.ToInt32(this.StartRecordNo)) + 1; i++)
                {
                    ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.ERROR, tempMessage, false, selectedCGMFirmwareVer, 0, "");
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

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }

    /// <summary>
    /// Response for the LogBootloaderCmd 
    /// </summary>
    public class ReadLogBootloaderResponse : ResponseBase, IResponse 
    {
        /// <summary>
        /// The events start after one leading byte, which the constructor drops.
        /// </summary>
        private static class Offset
        {
            public const ushort eventCollection = 1;
        }

        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        /// <summary>
        /// Constructor to parse Read Log Bootloader Response and updates the object with the same.
        /// </summary>
        /// <param name="receivedBytes">Response message as a list of bytes</param>
        public ReadLogBootloaderResponse(List<byte> receivedBytes)
        {
            try
            {
                // Consumes the caller's list in place, so afterwards it starts at the 0xFF end
                // marker. The base is built by its parameterless constructor.
                int selectedCGMFirmwareVer = Helper.GetFullFirmwareVersion();
                // Drops the single leading byte, matching Offset.eventCollection.
                receivedBytes.RemoveRange(0, 1);

                // No record count is sent; parsing runs until the next record would start with
                // 0xFF. If the bytes run out first, reading index 0 throws
                // ArgumentOutOfRangeException, which is logged and thrown again.
                while (receivedBytes[0] != 0xFF)
                {
                    ILogEvent incomingEvent = LogEventFactory.GetEvent(Util.LogType.BOOTLOADER, receivedBytes, false, selectedCGMFirmwareVer, 0, "");
                    _eventCollection.Add(incomingEvent);
                    // Removal stops before the 0xFF marker, which stays in the list.
                    receivedBytes.RemoveRange(0, (int)incomingEvent.GetSize());
                }
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
