/*
 * Decodes one fixed-size 140-byte glucose algorithm log record into public fields and formats it
 * as a comma-separated log line. The constructor reads each value at a position from the nested
 * Offset class. Offset builds each position from the previous offset plus that field's length in
 * the nested Size class, so those two tables alone define the record layout. Multi-byte integers
 * and floats are read with BitConverter in the machine's byte order; only the 3-byte record number
 * can be reversed first. GlobalCounter is not part of the bytes and stays "65535" until
 * SetGlobalCounter is called. GetCSVLine reads the stored text back, expands the accelerometer
 * value and the flag byte through helper calls, optionally prefixes the header from
 * GetEventTypeHeader, and appends the record number last.
 */
namespace CommunicationCommonLibrary.Response
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using CommunicationCommonLibrary.Common;
    using CommunicationCommonLibrary.Util;

    /// <summary>
    /// Holds one decoded record. Every field except AccelerometerTemperature is kept as text, and
    /// GetCSVLine concatenates that text as it stands. A value changed on an instance after
    /// construction therefore shows up in the next line it produces.
    /// </summary>
    public class GlucoseAlgoEvent60400 : ILogEvent
    {
        /// <summary>
        /// Decimal text of the 3-byte record number at offset 0, written as the last column of the
        /// CSV line.
        /// </summary>
        public string RecordNo = string.Empty;

        /// <summary>
        /// Display text made by DateUtil from the unsigned 16-bit value at offset 3; the header
        /// labels this column MM/DD/YYYY.
        /// </summary>
        public string SensorReadDate = string.Empty;

        /// <summary>
        /// Display text made by DateUtil from the unsigned 16-bit value at offset 5.
        /// </summary>
        public string SensorReadTime = string.Empty;

        /// <summary>
        /// Not read from the record bytes; it keeps "65535" until a caller sets it through
        /// SetGlobalCounter, and it is written in the fourth CSV column.
        /// </summary>
        public string GlobalCounter = "65535";

        /// <summary>
        /// Decimal text of the single byte at offset 7; for example, a byte 0x02 gives "2".
        /// </summary>
        public string CalMgrPhase = string.Empty;

        /// <summary>
        /// Kept as a number rather than text, and formatted with the invariant culture only when
        /// the CSV line is built.
        /// </summary>
        public double AccelerometerTemperature = 0;

        /// <summary>
        /// Decimal text of the unsigned 16-bit value at offset 9. GetCSVLine turns this text back
        /// into two bytes to produce both the accelerometer columns and the trend column.
        /// </summary>
        public string AccelerometerValue = string.Empty;

        /// <summary>
        /// From here through BloodGlucoseTrendValueRSquare, each field is the text of one 4-byte
        /// float, stored in record order at offsets 11 through 135.
        /// </summary>
        public string GlucoseWithSuspFS = string.Empty;

        public string GlucoseWithoutSuspFS = string.Empty;

        public string Temperature = string.Empty;

        public string RefTemperature = string.Empty;

        public string DualGainW1 = string.Empty;

        public string SigOnOff_nA = string.Empty;

        /// <summary>
        /// The ten S1_ fields occupy offsets 35 to 71 and are written to the CSV in this same
        /// order.
        /// </summary>
        public string S1_1PGC_OpacityMF1Predicted = string.Empty;

        public string S1_SGC_sminest = string.Empty;

        public string S1_SGC_smaxest = string.Empty;

        public string S1_ISF_Glucose = string.Empty;

        public string S1_UnalteredBloodGlucose = string.Empty;

        public string S1_DiffusionTimeSec = string.Empty;

        public string S1_BloodGlucoseBeforeDenoising = string.Empty;

        public string S1_TrendBeforeDenoising = string.Empty;

        public string S1_BloodGlucoseOriginal = string.Empty;

        public string S1_BloodGlucose = string.Empty;

        /// <summary>
        /// The nine S2_ fields occupy offsets 75 to 107.
        /// </summary>
        public string S2_2PGC_NMopPredicted = string.Empty;

        public string S2_2PGC_MopPredicted = string.Empty;

        public string S2_ISF_Glucose = string.Empty;

        public string S2_UnalteredBloodGlucose = string.Empty;

        public string S2_DiffusionTimeSec = string.Empty;

        public string S2_BloodGlucoseBeforeDenoising = string.Empty;

        public string S2_TrendBeforeDenoising = string.Empty;

        public string S2_BloodGlucoseOriginal = string.Empty;

        public string S2_BloodGlucose = string.Empty;

        /// <summary>
        /// The five Mep fields occupy offsets 111 to 127.
        /// </summary>
        public string MepSpike = string.Empty;

        public string MepLowRef = string.Empty;

        public string MepDrift = string.Empty;

        public string MepRefChannelInstability = string.Empty;

        public string Mep = string.Empty;

        public string BloodGlucoseTrendValue = string.Empty;

        public string BloodGlucoseTrendValueRSquare = string.Empty;

        /// <summary>
        /// Decimal text of the last record byte, at offset 139. GetCSVLine parses it back with
        /// Convert.ToByte and writes bits 0 to 6 as seven separate 0/1 columns.
        /// </summary>
        public string SignalQualitFlags = string.Empty;

        /// <summary>
        /// This is the constructor
        /// </summary>
        /// <param name="eventBytes">
        /// Passes the complete byte information that represents the GlucoseAlgoEvent
        /// </param>
        /// <param name="needReverseRecordNo">
        /// True if the RecordNo is to be in the reverse byte order for exact display.
        /// </param>
        public GlucoseAlgoEvent60400(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            // Any exception raised while reading is logged and rethrown, so a failed parse yields
            // no object at all. An example is a list shorter than the 140 bytes the offsets reach,
            // which makes GetRange or BitConverter throw.
            try
            {
                // A null list is not treated as an error. The constructor returns early and every
                // field keeps its default: empty strings, 0 and "65535". GetCSVLine on such an
                // object cannot parse the empty SignalQualitFlags.
                if (eventBytes == null)
                {
                    return;
                }

                // GetRange copies the three record number bytes into a new list, so the reversing
                // and padding below leave eventBytes untouched.
                List<byte> ListRecordNo =
                    eventBytes.GetRange(
                        GlucoseAlgoEvent60400.Offset.RecordNo, GlucoseAlgoEvent60400.Size.RecordNo);
                // Reversal happens before padding, so the zero byte added next always lands at the
                // end of the list in either case.
                if (needReverseRecordNo)
                {
                    ListRecordNo.Reverse();
                }

                // BitConverter.ToUInt32 needs four bytes, so a zero is appended. On a
                // little-endian machine, bytes 01 02 03 read as 0x030201 = 197121, or after
                // reversal as 0x010203 = 66051. The zero is then the high byte, so the result
                // stays below 2^24.
                ListRecordNo.Add(0x00);

                this.RecordNo = Convert.ToString(BitConverter.ToUInt32(ListRecordNo.ToArray(), 0));
                // Date and time are each an unsigned 16-bit value, read in machine byte order and
                // handed to DateUtil for display formatting.
                this.SensorReadDate =
                    DateUtil.SensorDateToDisplayDate(
                        BitConverter.ToUInt16(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.SensorReadDate));

                this.SensorReadTime =
                    DateUtil.SensorTimeToDisplayTime(
                        BitConverter.ToUInt16(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.SensorReadTime));

                // A single byte read by index, so byte order does not apply.
                this.CalMgrPhase = Convert.ToString(eventBytes.ToArray()[GlucoseAlgoEvent60400.Offset.CalMgrPhase]);
                // Unsigned 16-bit read at offset 9 in machine byte order; on a little-endian
                // machine, bytes 34 12 give 0x1234 = 4660, stored as "4660".
                this.AccelerometerValue =
                    Convert.ToString(
                        BitConverter.ToUInt16(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.AccelerometerValue));
                // The byte at offset 8 is read as signed and then scaled: 0x04 gives 24 + 0.5 * 4
                // = 26.0, and 0xFE (-2) gives 24 - 1 = 23.0. Without the sbyte cast, 0xFE would be
                // 254 and give 24 + 127 = 151.0.
                this.AccelerometerTemperature = 24 + (0.5 * (sbyte)eventBytes.ToArray()[GlucoseAlgoEvent60400.Offset.AccelerometerTemperature]);
                // All values from here on are 4-byte floats in the machine's byte order. They are
                // turned into text with the invariant culture, so the decimal separator is always
                // a period.
                this.GlucoseWithSuspFS =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.GlucoseWithSuspFS), CultureInfo.InvariantCulture);
                // Float offsets step by 4 from 11, so GlucoseWithoutSuspFS is read at 15,
                // Temperature at 19, and so on. A float whose bits form a NaN still converts,
                // giving the text NaN.
                this.GlucoseWithoutSuspFS =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.GlucoseWithoutSuspFS), CultureInfo.InvariantCulture);
                this.Temperature =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.Temperature), CultureInfo.InvariantCulture);
                this.RefTemperature =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.RefTemperature), CultureInfo.InvariantCulture);
                this.DualGainW1 =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.DualGainW1), CultureInfo.InvariantCulture);
                // SigOnOff_nA is also exposed on its own through GetSigOnOff_nA.
                this.SigOnOff_nA =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.SigOnOff_nA), CultureInfo.InvariantCulture);

                /*optional info*/
                this.S1_1PGC_OpacityMF1Predicted =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(),
                            GlucoseAlgoEvent60400.Offset.S1_1PGC_OpacityMF1Predicted), CultureInfo.InvariantCulture);
                // The order of these statements does not matter, because each read uses its own
                // offset; only the Offset table fixes where a value comes from.
                this.S1_SGC_sminest =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_SGC_sminest), CultureInfo.InvariantCulture);
                this.S1_SGC_smaxest =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_SGC_smaxest), CultureInfo.InvariantCulture);
                this.S1_ISF_Glucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_ISF_Glucose), CultureInfo.InvariantCulture);
                this.S1_UnalteredBloodGlucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_UnalteredBloodGlucose), CultureInfo.InvariantCulture);
                this.S1_DiffusionTimeSec =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_DiffusionTimeSec), CultureInfo.InvariantCulture);
                this.S1_BloodGlucoseBeforeDenoising =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_BloodGlucoseBeforeDenoising), CultureInfo.InvariantCulture);
                this.S1_TrendBeforeDenoising =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_TrendBeforeDenoising), CultureInfo.InvariantCulture);
                this.S1_BloodGlucoseOriginal =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_BloodGlucoseOriginal), CultureInfo.InvariantCulture);
                this.S1_BloodGlucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S1_BloodGlucose), CultureInfo.InvariantCulture);
                // S2_ values start at offset 75, directly after S1_BloodGlucose at 71.
                this.S2_2PGC_NMopPredicted =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_2PGC_NMopPredicted), CultureInfo.InvariantCulture);
                this.S2_2PGC_MopPredicted =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_2PGC_MopPredicted), CultureInfo.InvariantCulture);
                this.S2_ISF_Glucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_ISF_Glucose), CultureInfo.InvariantCulture);
                this.S2_UnalteredBloodGlucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_UnalteredBloodGlucose), CultureInfo.InvariantCulture);
                this.S2_DiffusionTimeSec =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_DiffusionTimeSec), CultureInfo.InvariantCulture);
                this.S2_BloodGlucoseBeforeDenoising =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_BloodGlucoseBeforeDenoising), CultureInfo.InvariantCulture);
                this.S2_TrendBeforeDenoising =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_TrendBeforeDenoising), CultureInfo.InvariantCulture);
                this.S2_BloodGlucoseOriginal =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_BloodGlucoseOriginal), CultureInfo.InvariantCulture);
                this.S2_BloodGlucose =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.S2_BloodGlucose), CultureInfo.InvariantCulture);
                // MepSpike starts at offset 111, directly after S2_BloodGlucose at 107.
                this.MepSpike =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.MepSpike), CultureInfo.InvariantCulture);
                this.MepLowRef =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.MepLowRef), CultureInfo.InvariantCulture);
                this.MepDrift =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.MepDrift), CultureInfo.InvariantCulture);
                this.MepRefChannelInstability =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(),
                            GlucoseAlgoEvent60400.Offset.MepRefChannelInstability), CultureInfo.InvariantCulture);
                this.Mep =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(), GlucoseAlgoEvent60400.Offset.Mep), CultureInfo.InvariantCulture);
                // The two trend floats at 131 and 135 are the last floats; only the flag byte
                // follows them.
                this.BloodGlucoseTrendValue =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(),
                            GlucoseAlgoEvent60400.Offset.BloodGlucoseTrendValue), CultureInfo.InvariantCulture);
                this.BloodGlucoseTrendValueRSquare =
                    Convert.ToString(
                        BitConverter.ToSingle(
                            eventBytes.ToArray(),
                            GlucoseAlgoEvent60400.Offset.BloodGlucoseTrendValueRSquare), CultureInfo.InvariantCulture);
                // Read as a raw byte, not a float; only its decimal text is kept, and GetCSVLine
                // later splits it into bits.
                this.SignalQualitFlags =
                    Convert.ToString(
                        eventBytes.ToArray()[GlucoseAlgoEvent60400.Offset.SignalQualitFlags]);
            }
            catch (Exception ex)
            {
                // The exception is logged with an empty message text and then rethrown with a bare
                // throw, which keeps the original stack trace.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }

        /// <summary>
        /// This function is used to get the record number.
        /// </summary>
        /// <returns>The record number </returns>
        public string GetRecordNumber()
        {
            // Returns the decimal text built by the constructor; GetCSVLine writes it as the final
            // column.
            return this.RecordNo;
        }

        /// <summary>
        /// This function is used to get the algo event date.
        /// </summary>
        /// <returns>The date of the alog event</returns>
        public string GetDateEvent()
        {
            // Returns the text formatted by DateUtil, or an empty string if the constructor
            // received a null list.
            return this.SensorReadDate;
        }

        /// <summary>
        /// This function is used to get the algo event time.
        /// </summary>
        /// <returns> The time of data when it was generated</returns>
        public string GetTimeEvent()
        {
            return this.SensorReadTime;
        }

        /// <summary>
        /// This function is used to get the global counter to be displayed.
        /// </summary>
        /// <returns>The Global counter to display for the log event</returns>
        public string GetGlobalCounter()
        {
            // Returns "65535" unless SetGlobalCounter has been called.
            return GlobalCounter;
        }

        /// <summary>
        /// Method sets global counter.
        /// </summary>
        /// <param name="globalCtr">
        /// Global Counter value to set.
        /// </param>
        public void SetGlobalCounter(string globalCtr)
        {
            // Stores the text without checking it; GetCSVLine writes it unchanged into the fourth
            // column.
            GlobalCounter = globalCtr;
        }

        /// <summary>
        /// Gets SIG.ON.OF_nA value.
        /// </summary>
        /// <returns>SIG.ON.OF_nA value string</returns>
        public string GetSigOnOff_nA()
        {
            // Returns the stored float text as it is, already in invariant-culture form.
            return this.SigOnOff_nA;
        }

        /// <summary>
        /// Gets event type.
        /// </summary>
        /// <returns>Event type string</returns>
        public virtual string GetEventType()
        {
            // Constant tag for this record type. GetCSVLine writes the same text as a literal, so
            // an override here does not change the first column of the line.
            return "GLUCOSEALGOUT";
        }

        /// <summary>
        /// Gets the event value.
        /// </summary>
        /// <returns>The event value</returns>
        public virtual string GetEventValue()
        {
            // Constant value that does not depend on the record bytes.
            return "65535";
        }

        /// <summary>
        /// Method gets the event type header.
        /// </summary>
        /// <returns>The event type header</returns>
        public virtual string GetEventTypeHeader()
        {
            // Overridable; GetCSVLine calls it through the virtual method, so an override changes
            // the header written before the data.
            string details = "";
            // Column names in CSV order, ending with CRLF so the data GetCSVLine appends starts on
            // its own line. Between Phase and AccelTemp the header names Drift, AccelX, AccelY and
            // AccelZ, the span filled by the accelerometer field text. The columns from Delam
            // through Display Previous True Spike receive flag bits 0 to 6.
            details =
                "GLUCOSEALGOUT,MM/DD/YYYY,HH:MM:SS,"
                + "Global Counter,"
                + "Phase,Drift,"
                + "AccelX,"
                + "AccelY,AccelZ,AccelTemp,Trend Direction,"
                + "Glucose with suspicious FS,"
                + "Glucose without suspicious FS,"
                + "Temperature,"
                + "RefTemperature,Dual Gain w1,"
                + "SigOnOff_nA,"
                + "Delam,Ambient Light,Ambient Light RefCh,RefChInstability,"
                + "Display Glucose Spike,Display Glucose Spike Physiological Max,"
                + "Display Previous True Spike,"
                + "S1.1PGC opacityMF1 predicted,"
                + "S1.SGC sminest,S1.SGC smaxest,S1 ISF Glucose,"
                + "S1 Unaltered Blood Glucose,S1 Diffusion Time Seconds,"
                + "S1 Blood Glucose Before Denoising,S1 BG Trend Before Denoising,"
                + "S1 Blood Glucose Before Spike,S1 Blood Glucose,"
                + "S2.2PGC NMop predicted,S2.2PGC Mop predicted,S2 ISF Glucose,"
                + "S2 Unaltered Blood Glucose,S2 Diffusion Time Seconds,"
                + "S2 Blood Glucose Before Denoising,"
                + "S2 BG Trend Before Denoising,"
                + "S2 Blood Glucose Before Spike,"
                + "S2 Blood Glucose,MEP Spike,MEP LowRef,"
                + "MEP Drift,MEP RefChannel-Instability,MEP,"
                + "Display BG TrendValue,Display BG TrendValue R2,"
                + "Record#" + "\r\n";
            return details;
        }

        /// <summary>
        /// Gets event details.
        /// </summary>
        /// <returns>Event details string</returns>
        public virtual string GetEventDetails()
        {
            // Returns a single space rather than the record's values; the full data comes only
            // from GetCSVLine.
            return " ";
        }

        /// <summary>
        /// This function is used to get the algo event data to be written into a log file.
        /// </summary>
        /// <param name="headerStatus">
        /// A flag that indicates whether header should be prefixed to the log event or not
        /// </param>
        /// <returns>
        /// This function returns a string that is ready to be written into a log file
        /// </returns>
        public string GetCSVLine(bool headerStatus)
        {
            // The line is built by concatenation in the exact column order of GetEventTypeHeader.
            // Adding, removing or moving a column here needs the same change in the header string.
            string details = string.Empty;
            try
            {
                // The header is prefixed only when headerStatus is false; with true, the result is
                // the data line alone.
                if (!headerStatus)
                {
                    var eventHeaderTypes = this.GetEventTypeHeader();
                    details = eventHeaderTypes;
                }

                details += "GLUCOSEALGOUT,";
                details = details + this.GetDateEvent() + ",";
                details = details + this.GetTimeEvent() + ",";
                details = details + this.GetGlobalCounter() + ",";
                details = details + this.CalMgrPhase + ",";
                // This call and the trend call below both start from the same two bytes, which
                // Helper.ToByteArray rebuilds from the decimal text of AccelerometerValue with
                // length 2. The returned text fills the part of the line that the header names
                // Drift to AccelZ.
                details = details + CommonSensorGlucose.Gen16ExGetMultiPurposeAccelerometerField(
                    Helper.ToByteArray(this.AccelerometerValue, 2)) + ",";
                // The invariant culture keeps the decimal separator a period, so a value like 23.5
                // cannot gain a comma that would split the column.
                details = details + Convert.ToString(this.AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                // The text returned here fills the Trend Direction column.
                details = details + CommonSensorGlucose.Gen16ExGetTrend(
                    Helper.ToByteArray(this.AccelerometerValue, 2)) + ",";
                details = details + this.GlucoseWithSuspFS + ",";
                details = details + this.GlucoseWithoutSuspFS + ",";
                details = details + this.Temperature + ",";
                details = details + this.RefTemperature + ",";
                details = details + this.DualGainW1 + ",";
                details = details + this.SigOnOff_nA + ",";
                // Convert.ToByte parses the decimal text saved by the constructor. An empty value,
                // left by a null input, or text outside 0 to 255 throws here, and the catch below
                // then returns the text built so far.
                byte flag = Convert.ToByte(this.SignalQualitFlags);
                // Each mask isolates one bit and the shift moves it to position 0, giving 0 or 1.
                // For flag 0x05, the seven columns read 1,0,1,0,0,0,0. Bit 7 (0x80) is not written
                // anywhere.
                details = details + string.Format(
                        "{0}", (flag & 0x01)) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x02) >> 1) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x04) >> 2) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x08) >> 3) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x10) >> 4) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x20) >> 5) + ",";
                details = details + string.Format(
                        "{0}", (flag & 0x40) >> 6) + ",";
                // From here, the float fields are appended as the text the constructor stored, in
                // the same order the header lists them.
                details = details + this.S1_1PGC_OpacityMF1Predicted + ",";
                details = details + this.S1_SGC_sminest + ",";
                details = details + this.S1_SGC_smaxest + ",";
                details = details + this.S1_ISF_Glucose + ",";
                details = details + this.S1_UnalteredBloodGlucose + ",";
                details = details + this.S1_DiffusionTimeSec + ",";
                details = details + this.S1_BloodGlucoseBeforeDenoising + ",";
                details = details + this.S1_TrendBeforeDenoising + ",";
                details = details + this.S1_BloodGlucoseOriginal + ",";
                details = details + this.S1_BloodGlucose + ",";
                details = details + this.S2_2PGC_NMopPredicted + ",";
                details = details + this.S2_2PGC_MopPredicted + ",";
                details = details + this.S2_ISF_Glucose + ",";
                details = details + this.S2_UnalteredBloodGlucose + ",";
                details = details + this.S2_DiffusionTimeSec + ",";
                details = details + this.S2_BloodGlucoseBeforeDenoising + ",";
                details = details + this.S2_TrendBeforeDenoising + ",";
                details = details + this.S2_BloodGlucoseOriginal + ",";
                // S2_BloodGlucose closes the S2_ group; the Mep columns follow in offset order.
                details = details + this.S2_BloodGlucose + ",";
                details = details + this.MepSpike + ",";
                details = details + this.MepLowRef + ",";
                details = details + this.MepDrift + ",";
                details = details + this.MepRefChannelInstability + ",";
                details = details + this.Mep + ",";
                details = details + this.BloodGlucoseTrendValue + ",";
                details = details + this.BloodGlucoseTrendValueRSquare + ",";
                // The record number comes last, with no trailing comma and no line break.
                details += this.GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Unlike the constructor, this method logs errors without rethrowing them. The
                // caller receives whatever prefix of the line was built, which may be empty.
                CommLibraryLogger.ErrorDump(ex, string.Empty);
            }

            return details;
        }

        /// <summary>
        /// This function is used to get the maximum possible size of this record event
        /// </summary>
        /// <returns>The maximum size of a record event</returns>
        public static ushort GetMaxRecordSize()
        {
            // The sum of all Size entries: 3 + 2 + 2 + 1 + 1 + 2 = 11 bytes of leading fields, 32
            // floats of 4 bytes = 128, and one flag byte, giving 140. This equals
            // Offset.SignalQualitFlags + 1 (139 + 1). A field added to Size and Offset must also
            // be added to this sum.
            return (ushort)(GlucoseAlgoEvent60400.Size.RecordNo +
                GlucoseAlgoEvent60400.Size.SensorReadDate +
                GlucoseAlgoEvent60400.Size.SensorReadTime +
                GlucoseAlgoEvent60400.Size.CalMgrPhase +
                GlucoseAlgoEvent60400.Size.AccelerometerTemperature +
                GlucoseAlgoEvent60400.Size.AccelerometerValue +
                GlucoseAlgoEvent60400.Size.GlucoseWithSuspFS +
                GlucoseAlgoEvent60400.Size.GlucoseWithoutSuspFS +
                GlucoseAlgoEvent60400.Size.Temperature +
                GlucoseAlgoEvent60400.Size.RefTemperature +
                GlucoseAlgoEvent60400.Size.DualGainW1 +
                GlucoseAlgoEvent60400.Size.SigOnOff_nA +
                GlucoseAlgoEvent60400.Size.S1_1PGC_OpacityMF1Predicted +
                GlucoseAlgoEvent60400.Size.S1_SGC_sminest +
                GlucoseAlgoEvent60400.Size.S1_SGC_smaxest +
                GlucoseAlgoEvent60400.Size.S1_ISF_Glucose +
                GlucoseAlgoEvent60400.Size.S1_UnalteredBloodGlucose +
                GlucoseAlgoEvent60400.Size.S1_DiffusionTimeSec +
                GlucoseAlgoEvent60400.Size.S1_BloodGlucoseBeforeDenoising +
                GlucoseAlgoEvent60400.Size.S1_TrendBeforeDenoising +
                GlucoseAlgoEvent60400.Size.S1_BloodGlucoseOriginal +
                GlucoseAlgoEvent60400.Size.S1_BloodGlucose +
                GlucoseAlgoEvent60400.Size.S2_2PGC_NMopPredicted +
                GlucoseAlgoEvent60400.Size.S2_2PGC_MopPredicted +
                GlucoseAlgoEvent60400.Size.S2_ISF_Glucose +
                GlucoseAlgoEvent60400.Size.S2_UnalteredBloodGlucose +
                GlucoseAlgoEvent60400.Size.S2_DiffusionTimeSec +
                GlucoseAlgoEvent60400.Size.S2_BloodGlucoseBeforeDenoising +
                GlucoseAlgoEvent60400.Size.S2_TrendBeforeDenoising +
                GlucoseAlgoEvent60400.Size.S2_BloodGlucoseOriginal +
                GlucoseAlgoEvent60400.Size.S2_BloodGlucose +
                GlucoseAlgoEvent60400.Size.MepSpike +
                GlucoseAlgoEvent60400.Size.MepLowRef +
                GlucoseAlgoEvent60400.Size.MepDrift +
                GlucoseAlgoEvent60400.Size.MepRefChannelInstability +
                GlucoseAlgoEvent60400.Size.Mep +
                GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValue +
                GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValueRSquare +
                GlucoseAlgoEvent60400.Size.SignalQualitFlags);
        }

        /// <summary>
        /// This function is used to get the size of a this record event.
        /// </summary>
        /// <returns>The size of a record event</returns>
        public ushort GetSize()
        {
            // Records have one fixed length, so the instance size is the same 140 bytes as the
            // static maximum.
            return GetMaxRecordSize();
        }

        /// <summary>
        /// All size elements in bytes.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// These values are assigned only in the static constructor below. Because Size has an
            /// explicit static constructor, it runs before Offset's initializers read any of these
            /// byte counts.
            /// </summary>
            public static readonly int RecordNo;

            public static readonly int SensorReadDate;

            public static readonly int SensorReadTime;

            public static readonly int CalMgrPhase;

            public static readonly int AccelerometerTemperature;

            public static readonly int AccelerometerValue;

            public static readonly int GlucoseWithSuspFS;

            public static readonly int GlucoseWithoutSuspFS;

            public static readonly int Temperature;

            public static readonly int RefTemperature;

            public static readonly int DualGainW1;

            public static readonly int SigOnOff_nA;

            public static readonly int S1_1PGC_OpacityMF1Predicted;

            public static readonly int S1_SGC_sminest;

            public static readonly int S1_SGC_smaxest;

            public static readonly int S1_ISF_Glucose;

            public static readonly int S1_UnalteredBloodGlucose;

            public static readonly int S1_DiffusionTimeSec;

            public static readonly int S1_BloodGlucoseBeforeDenoising;

            public static readonly int S1_TrendBeforeDenoising;

            public static readonly int S1_BloodGlucoseOriginal;

            public static readonly int S1_BloodGlucose;

            public static readonly int S2_2PGC_NMopPredicted;

            public static readonly int S2_2PGC_MopPredicted;

            public static readonly int S2_ISF_Glucose;

            public static readonly int S2_UnalteredBloodGlucose;

            public static readonly int S2_DiffusionTimeSec;

            public static readonly int S2_BloodGlucoseBeforeDenoising;

            public static readonly int S2_TrendBeforeDenoising;

            public static readonly int S2_BloodGlucoseOriginal;

            public static readonly int S2_BloodGlucose;

            public static readonly int MepSpike;

            public static readonly int MepLowRef;

            public static readonly int MepDrift;

            public static readonly int MepRefChannelInstability;

            public static readonly int Mep;

            public static readonly int BloodGlucoseTrendValue;

            public static readonly int BloodGlucoseTrendValueRSquare;

            public static readonly int SignalQualitFlags;

            /// <summary>
            /// Initializes static members of the <see cref="Size"/> class. This is the static constructor
            /// </summary>
            static Size()
            {
                // Each value must match the read used for that field in the instance constructor:
                // 2 for ToUInt16, 4 for ToSingle and 1 for a byte read by index. RecordNo is 3
                // because only three bytes are stored; they are padded to four before conversion.
                GlucoseAlgoEvent60400.Size.RecordNo = 3;
                GlucoseAlgoEvent60400.Size.SensorReadDate = 2;
                GlucoseAlgoEvent60400.Size.SensorReadTime = 2;
                GlucoseAlgoEvent60400.Size.CalMgrPhase = 1;
                GlucoseAlgoEvent60400.Size.AccelerometerTemperature = 1;
                GlucoseAlgoEvent60400.Size.AccelerometerValue = 2;
                GlucoseAlgoEvent60400.Size.GlucoseWithSuspFS = 4;
                GlucoseAlgoEvent60400.Size.GlucoseWithoutSuspFS = 4;
                GlucoseAlgoEvent60400.Size.Temperature = 4;
                GlucoseAlgoEvent60400.Size.RefTemperature = 4;
                GlucoseAlgoEvent60400.Size.DualGainW1 = 4;
                GlucoseAlgoEvent60400.Size.SigOnOff_nA = 4;
                GlucoseAlgoEvent60400.Size.S1_1PGC_OpacityMF1Predicted = 4;
                GlucoseAlgoEvent60400.Size.S1_SGC_sminest = 4;
                GlucoseAlgoEvent60400.Size.S1_SGC_smaxest = 4;
                GlucoseAlgoEvent60400.Size.S1_ISF_Glucose = 4;
                GlucoseAlgoEvent60400.Size.S1_UnalteredBloodGlucose = 4;
                GlucoseAlgoEvent60400.Size.S1_DiffusionTimeSec = 4;
                GlucoseAlgoEvent60400.Size.S1_BloodGlucoseBeforeDenoising = 4;
                GlucoseAlgoEvent60400.Size.S1_TrendBeforeDenoising = 4;
                GlucoseAlgoEvent60400.Size.S1_BloodGlucoseOriginal = 4;
                GlucoseAlgoEvent60400.Size.S1_BloodGlucose = 4;
                GlucoseAlgoEvent60400.Size.S2_2PGC_NMopPredicted = 4;
                GlucoseAlgoEvent60400.Size.S2_2PGC_MopPredicted = 4;
                GlucoseAlgoEvent60400.Size.S2_ISF_Glucose = 4;
                GlucoseAlgoEvent60400.Size.S2_UnalteredBloodGlucose = 4;
                GlucoseAlgoEvent60400.Size.S2_DiffusionTimeSec = 4;
                GlucoseAlgoEvent60400.Size.S2_BloodGlucoseBeforeDenoising = 4;
                GlucoseAlgoEvent60400.Size.S2_TrendBeforeDenoising = 4;
                GlucoseAlgoEvent60400.Size.S2_BloodGlucoseOriginal = 4;
                GlucoseAlgoEvent60400.Size.S2_BloodGlucose = 4;
                GlucoseAlgoEvent60400.Size.MepSpike = 4;
                GlucoseAlgoEvent60400.Size.MepLowRef = 4;
                GlucoseAlgoEvent60400.Size.MepDrift = 4;
                GlucoseAlgoEvent60400.Size.MepRefChannelInstability = 4;
                GlucoseAlgoEvent60400.Size.Mep = 4;
                GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValue = 4;
                GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValueRSquare = 4;
                GlucoseAlgoEvent60400.Size.SignalQualitFlags = 1;
            }
        }

        /// <summary>
        /// Offsets of the parameters within the glucosealgoevents
        /// </summary>
        private static class Offset
        {
            /// <summary>
            /// Each offset is the previous offset plus the previous field's size, so fields are
            /// packed with no gaps. Static field initializers run in textual order, so each entry
            /// must stay below the one it refers to. If moved above it, the entry would read that
            /// offset while it is still 0.
            /// </summary>
            public static readonly int RecordNo = 0;
           
            /// <summary>
            /// 0 + 3 = 3. The following entries work out to 5, 7, 8 and 9, and then 11 for the
            /// first float.
            /// </summary>
            public static readonly int SensorReadDate = GlucoseAlgoEvent60400.Size.RecordNo + GlucoseAlgoEvent60400.Offset.RecordNo;

            public static readonly int SensorReadTime = GlucoseAlgoEvent60400.Size.SensorReadDate + GlucoseAlgoEvent60400.Offset.SensorReadDate;

            public static readonly int CalMgrPhase = GlucoseAlgoEvent60400.Size.SensorReadTime + GlucoseAlgoEvent60400.Offset.SensorReadTime;

            public static readonly int AccelerometerTemperature = GlucoseAlgoEvent60400.Size.CalMgrPhase + GlucoseAlgoEvent60400.Offset.CalMgrPhase;

            public static readonly int AccelerometerValue = GlucoseAlgoEvent60400.Size.AccelerometerTemperature + GlucoseAlgoEvent60400.Offset.AccelerometerTemperature;

            public static readonly int GlucoseWithSuspFS = GlucoseAlgoEvent60400.Size.AccelerometerValue + GlucoseAlgoEvent60400.Offset.AccelerometerValue;

            public static readonly int GlucoseWithoutSuspFS = GlucoseAlgoEvent60400.Size.GlucoseWithSuspFS + GlucoseAlgoEvent60400.Offset.GlucoseWithSuspFS;

            public static readonly int Temperature = GlucoseAlgoEvent60400.Size.GlucoseWithoutSuspFS + GlucoseAlgoEvent60400.Offset.GlucoseWithoutSuspFS;

            public static readonly int RefTemperature = GlucoseAlgoEvent60400.Size.Temperature + GlucoseAlgoEvent60400.Offset.Temperature;

            public static readonly int DualGainW1 = GlucoseAlgoEvent60400.Size.RefTemperature + GlucoseAlgoEvent60400.Offset.RefTemperature;

            public static readonly int SigOnOff_nA = GlucoseAlgoEvent60400.Size.DualGainW1 + GlucoseAlgoEvent60400.Offset.DualGainW1;

            /// <summary>
            /// SigOnOff_nA at 31 ends at 31 + 4 = 35, where the S1_ block begins.
            /// </summary>
            public static readonly int S1_1PGC_OpacityMF1Predicted = GlucoseAlgoEvent60400.Size.SigOnOff_nA + GlucoseAlgoEvent60400.Offset.SigOnOff_nA;

            public static readonly int S1_SGC_sminest = GlucoseAlgoEvent60400.Size.S1_1PGC_OpacityMF1Predicted + GlucoseAlgoEvent60400.Offset.S1_1PGC_OpacityMF1Predicted;

            public static readonly int S1_SGC_smaxest = GlucoseAlgoEvent60400.Size.S1_SGC_sminest + GlucoseAlgoEvent60400.Offset.S1_SGC_sminest;

            public static readonly int S1_ISF_Glucose = GlucoseAlgoEvent60400.Size.S1_SGC_smaxest + GlucoseAlgoEvent60400.Offset.S1_SGC_smaxest;

            public static readonly int S1_UnalteredBloodGlucose = GlucoseAlgoEvent60400.Size.S1_ISF_Glucose + GlucoseAlgoEvent60400.Offset.S1_ISF_Glucose;

            public static readonly int S1_DiffusionTimeSec = GlucoseAlgoEvent60400.Size.S1_UnalteredBloodGlucose + GlucoseAlgoEvent60400.Offset.S1_UnalteredBloodGlucose;

            public static readonly int S1_BloodGlucoseBeforeDenoising = GlucoseAlgoEvent60400.Size.S1_DiffusionTimeSec + GlucoseAlgoEvent60400.Offset.S1_DiffusionTimeSec;

            public static readonly int S1_TrendBeforeDenoising = GlucoseAlgoEvent60400.Size.S1_BloodGlucoseBeforeDenoising + GlucoseAlgoEvent60400.Offset.S1_BloodGlucoseBeforeDenoising;

            public static readonly int S1_BloodGlucoseOriginal = GlucoseAlgoEvent60400.Size.S1_TrendBeforeDenoising + GlucoseAlgoEvent60400.Offset.S1_TrendBeforeDenoising;

            public static readonly int S1_BloodGlucose = GlucoseAlgoEvent60400.Size.S1_BloodGlucoseOriginal + GlucoseAlgoEvent60400.Offset.S1_BloodGlucoseOriginal;

            public static readonly int S2_2PGC_NMopPredicted = GlucoseAlgoEvent60400.Size.S1_BloodGlucose + GlucoseAlgoEvent60400.Offset.S1_BloodGlucose;

            public static readonly int S2_2PGC_MopPredicted = GlucoseAlgoEvent60400.Size.S2_2PGC_NMopPredicted + GlucoseAlgoEvent60400.Offset.S2_2PGC_NMopPredicted;

            public static readonly int S2_ISF_Glucose = GlucoseAlgoEvent60400.Size.S2_2PGC_MopPredicted + GlucoseAlgoEvent60400.Offset.S2_2PGC_MopPredicted;

            public static readonly int S2_UnalteredBloodGlucose = GlucoseAlgoEvent60400.Size.S2_ISF_Glucose + GlucoseAlgoEvent60400.Offset.S2_ISF_Glucose;

            public static readonly int S2_DiffusionTimeSec = GlucoseAlgoEvent60400.Size.S2_UnalteredBloodGlucose + GlucoseAlgoEvent60400.Offset.S2_UnalteredBloodGlucose;

            public static readonly int S2_BloodGlucoseBeforeDenoising = GlucoseAlgoEvent60400.Size.S2_DiffusionTimeSec + GlucoseAlgoEvent60400.Offset.S2_DiffusionTimeSec;

            public static readonly int S2_TrendBeforeDenoising = GlucoseAlgoEvent60400.Size.S2_BloodGlucoseBeforeDenoising + GlucoseAlgoEvent60400.Offset.S2_BloodGlucoseBeforeDenoising;

            public static readonly int S2_BloodGlucoseOriginal = GlucoseAlgoEvent60400.Size.S2_TrendBeforeDenoising + GlucoseAlgoEvent60400.Offset.S2_TrendBeforeDenoising;

            public static readonly int S2_BloodGlucose = GlucoseAlgoEvent60400.Size.S2_BloodGlucoseOriginal + GlucoseAlgoEvent60400.Offset.S2_BloodGlucoseOriginal;

            /// <summary>
            /// S2_BloodGlucose at 107 ends at 111, where the Mep block begins.
            /// </summary>
            public static readonly int MepSpike = GlucoseAlgoEvent60400.Size.S2_BloodGlucose + GlucoseAlgoEvent60400.Offset.S2_BloodGlucose;

            public static readonly int MepLowRef = GlucoseAlgoEvent60400.Size.MepSpike + GlucoseAlgoEvent60400.Offset.MepSpike;

            public static readonly int MepDrift = GlucoseAlgoEvent60400.Size.MepLowRef + GlucoseAlgoEvent60400.Offset.MepLowRef;

            public static readonly int MepRefChannelInstability = GlucoseAlgoEvent60400.Size.MepDrift + GlucoseAlgoEvent60400.Offset.MepDrift;

            public static readonly int Mep = GlucoseAlgoEvent60400.Size.MepRefChannelInstability + GlucoseAlgoEvent60400.Offset.MepRefChannelInstability;

            public static readonly int BloodGlucoseTrendValue = GlucoseAlgoEvent60400.Size.Mep + GlucoseAlgoEvent60400.Offset.Mep;

            public static readonly int BloodGlucoseTrendValueRSquare = GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValue + GlucoseAlgoEvent60400.Offset.BloodGlucoseTrendValue;

            /// <summary>
            /// 135 + 4 = 139, the last byte of the 140-byte record.
            /// </summary>
            public static readonly int SignalQualitFlags = GlucoseAlgoEvent60400.Size.BloodGlucoseTrendValueRSquare + GlucoseAlgoEvent60400.Offset.BloodGlucoseTrendValueRSquare;
        }
    }
}
