/*
 * Decodes one 21-byte bootloader log record into display strings and renders it as a CSV row or a
 * one-line summary. The constructor slices the byte list at positions from the nested Offset
 * class. It converts the record number, date, time, global counter, event type, one info byte and
 * the CRC, and stores each as text in a public field. The ILogEvent getters and the CSV and detail
 * methods only read those fields afterwards. A null list or a parse failure leaves the fields not
 * yet reached as empty strings instead of throwing.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class BootloaderLog : ILogEvent
    {
        #region Private - Data members

        /// <summary>
        /// Byte width of each field. Size has a static constructor, so it runs before Offset first
        /// reads these values, and Offset never sees zeros.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo;
            public static readonly int EventDate;
            public static readonly int EventTime;
            public static readonly int GlobalCounter;
            public static readonly int EventType;
            public static readonly int AdditionalInfo;
            public static readonly int CRC;

            static Size()
            {
                RecordNo = 2;       // 16 bit
                EventDate = 2;      // 16 bit
                EventTime = 2;      // 16 bit
                GlobalCounter = 4;  // 32 bit
                EventType = 2;      // 16 bit
                AdditionalInfo = 8; // 64 bit
                CRC = 1;            // 8 bit
            }
        }

        /// <summary>
        /// Start of each field, built as the previous offset plus the previous width, giving 0, 2,
        /// 4, 6, 10, 12 and 20. Static initializers run top-down, so each line may only use offsets
        /// declared above it; moved up, a line would read 0.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int EventDate = Size.RecordNo + RecordNo;
            public static readonly int EventTime = Size.EventDate + EventDate;
            public static readonly int GlobalCounter = Size.EventTime + EventTime;
            public static readonly int EventType = Size.GlobalCounter + GlobalCounter;
            public static readonly int AdditionalInfo = Size.EventType + EventType;
            public static readonly int CRC = Size.AdditionalInfo + AdditionalInfo;
        }
        #endregion Private - Data members

        #region Public - Data members
        /// <summary>
        /// Decoded text of each field, filled by the constructor and left empty when the input is
        /// null or decoding stops early.
        /// </summary>
        public string RecordNo = string.Empty;
        public string EventDate = string.Empty;
        public string EventTime = string.Empty;
        public string GlobalCounter = string.Empty;
        public string EventType = string.Empty;
        public string AdditionalInfo = string.Empty;

        /// <summary>
        /// Raw event code from bytes 10–11, kept next to its description in EventType.
        /// </summary>
        public UInt16 EventTypeInt = 0;
        public List<byte> AdditionalInfoBytes = null;
        public string CRC = string.Empty;
        public int firmware_version = 0;
        #endregion Public - Data members

        #region Private - Methods

        /// <summary>
        /// Returns the single byte at offset 12 as a decimal string, so 0x2A gives "42". The
        /// firmware-update codes and every other code take the same path. If the list ends before
        /// offset 12, the exception is logged and "N/A" is returned instead of propagating.
        /// </summary>
        private string GetAdditionalInfo(UInt16 eventType, List<byte> eventBytes)
        {
            string returnData = string.Empty;
            try
            {
                switch (eventType)
                {
                    case ErrorEventSpec.FwUpdateSuccessTimeStamp:
                    case ErrorEventSpec.FwUpdateFailedERRORTimeStamp:
                    case ErrorEventSpec.FwUpdateFailedCRCTimeStamp:
                    case ErrorEventSpec.FwUpdateAuthTimeStamp:
                        returnData = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        break;
                    default:
                        returnData = Convert.ToString(eventBytes[Offset.AdditionalInfo]);
                        break;
                }
                return returnData;
            }
            catch (Exception ex)
            {
                returnData ="N/A";
                CommLibraryLogger.ErrorDump(ex);
                return returnData;
            }
        }

        /// <summary>
        /// Maps the four firmware-update codes to fixed text and passes any other code to
        /// MiscEventList. This overload is separate from the parameterless GetEventType, which
        /// returns the category tag.
        /// </summary>
        private string GetEventType(UInt16 eventType)
        {
            string returnData = "";

            switch (eventType)
            {
                case ErrorEventSpec.FwUpdateSuccessTimeStamp:
                    returnData = "FW Update Successful";
                    break;
                case ErrorEventSpec.FwUpdateFailedERRORTimeStamp:
                    returnData = "FW Update Failed - ERROR";
                    break;
                case ErrorEventSpec.FwUpdateFailedCRCTimeStamp:
                    returnData = "FW Update Failed - CRC";
                    break;
                case ErrorEventSpec.FwUpdateAuthTimeStamp:
                    returnData = "FW Update Failed - HMAC";
                    break;
                default:
                    returnData = MiscEventList.GetEventType(eventType);
                    break;
            }

            return returnData;
        }
        #endregion Private - Methods

        #region Public - Methods

        /// <summary>
        /// Bootloader logs - construct from bytes
        /// </summary>
        /// <param name="eventBytes">log event bytes (including the record no)</param>
        /// <param name="needReverseRecordNo">1.1 compatibility</param>
        public BootloaderLog(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            // Any failure below is logged and swallowed, which can leave a half-filled object.
            // With exactly 20 bytes, every field up to AdditionalInfo is set, but CRC, at index
            // 20, stays empty.
            try
            {
                if (null == eventBytes)
                    return;

                #region Record Number

                // GetRange copies the two bytes, so reversing them when needReverseRecordNo is set
                // leaves eventBytes untouched. BitConverter uses the machine byte order: on a
                // little-endian host, 0x01 0x02 reads as 513, or 258 once reversed. No other field
                // is reversed.
                List<byte> recordNo = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    recordNo.Reverse();
                }

                RecordNo = Convert.ToString(BitConverter.ToUInt16(recordNo.ToArray(), 0));

                #endregion Record Number

                #region Date
                //date starts from 2 and 2 bytes
                EventDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventDate), false);
                #endregion Date

                #region Time
                //Time starts from 4 and 2 bytes

                EventTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventTime), false);
                #endregion Time

                #region Global Counter

                //Counter starts from 6 and 4 bytes
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                #endregion Global Counter

                //event type starts from 10 and 2 bytes
                EventTypeInt = BitConverter.ToUInt16(eventBytes.ToArray(), Offset.EventType);
                // EventTypeInt is assigned first because both this call and GetAdditionalInfo take
                // it.
                EventType = GetEventType(EventTypeInt);

                //Event specific additionalInfo
                AdditionalInfo = GetAdditionalInfo(EventTypeInt, eventBytes);

                // Last byte of the record, kept as decimal text for the CSV CRC column.
                CRC = eventBytes[Offset.CRC].ToString();

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
        }
        #endregion Public - Methods

        #region ILogEvent Members

        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return EventDate;
        }

        public string GetTimeEvent()
        {
            return EventTime;
        }

        public string GetGlobalCounter()
        {
            return GlobalCounter;
        }

        #endregion

        #region Public - Members
        /// <summary>
        /// Calculates the size of the log event
        /// </summary>
        public UInt16 GetSize()
        {
            // Fixed record length: 2+2+2+4+2+8+1 = 21 bytes, the same value the static
            // GetMaxRecordSize returns without an instance.
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo + Size.CRC);
            return size;
        }

        public static UInt16 GetMaxRecordSize()
        {
            UInt16 size = (UInt16)(Size.RecordNo + Size.EventDate + Size.EventTime + Size.GlobalCounter + Size.EventType + Size.AdditionalInfo + Size.CRC);
            return size;
        }

        public string GetEventType()
        {
            // Category tag; GetEventTypeHeader and GetCSVLine write this literal themselves
            // instead of calling here.
            return "BOOTLOADER";
        }

        public virtual string GetEventValue()
        {
            return string.Empty;
        }

        public virtual string GetEventTypeHeader()
        {
            string returnData = "";

            // Eight columns ending in CRLF; GetCSVLine writes its values in this same order, so
            // the two must change together.
            returnData = "BOOTLOADER,MM/DD/YYYY,HH:MM:SS,Global Counter,Event Type,Other Info,CRC,Record#\r\n";

            return returnData;
        }

        public string GetEventDetails()
        {
            string returnData = string.Empty;
            try
            {

                // The summary leaves out the global counter and the CRC.
                returnData = "Record No  - " + RecordNo +
                " , Date  - " + EventDate +
                " , Time - " + EventTime +
                " , Event Type - " + EventType +
                " , Additional Information - " + AdditionalInfo;

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);

            }
            return returnData;
        }

        /// <summary>
        /// When headerStatus is false, no header has been written yet, so the header line goes
        /// before the row; when true, the row comes back alone. The row itself has no line ending.
        /// GlobalCounter and RecordNo are read through the getters, which return the same fields.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string returnData = string.Empty;
            try
            {
                if (false == headerStatus)
                {
                    string header = GetEventTypeHeader();
                    returnData = header;
                }

                returnData += "BOOTLOADER,";
                returnData = returnData + EventDate + ",";
                returnData = returnData + EventTime + ",";
                returnData = returnData + GetGlobalCounter() + ",";
                returnData = returnData + this.EventType + ",";
                returnData = returnData + AdditionalInfo + ",";
                returnData += CRC;
                returnData = returnData + "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);

            }
            return returnData;
        }
        #endregion Public - Members


    }
}
