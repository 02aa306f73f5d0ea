/*
 * Decodes one fixed 10-byte sensor glucose record into display strings and serves them through the
 * ILogEvent accessors and a CSV export. The constructors slice the byte list using the nested
 * Offset and Size tables. Each offset is the running sum of the sizes before it, so record number,
 * date, time, glucose value and alert flag sit at offsets 0, 3, 5, 7 and 9. All fields start as
 * empty strings and stay that way when a constructor gets a null list. GetCSVLine then joins the
 * stored strings with placeholder columns so that each row lines up with the header from
 * GetEventTypeHeader.
 */
namespace CommunicationCommonLibrary.Response
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using CommunicationCommonLibrary.Common;
    using CommunicationCommonLibrary.Util;

    #endregion

    /// <summary> 
    /// SensorGlucoseShortEvent 
    /// </summary> 
    public class SensorGlucoseShortEvent : ILogEvent
    {
        #region PUBLIC VARIABLES

        /// <summary>
        /// The record number
        /// </summary>
        public string RecordNumber = string.Empty;

        /// <summary>
        /// The date event
        /// </summary>
        public string DateEvent = string.Empty;

        /// <summary>
        /// The time event
        /// </summary>
        public string TimeEvent = string.Empty;

        /// <summary>
        /// The glucose value
        /// </summary>
        public string GlucoseValue = string.Empty;

        /// <summary>
        /// The glucose alert flag
        /// </summary>
        public string GlucoseAlertFlag = string.Empty;

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Chooses the alert-flag decoder by algorithmFormatVersion. Version 5 and above goes to
        /// the Gen16 decoder and lower values go to the older one. The other four fields are
        /// decoded the same way as in the second constructor.
        /// </summary>
        public SensorGlucoseShortEvent(List<byte> eventBytes, UInt16 algorithmFormatVersion)
        {
            try
            {
                // A null list leaves every field as an empty string instead of throwing.
                if (eventBytes == null) return;
                // The record number is three bytes, so a zero byte is appended to make the four
                // that BitConverter.ToUInt32 needs. On a little-endian machine, bytes 01 02 00
                // become 01 02 00 00, which reads as 513.
                List<byte> recordNumberBytes = eventBytes.GetRange(Offset.RecordNumber, Size.RecordNumber);
                recordNumberBytes.Add((byte)0);

                RecordNumber = Convert.ToString(BitConverter.ToUInt32(recordNumberBytes.ToArray(), 0));
                // Passing false keeps the date exactly as unpacked from the 16-bit value, in
                // MM/dd/yyyy form, with no local-time conversion.
                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate),false);
                // Passing false keeps the time as stored, formatted HH:mm:ss, with no shift to
                // local time.
                TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime),false);
                // The raw 16-bit value at offset 7 is kept as its decimal text, without scaling.
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorGlucoseValue));
                if (algorithmFormatVersion >= 5)
                {
                    GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], (byte)100);
                }
                else
                {
                    GlucoseAlertFlag = CommonSensorGlucose.GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag]);
                }
                
            }
            catch (Exception ex)
            {
                // Errors such as a list too short for one of the offsets are logged and rethrown,
                // so the caller never receives a half-built event.
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }
        /// <summary>
        /// Always uses the Gen16 alert-flag decoder, matching what the first constructor does for
        /// format version 5 and above.
        /// </summary>
        public SensorGlucoseShortEvent(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                if (eventBytes == null) return;
                List<byte> recordNumberBytes = eventBytes.GetRange(Offset.RecordNumber, Size.RecordNumber);
                recordNumberBytes.Add((byte)0);

                RecordNumber = Convert.ToString(BitConverter.ToUInt32(recordNumberBytes.ToArray(), 0));
                DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false);
                TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorGlucoseValue));
                GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], (byte)100);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Gets the record number.
        /// </summary>
        /// <returns></returns>
        public string GetRecordNumber()
        {
            return RecordNumber;
        }

        /// <summary>
        /// Gets the date event.
        /// </summary>
        /// <returns></returns>
        public string GetDateEvent()
        {
            return DateEvent;
        }

        /// <summary>
        /// Gets the time event.
        /// </summary>
        /// <returns></returns>
        public string GetTimeEvent()
        {
            return TimeEvent;
        }

        /// <summary>
        /// Gets the global counter.
        /// </summary>
        /// <returns></returns>
        public string GetGlobalCounter()
        {
            // This record type carries no global counter, so the result is always empty.
            return string.Empty;
        }

        /// <summary>
        /// Gets the type of the event.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventType()
        {
            // Subclasses can override this, but GetCSVLine writes its own literal type column and
            // does not call this method.
            return "RAWSENSOR";
        }
        /// <summary>
        /// Gets the event value.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventValue()
        {
            return GlucoseValue;
        }

        /// <summary>
        /// Gets the type of the event.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventTypeHeader()
        {
            String sEventHeader = "";
            // The header has 14 columns and ends with a line break, so the data row appended after
            // it starts on its own line.
            sEventHeader = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Calculated Sensor Glucose,Sensor Glucose Alert Flags,Sensor ID,ADC Meas1,ADC Meas2,ADC Meas3,ADC Meas7,ADC Meas8,Accelerometer Value,Accelerometer Temp,Record#\r\n";
            return sEventHeader;
        }

        /// <summary>
        /// Gets the event details.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue;
        }

        /// <summary>
        /// Gets the CSV line.
        /// </summary>
        /// <param name="headerStatus">if set to <c>true</c> [header status].</param>
        /// <returns></returns>
        public string GetCSVLine(bool headerStatus)
        {
            string returnData = "";
            try
            {
                // A false headerStatus means no header has been written yet, so the returned text
                // holds the header followed by the row.
                if (!headerStatus)
                {
                    String sEventHeader = this.GetEventTypeHeader();
                    returnData = sEventHeader;
                }
                // The type column is written literally rather than through GetEventType, so
                // overriding GetEventType does not change it.
                returnData += "RAWSENSOR,";
                returnData += GetDateEvent() + ",";
                returnData += GetTimeEvent() + ",";
                returnData += Convert.ToString(this.GlucoseValue) + ",";
                returnData += Convert.ToString(this.GlucoseAlertFlag) + ",";
                // This record has no sensor ID, ADC, or accelerometer values. These eight columns
                // are filled with N/A so the row keeps the header's 14 columns.
                returnData += "N/A,";
                for (int i = 0; i < 5; i++)
                {
                    returnData += "N/A,";
                }

                returnData += "N/A,";                       //Accelerometer Value
                returnData += "N/A";                        // Accelerometer Temp

                // The record number is the last column, and the row gets no trailing line break.
                returnData = returnData + "," + GetRecordNumber();
             }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so the caller gets whatever text was
                // built before the failure.
                CommLibraryLogger.ErrorDump(ex);
            }
            return returnData;
        }

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <returns></returns>
        public UInt16 GetSize()
        {
            // 3 + 2 + 2 + 2 + 1 = 10 bytes, the same span the constructors read.
            return (ushort)(Size.RecordNumber + Size.SensorReadDate + Size.SensorReadTime + Size.SensorGlucoseValue + Size.GlucoseAlertFlag);
        }

        #endregion

        /// <summary>
        /// Class to define the size of the various Event field lengths.
        /// </summary>
        private static class Size
        {
            public static readonly Int32 RecordNumber;
            public static readonly Int32 SensorReadDate;
            public static readonly Int32 SensorReadTime;
            public static readonly Int32 SensorGlucoseValue;
            public static readonly Int32 GlucoseAlertFlag;

            /// <summary>
            /// Initializes the <see cref="Size" /> class.
            /// </summary>
            static Size()
            {
                RecordNumber = 3;       // 3 bytes
                SensorReadDate = 2;    // 2 bytes
                SensorReadTime = 2;    // 2 bytes
                SensorGlucoseValue = 2; // 2 bytes
                GlucoseAlertFlag = 1;   // 1 bytes
            }
        }

        private static class Offset
        {
            public static readonly Int32 RecordNumber;
            public static readonly Int32 SensorReadDate;
            public static readonly Int32 SensorReadTime;
            public static readonly Int32 SensorGlucoseValue;
            public static readonly Int32 GlucoseAlertFlag;

            /// <summary>
            /// Reading Size fields here runs Size's static constructor first, so the offsets come
            /// out as 0, 3, 5, 7 and 9.
            /// </summary>
            static Offset()
            {
                RecordNumber = 0;
                SensorReadDate = Size.RecordNumber + RecordNumber;
                SensorReadTime = Size.SensorReadDate + SensorReadDate;
                SensorGlucoseValue = Size.SensorReadTime + SensorReadTime;
                GlucoseAlertFlag = Size.SensorGlucoseValue + SensorGlucoseValue;
            }
        }
    }

}
