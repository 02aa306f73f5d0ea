/*
 * Decodes one fixed-layout binary event record of 126 bytes into public fields, and renders those
 * fields as a comma-separated row with an optional header. The constructor reads the byte list at
 * positions from the Offset table, which is built from the Size table. It turns each field into
 * text, except the accelerometer temperature, which it keeps as a double. GetCSVLine reads those
 * stored values back, splits the signal-quality byte into bit columns and passes the accelerometer
 * word to the CommonSensorGlucose decoders. GetMaxRecordSize and GetSize compute the record length
 * from the same Size table, so layout, parsing and reported size agree only while the two tables
 * are edited together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Implements ILogEvent. The constructor fills an instance once. The getters and GetCSVLine
    /// only read the stored public fields, so a value assigned to a field after construction shows
    /// up unchanged in the CSV output.
    /// </summary>
    public class GlucoseAlgoEvent60400_502 : ILogEvent
    {
        /// <summary>
        /// Byte width of each record field, listed in record order. Offset and GetMaxRecordSize
        /// both add these up, so changing one width moves every later offset and the reported size
        /// together.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// Three bytes on the wire; the constructor widens them to four before converting.
            /// </summary>
            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int CalMgrPhase = 1;
            public static readonly int AccelerometerTemperature = 1;
            public static readonly int AccelerometerValue = 2;
            public static readonly int STMTemperature = 2;
            public static readonly int GlucoseWithSuspFS = 4;
            public static readonly int GlucoseWithoutSuspFS = 4;
            public static readonly int Temperature = 4;
            public static readonly int RefTemperature = 4;
            public static readonly int DualGainW1 = 4;
            public static readonly int SigOnOff_nA = 4;
            public static readonly int S1_1PGC_OpacityMF1Predicted = 4;
            public static readonly int S1_SGC_sminest = 4;
            public static readonly int S1_SGC_smaxest = 4;
            public static readonly int S1_ISF_Glucose = 4;
            public static readonly int S1_UnalteredBloodGlucose = 4;
            public static readonly int S1_DiffusionTimeSec = 4;
            public static readonly int S1_BloodGlucoseOriginal = 4;
            public static readonly int S1_BloodGlucose = 4;
            public static readonly int S2_2PGC_NMopPredicted = 4;
            public static readonly int S2_2PGC_MopPredicted = 4;
            public static readonly int S2_ISF_Glucose = 4;
            public static readonly int S2_UnalteredBloodGlucose = 4;
            public static readonly int S2_DiffusionTimeSec = 4;
            public static readonly int S2_BloodGlucoseOriginal = 4;
            public static readonly int S2_BloodGlucose = 4;
            public static readonly int MepSpike = 4;
            public static readonly int MepLowRef = 4;
            public static readonly int MepDrift = 4;
            public static readonly int MepRefChannelInstability = 4;
            public static readonly int Mep = 4;
            public static readonly int BloodGlucoseTrendValue = 4;
            public static readonly int BloodGlucoseTrendValueRSquare = 4;
            /// <summary>
            /// One byte whose bits 0 to 6 become seven 0/1 CSV columns; bit 7 is never written out.
            /// </summary>
            public static readonly int SignalQualitFlags = 1;
        }

        /// <summary>
        /// Start byte of each field, computed as the previous field's offset plus its size. This
        /// gives, for example, SensorReadDate 3, CalMgrPhase 7, GlucoseWithSuspFS 13 and
        /// SignalQualitFlags 125.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            /// <summary>
            /// Static readonly fields are initialized in textual order, so each entry may only
            /// refer to entries declared above it. A reference to a later entry would read 0 and
            /// place the field at the wrong byte.
            /// </summary>
            public static readonly int SensorReadDate = GlucoseAlgoEvent60400_502.Size.RecordNo + GlucoseAlgoEvent60400_502.Offset.RecordNo;
            public static readonly int SensorReadTime = GlucoseAlgoEvent60400_502.Size.SensorReadDate + GlucoseAlgoEvent60400_502.Offset.SensorReadDate;
            public static readonly int CalMgrPhase = GlucoseAlgoEvent60400_502.Size.SensorReadTime + GlucoseAlgoEvent60400_502.Offset.SensorReadTime;
            public static readonly int AccelerometerTemperature = GlucoseAlgoEvent60400_502.Size.CalMgrPhase + GlucoseAlgoEvent60400_502.Offset.CalMgrPhase;
            public static readonly int AccelerometerValue = GlucoseAlgoEvent60400_502.Size.AccelerometerTemperature + GlucoseAlgoEvent60400_502.Offset.AccelerometerTemperature;
            public static readonly int STMTemperature = GlucoseAlgoEvent60400_502.Size.AccelerometerValue + GlucoseAlgoEvent60400_502.Offset.AccelerometerValue;
            /// <summary>
            /// From here on every field is 4 bytes wide, so offsets step by 4: 13, 17, 21 and so
            /// on, up to BloodGlucoseTrendValueRSquare at 121.
            /// </summary>
            public static readonly int GlucoseWithSuspFS = GlucoseAlgoEvent60400_502.Size.STMTemperature + GlucoseAlgoEvent60400_502.Offset.STMTemperature;
            public static readonly int GlucoseWithoutSuspFS = GlucoseAlgoEvent60400_502.Size.GlucoseWithSuspFS + GlucoseAlgoEvent60400_502.Offset.GlucoseWithSuspFS;
            public static readonly int Temperature = GlucoseAlgoEvent60400_502.Size.GlucoseWithoutSuspFS + GlucoseAlgoEvent60400_502.Offset.GlucoseWithoutSuspFS;
            public static readonly int RefTemperature = GlucoseAlgoEvent60400_502.Size.Temperature + GlucoseAlgoEvent60400_502.Offset.Temperature;
            public static readonly int DualGainW1 = GlucoseAlgoEvent60400_502.Size.RefTemperature + GlucoseAlgoEvent60400_502.Offset.RefTemperature;
            public static readonly int SigOnOff_nA = GlucoseAlgoEvent60400_502.Size.DualGainW1 + GlucoseAlgoEvent60400_502.Offset.DualGainW1;
            public static readonly int S1_1PGC_OpacityMF1Predicted = GlucoseAlgoEvent60400_502.Size.SigOnOff_nA + GlucoseAlgoEvent60400_502.Offset.SigOnOff_nA;
            public static readonly int S1_SGC_sminest = GlucoseAlgoEvent60400_502.Size.S1_1PGC_OpacityMF1Predicted + GlucoseAlgoEvent60400_502.Offset.S1_1PGC_OpacityMF1Predicted;
            public static readonly int S1_SGC_smaxest = GlucoseAlgoEvent60400_502.Size.S1_SGC_sminest + GlucoseAlgoEvent60400_502.Offset.S1_SGC_sminest;
            public static readonly int S1_ISF_Glucose = GlucoseAlgoEvent60400_502.Size.S1_SGC_smaxest + GlucoseAlgoEvent60400_502.Offset.S1_SGC_smaxest;
            public static readonly int S1_UnalteredBloodGlucose = GlucoseAlgoEvent60400_502.Size.S1_ISF_Glucose + GlucoseAlgoEvent60400_502.Offset.S1_ISF_Glucose;
            public static readonly int S1_DiffusionTimeSec = GlucoseAlgoEvent60400_502.Size.S1_UnalteredBloodGlucose + GlucoseAlgoEvent60400_502.Offset.S1_UnalteredBloodGlucose;
            public static readonly int S1_BloodGlucoseOriginal = GlucoseAlgoEvent60400_502.Size.S1_DiffusionTimeSec + GlucoseAlgoEvent60400_502.Offset.S1_DiffusionTimeSec;
            public static readonly int S1_BloodGlucose = GlucoseAlgoEvent60400_502.Size.S1_BloodGlucoseOriginal + GlucoseAlgoEvent60400_502.Offset.S1_BloodGlucoseOriginal;
            public static readonly int S2_2PGC_NMopPredicted = GlucoseAlgoEvent60400_502.Size.S1_BloodGlucose + GlucoseAlgoEvent60400_502.Offset.S1_BloodGlucose;
            public static readonly int S2_2PGC_MopPredicted = GlucoseAlgoEvent60400_502.Size.S2_2PGC_NMopPredicted + GlucoseAlgoEvent60400_502.Offset.S2_2PGC_NMopPredicted;
            public static readonly int S2_ISF_Glucose = GlucoseAlgoEvent60400_502.Size.S2_2PGC_MopPredicted + GlucoseAlgoEvent60400_502.Offset.S2_2PGC_MopPredicted;
            public static readonly int S2_UnalteredBloodGlucose = GlucoseAlgoEvent60400_502.Size.S2_ISF_Glucose + GlucoseAlgoEvent60400_502.Offset.S2_ISF_Glucose;
            public static readonly int S2_DiffusionTimeSec = GlucoseAlgoEvent60400_502.Size.S2_UnalteredBloodGlucose + GlucoseAlgoEvent60400_502.Offset.S2_UnalteredBloodGlucose;
            public static readonly int S2_BloodGlucoseOriginal = GlucoseAlgoEvent60400_502.Size.S2_DiffusionTimeSec + GlucoseAlgoEvent60400_502.Offset.S2_DiffusionTimeSec;
            public static readonly int S2_BloodGlucose = GlucoseAlgoEvent60400_502.Size.S2_BloodGlucoseOriginal + GlucoseAlgoEvent60400_502.Offset.S2_BloodGlucoseOriginal;
            public static readonly int MepSpike = GlucoseAlgoEvent60400_502.Size.S2_BloodGlucose + GlucoseAlgoEvent60400_502.Offset.S2_BloodGlucose;
            public static readonly int MepLowRef = GlucoseAlgoEvent60400_502.Size.MepSpike + GlucoseAlgoEvent60400_502.Offset.MepSpike;
            public static readonly int MepDrift = GlucoseAlgoEvent60400_502.Size.MepLowRef + GlucoseAlgoEvent60400_502.Offset.MepLowRef;
            public static readonly int MepRefChannelInstability = GlucoseAlgoEvent60400_502.Size.MepDrift + GlucoseAlgoEvent60400_502.Offset.MepDrift;
            public static readonly int Mep = GlucoseAlgoEvent60400_502.Size.MepRefChannelInstability + GlucoseAlgoEvent60400_502.Offset.MepRefChannelInstability;
            public static readonly int BloodGlucoseTrendValue = GlucoseAlgoEvent60400_502.Size.Mep + GlucoseAlgoEvent60400_502.Offset.Mep;
            public static readonly int BloodGlucoseTrendValueRSquare = GlucoseAlgoEvent60400_502.Size.BloodGlucoseTrendValue + GlucoseAlgoEvent60400_502.Offset.BloodGlucoseTrendValue;
            /// <summary>
            /// The last field starts at 125 and is one byte long, so a full parse needs at least
            /// 126 bytes, the same total GetMaxRecordSize reports.
            /// </summary>
            public static readonly int SignalQualitFlags = GlucoseAlgoEvent60400_502.Size.BloodGlucoseTrendValueRSquare + GlucoseAlgoEvent60400_502.Offset.BloodGlucoseTrendValueRSquare;
        }
        
        /// <summary>
        /// Decimal text of the 24-bit record number built in the constructor; stays empty when the
        /// input list was null.
        /// </summary>
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        /// <summary>
        /// Holds "65535" until SetGlobalCounter replaces it. The constructor never reads a counter
        /// from the record bytes, so any other value can only come from the caller.
        /// </summary>
        public string GlobalCounter = "65535";
        public string CalMgrPhase = string.Empty;
        /// <summary>
        /// The only decoded field kept as a number. It stays 0 for a null input and is formatted
        /// with the invariant culture when the CSV line is built.
        /// </summary>
        public double AccelerometerTemperature = 0;
        /// <summary>
        /// Decimal text of the unsigned 16-bit accelerometer word. GetCSVLine turns this text back
        /// into two bytes to feed the trend decoder and the multi-purpose field decoder.
        /// </summary>
        public string AccelerometerValue = string.Empty;
        /// <summary>
        /// Read as a signed 16-bit value, unlike AccelerometerValue, which is read unsigned.
        /// </summary>
        public string STMTemperature = string.Empty;
        /// <summary>
        /// Every 4-byte field from here through BloodGlucoseTrendValueRSquare holds
        /// single-precision float text in the invariant culture. The decimal separator is therefore
        /// always a period and never collides with the CSV commas.
        /// </summary>
        public string GlucoseWithSuspFS = string.Empty;
        public string GlucoseWithoutSuspFS = string.Empty;
        public string Temperature = string.Empty;
        public string RefTemperature = string.Empty;
        public string DualGainW1 = string.Empty;
        public string SigOnOff_nA = string.Empty;
        public string S1_1PGC_OpacityMF1Predicted = string.Empty;
        public string S1_SGC_sminest = string.Empty;
        public string S1_SGC_smaxest = string.Empty;
        public string S1_ISF_Glucose = string.Empty;
        public string S1_UnalteredBloodGlucose = string.Empty;
        public string S1_DiffusionTimeSec = string.Empty;
        public string S1_BloodGlucoseOriginal = string.Empty;
        public string S1_BloodGlucose = string.Empty;
        public string S2_2PGC_NMopPredicted = string.Empty;
        public string S2_2PGC_MopPredicted = string.Empty;
        public string S2_ISF_Glucose = string.Empty;
        public string S2_UnalteredBloodGlucose = string.Empty;
        public string S2_DiffusionTimeSec = string.Empty;
        public string S2_BloodGlucoseOriginal = string.Empty;
        public string S2_BloodGlucose = string.Empty;
        public string MepSpike = string.Empty;
        public string MepLowRef = string.Empty;
        public string MepDrift = string.Empty;
        public string MepRefChannelInstability = string.Empty;
        public string Mep = string.Empty;
        public string BloodGlucoseTrendValue = string.Empty;
        public string BloodGlucoseTrendValueRSquare = string.Empty;
        /// <summary>
        /// Raw byte as decimal text, 0 to 255. GetCSVLine parses it back with Convert.ToByte, which
        /// cannot parse the empty default.
        /// </summary>
        public string SignalQualitFlags = string.Empty;
        
        /// <summary>
        /// Parses the record field by field with BitConverter, which reads multi-byte values in the
        /// machine's byte order. A null list makes it return early and keep all defaults. A list
        /// shorter than 126 bytes makes GetRange or BitConverter throw partway through, and the
        /// catch below logs and rethrows. needReverseRecordNo affects only the record number bytes.
        /// </summary>
        public GlucoseAlgoEvent60400_502(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // Null input is the only case that produces a default object instead of an
                // exception. Every later call then sees empty strings, which matters for
                // GetCSVLine.
                if (eventBytes == null)
                    return;

                // GetRange returns a new list, so the reversal and padding below leave eventBytes
                // unchanged.
                List<byte> recordNoBytes = eventBytes.GetRange(GlucoseAlgoEvent60400_502.Offset.RecordNo, GlucoseAlgoEvent60400_502.Size.RecordNo);

                // Reversing flips the byte order of the 3-byte number before it is widened. On a
                // little-endian machine, bytes 00 02 01 give 0x010200 = 66048 without the
                // reversal, and 513 (01 02 00) with it.
                if (needReverseRecordNo)
                {
                    recordNoBytes.Reverse();
                }
                // Pads to four bytes because ToUInt32 needs four. On a little-endian machine the
                // zero becomes the high byte, so the result stays between 0 and 16777215.
                recordNoBytes.Add((byte)0);

                this.RecordNo = Convert.ToString(BitConverter.ToUInt32(recordNoBytes.ToArray(), 0));

                // Date and time are raw 16-bit words passed to DateUtil for display formatting;
                // they are not combined or checked against each other here.
                this.SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.SensorReadDate));
                this.SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.SensorReadTime));
                // The single byte is rendered as its unsigned decimal value.
                this.CalMgrPhase = Convert.ToString(eventBytes.ToArray()[GlucoseAlgoEvent60400_502.Offset.CalMgrPhase]);
                this.AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.AccelerometerValue));
                // The cast to sbyte makes bytes above 127 negative. For example, 0xFC is -4,
                // giving 24 - 2 = 22.0, and 0x10 is 16, giving 32.0. The full range runs from 24 -
                // 64 = -40 to 24 + 63.5 = 87.5.
                this.AccelerometerTemperature = 24 + 0.5 * (sbyte)eventBytes.ToArray()[GlucoseAlgoEvent60400_502.Offset.AccelerometerTemperature];

                // Read as a signed Int16, so the bytes FF FF show as -1, not 65535.
                this.STMTemperature = Convert.ToString(BitConverter.ToInt16(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.STMTemperature));
                // Each line in this run copies the whole list with ToArray, reads four bytes at
                // the field's offset as a float and stores the float's general-format text, such
                // as 5.5 or NaN.
                this.GlucoseWithSuspFS = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.GlucoseWithSuspFS), CultureInfo.InvariantCulture);
                this.GlucoseWithoutSuspFS = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.GlucoseWithoutSuspFS), CultureInfo.InvariantCulture);
                this.Temperature = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.Temperature), CultureInfo.InvariantCulture);
                this.RefTemperature = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.RefTemperature), CultureInfo.InvariantCulture);
                this.DualGainW1 = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.DualGainW1), CultureInfo.InvariantCulture);
                this.SigOnOff_nA = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.SigOnOff_nA), CultureInfo.InvariantCulture);
                this.S1_1PGC_OpacityMF1Predicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_1PGC_OpacityMF1Predicted), CultureInfo.InvariantCulture);
                this.S1_SGC_sminest = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_SGC_sminest), CultureInfo.InvariantCulture);
                this.S1_SGC_smaxest = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_SGC_smaxest), CultureInfo.InvariantCulture);
                this.S1_ISF_Glucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_ISF_Glucose), CultureInfo.InvariantCulture);
                this.S1_UnalteredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_UnalteredBloodGlucose), CultureInfo.InvariantCulture);
                this.S1_DiffusionTimeSec = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_DiffusionTimeSec), CultureInfo.InvariantCulture);
                this.S1_BloodGlucoseOriginal = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_BloodGlucoseOriginal), CultureInfo.InvariantCulture);
                this.S1_BloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S1_BloodGlucose), CultureInfo.InvariantCulture);
                this.S2_2PGC_NMopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_2PGC_NMopPredicted), CultureInfo.InvariantCulture);
                this.S2_2PGC_MopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_2PGC_MopPredicted), CultureInfo.InvariantCulture);
                this.S2_ISF_Glucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_ISF_Glucose), CultureInfo.InvariantCulture);
                this.S2_UnalteredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_UnalteredBloodGlucose), CultureInfo.InvariantCulture);
                this.S2_DiffusionTimeSec = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_DiffusionTimeSec), CultureInfo.InvariantCulture);
                this.S2_BloodGlucoseOriginal = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_BloodGlucoseOriginal), CultureInfo.InvariantCulture);
                this.S2_BloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.S2_BloodGlucose), CultureInfo.InvariantCulture);
                this.MepSpike = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.MepSpike), CultureInfo.InvariantCulture);
                this.MepLowRef = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.MepLowRef), CultureInfo.InvariantCulture);
                this.MepDrift = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.MepDrift), CultureInfo.InvariantCulture);
                this.MepRefChannelInstability = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.MepRefChannelInstability), CultureInfo.InvariantCulture);
                this.Mep = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.Mep), CultureInfo.InvariantCulture);
                this.BloodGlucoseTrendValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.BloodGlucoseTrendValue), CultureInfo.InvariantCulture);
                this.BloodGlucoseTrendValueRSquare = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), GlucoseAlgoEvent60400_502.Offset.BloodGlucoseTrendValueRSquare), CultureInfo.InvariantCulture);
                // This read at offset 125 is the step that needs the list to hold at least 126
                // bytes.
                this.SignalQualitFlags = Convert.ToString(eventBytes.ToArray()[GlucoseAlgoEvent60400_502.Offset.SignalQualitFlags]);
            }
            catch(Exception e)
            {
                // Logs with an empty message, then uses a bare throw so the caller gets the
                // original exception and stack trace; the partly built object is never returned.
                CommLibraryLogger.ErrorDump(e, "");
                throw;
            }
        }
        
        public string GetRecordNumber()
        {
            return this.RecordNo;
        }
        
        public string GetDateEvent()
        {
            return this.SensorReadDate;
        }
        
        public string GetTimeEvent()
        {
            return this.SensorReadTime;
        }
        
        /// <summary>
        /// Returns the counter text exactly as last stored, with no formatting.
        /// </summary>
        public string GetGlobalCounter()
        {
            return this.GlobalCounter;
        }
        
        /// <summary>
        /// Stores the text as given, with no check. GetCSVLine writes it verbatim into the Global
        /// Counter column, so a value containing a comma would shift every later column.
        /// </summary>
        public void SetGlobalCounter(string globalCtr)
        {
            this.GlobalCounter = globalCtr;
        }

        /// <summary>
        /// Returns the SigOnOff_nA float text. Apart from the record number, date and time, this is
        /// the only decoded value with its own getter.
        /// </summary>
        public string GetSigOnOff_nA()
        {
            return this.SigOnOff_nA;
        }
        
        /// <summary>
        /// Virtual, but GetCSVLine writes the literal "GLUCOSEALGOUT" itself. An override therefore
        /// changes what this method returns but not the first CSV column.
        /// </summary>
        public virtual string GetEventType()
        {
            return "GLUCOSEALGOUT";
        }
        
        /// <summary>
        /// Returns the same literal as the GlobalCounter default, whatever the decoded fields hold.
        /// </summary>
        public virtual string GetEventValue()
        {
            return "65535";
        }

        /// <summary>
        /// Virtual and called by GetCSVLine, so an override replaces the header row written there.
        /// Its column list must keep the order in which GetCSVLine appends values.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            string eventHeader = "";
            
            // The header has 48 columns and ends with CRLF, so the data row starts on its own
            // line. Drift, AccelX, AccelY and AccelZ sit between Phase and AccelTemp and must all
            // come from the single multi-purpose accelerometer call in GetCSVLine for the row to
            // line up.
            eventHeader = "GLUCOSEALGOUT"
                        + ",MM/DD/YYYY,HH:MM:SS,Global Counter,Phase,Drift,AccelX,AccelY,AccelZ,AccelTemp,Trend Direction,Glucose with suspicious FS,Glucose without suspicious FS,Temperature,RefTemperature,Dual Gain w1,SigOnOff_nA,Delam,Ambient Light,Ambient Light RefCh,RefChInstability,Display Glucose Spike,Display Glucose Spike Physiological Max,Display Previous True Spike"
                        + ",S1.1PGC opacityMF1 predicted,S1.SGC sminest,S1.SGC smaxest,S1 ISF Glucose,S1 Unaltered Blood Glucose,S1 Diffusion Time Seconds,S1 Blood Glucose Before Spike,S1 Blood Glucose"
                        + ",S2.2PGC NMop predicted,S2.2PGC Mop predicted,S2 ISF Glucose,S2 Unaltered Blood Glucose,S2 Diffusion Time Seconds,S2 Blood Glucose Before Spike,S2 Blood Glucose"
                        + ",MEP Spike,MEP LowRef,MEP Drift,MEP RefChannel-Instability,MEP"
                        + ",Display BG TrendValue,Display BG TrendValue R2"
                        + ",STM Temperature,Record#"
                        + "\r\n";

            return eventHeader;
        }
        
        /// <summary>
        /// Returns a single space rather than an empty string, whatever the record contains.
        /// </summary>
        public virtual string GetEventDetails()
        {
            return " ";
        }
        
        /// <summary>
        /// Builds one data row and puts the header in front of it when headerStatus is false; pass
        /// true once a header has been written so it is not repeated. The row has no trailing line
        /// break. Exceptions are logged and not rethrown, so the caller gets the text built up to
        /// the failing step instead of an error.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string line = "";

            try
            {
                if(!headerStatus)
                {
                    string header = this.GetEventTypeHeader();
                    line = header;
                }

                // Column order here must match GetEventTypeHeader exactly. STMTemperature and the
                // record number come early in the byte layout but are written last.
                line += "GLUCOSEALGOUT" + ",";
                line += (this.GetDateEvent() + ",");
                line += (this.GetTimeEvent() + ",");
                line += (this.GetGlobalCounter() + ",");
                line += (this.CalMgrPhase + ",");
                // Helper.ToByteArray turns the stored decimal word back into two bytes for each
                // decoder call. The same 16-bit value therefore feeds both these accelerometer
                // columns and the trend column two steps later.
                line += (CommonSensorGlucose.Gen16ExGetMultiPurposeAccelerometerField(Helper.ToByteArray(this.AccelerometerValue, 2)) + ",");
                // The invariant culture writes a value such as 22.5 rather than 22,5, which would
                // otherwise split into two CSV columns.
                line += (Convert.ToString(this.AccelerometerTemperature, CultureInfo.InvariantCulture) + ",");
                line += (CommonSensorGlucose.Gen16ExGetTrend(Helper.ToByteArray(this.AccelerometerValue, 2)) + ",");
                line += (this.GlucoseWithSuspFS + ",");
                line += (this.GlucoseWithoutSuspFS + ",");
                line += (this.Temperature + ",");
                line += (this.RefTemperature + ",");
                line += (this.DualGainW1 + ",");
                line += (this.SigOnOff_nA + ",");
                     
                // Convert.ToByte parses the stored decimal text. If the object was built from null
                // bytes, the text is empty, Convert.ToByte throws FormatException, and the catch
                // below logs it.
                byte sigQuality = Convert.ToByte(this.SignalQualitFlags);
                
                // Each mask-and-shift yields 0 or 1 for bits 0 to 6 in order. For example, flags
                // 0x05 give 1,0,1,0,0,0,0 under the Delam through Display Previous True Spike
                // headers.
                line += string.Format("{0}", (sigQuality & 0x01)) + ",";
                line += string.Format("{0}", (sigQuality & 0x02) >> 1) + ",";
                line += string.Format("{0}", (sigQuality & 0x04) >> 2) + ",";
                line += string.Format("{0}", (sigQuality & 0x08) >> 3) + ",";
                line += string.Format("{0}", (sigQuality & 0x10) >> 4) + ",";
                line += string.Format("{0}", (sigQuality & 0x20) >> 5) + ",";
                line += string.Format("{0}", (sigQuality & 0x40) >> 6) + ",";
                // The S1, S2, MEP and trend float texts follow in byte-layout order, already
                // formatted with the invariant culture by the constructor.
                line += this.S1_1PGC_OpacityMF1Predicted + ",";
                line += this.S1_SGC_sminest + ",";
                line += this.S1_SGC_smaxest + ",";
                line += this.S1_ISF_Glucose + ",";
                line += this.S1_UnalteredBloodGlucose + ",";
                line += this.S1_DiffusionTimeSec + ",";
                line += this.S1_BloodGlucoseOriginal + ",";
                line += this.S1_BloodGlucose + ",";
                line += this.S2_2PGC_NMopPredicted + ",";
                line += this.S2_2PGC_MopPredicted + ",";
                line += this.S2_ISF_Glucose + ",";
                line += this.S2_UnalteredBloodGlucose + ",";
                line += this.S2_DiffusionTimeSec + ",";
                line += this.S2_BloodGlucoseOriginal + ",";
                line += this.S2_BloodGlucose + ",";
                line += this.MepSpike + ",";
                line += this.MepLowRef + ",";
                line += this.MepDrift + ",";
                line += this.MepRefChannelInstability + ",";
                line += this.Mep + ",";
                line += this.BloodGlucoseTrendValue + ",";
                line += this.BloodGlucoseTrendValueRSquare + ",";
                line += this.STMTemperature + ",";          
                // The record number is the only value without a trailing comma, so the row does
                // not end in an empty column.
                line += this.GetRecordNumber();
            }
            catch (Exception ex)
            {
                // Unlike the constructor, this catch logs without rethrowing, so a partial row can
                // reach the output.
                CommLibraryLogger.ErrorDump(ex, "");
            }
            
            return line;
        }
        
        /// <summary>
        /// Sum of all Size entries: 13 bytes of small fields (3+2+2+1+1+2+2), 28 four-byte floats
        /// (112 bytes) and the 1-byte flags, for 126 in total. Being static, it lets callers size a
        /// read before any instance exists.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(GlucoseAlgoEvent60400_502.Size.RecordNo + GlucoseAlgoEvent60400_502.Size.SensorReadDate + GlucoseAlgoEvent60400_502.Size.SensorReadTime
                + GlucoseAlgoEvent60400_502.Size.CalMgrPhase + GlucoseAlgoEvent60400_502.Size.AccelerometerTemperature + GlucoseAlgoEvent60400_502.Size.AccelerometerValue
                + GlucoseAlgoEvent60400_502.Size.STMTemperature + GlucoseAlgoEvent60400_502.Size.GlucoseWithSuspFS + GlucoseAlgoEvent60400_502.Size.GlucoseWithoutSuspFS
                + GlucoseAlgoEvent60400_502.Size.Temperature + GlucoseAlgoEvent60400_502.Size.RefTemperature + GlucoseAlgoEvent60400_502.Size.DualGainW1
                + GlucoseAlgoEvent60400_502.Size.SigOnOff_nA + GlucoseAlgoEvent60400_502.Size.S1_1PGC_OpacityMF1Predicted + GlucoseAlgoEvent60400_502.Size.S1_SGC_sminest
                + GlucoseAlgoEvent60400_502.Size.S1_SGC_smaxest + GlucoseAlgoEvent60400_502.Size.S1_ISF_Glucose + GlucoseAlgoEvent60400_502.Size.S1_UnalteredBloodGlucose
                + GlucoseAlgoEvent60400_502.Size.S1_DiffusionTimeSec + GlucoseAlgoEvent60400_502.Size.S1_BloodGlucoseOriginal + GlucoseAlgoEvent60400_502.Size.S1_BloodGlucose
                + GlucoseAlgoEvent60400_502.Size.S2_2PGC_NMopPredicted + GlucoseAlgoEvent60400_502.Size.S2_2PGC_MopPredicted + GlucoseAlgoEvent60400_502.Size.S2_ISF_Glucose
                + GlucoseAlgoEvent60400_502.Size.S2_UnalteredBloodGlucose + GlucoseAlgoEvent60400_502.Size.S2_DiffusionTimeSec + GlucoseAlgoEvent60400_502.Size.S2_BloodGlucoseOriginal
                + GlucoseAlgoEvent60400_502.Size.S2_BloodGlucose + GlucoseAlgoEvent60400_502.Size.MepSpike + GlucoseAlgoEvent60400_502.Size.MepLowRef
                + GlucoseAlgoEvent60400_502.Size.MepDrift + GlucoseAlgoEvent60400_502.Size.MepRefChannelInstability + GlucoseAlgoEvent60400_502.Size.Mep
                + GlucoseAlgoEvent60400_502.Size.BloodGlucoseTrendValue + GlucoseAlgoEvent60400_502.Size.BloodGlucoseTrendValueRSquare + GlucoseAlgoEvent60400_502.Size.SignalQualitFlags);
        }
        
        /// <summary>
        /// Instance form of GetMaxRecordSize. The record has no variable-length part, so every
        /// instance reports 126.
        /// </summary>
        public UInt16 GetSize()
        {
            return GlucoseAlgoEvent60400_502.GetMaxRecordSize();
        }
    }
}
