/*
 * Decodes one fixed-layout 143-byte raw sensor glucose record into display strings and turns it
 * into a CSV row for export. The Size table gives each field's byte width, and the Offset table
 * chains those widths into byte positions. The first constructor uses those positions with
 * BitConverter to read integers, floats and single bytes, formatting floats with the invariant
 * culture. A second constructor decodes only date, time and glucose value, leaving every other
 * field at its initial value. GetCSVLine writes the decoded fields in header column order,
 * optionally prefixed by GetEventTypeHeader, whose label for one ADC column depends on a flash
 * register read from the connected device.
 */
namespace CommunicationCommonLibrary.Response
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;

    using CommunicationCommonLibrary.Util;

    using CommunicationCommonLibrary.Common;
    using CommunicationCommonLibrary.Command;
    using static CommunicationCommonLibrary.Connection.Transmitter;

    /// <summary>
    /// Decoded values are held in public fields as strings, except AccelerometerTemperature, which
    /// is a double. The Get methods return them unchanged, and the virtual ones let a derived event
    /// type change the type name, value, header and details text.
    /// </summary>
    public class Gen16SensorGlucoseLongEventEx :ILogEvent
    {
        /// <summary>
        /// Eight 2-byte ADC readings fill the 16-byte ADCs block and are read at Offset.ADCs + i *
        /// 2, so entry 3 starts at byte 15 + 6 = 21.
        /// </summary>
        private const ushort NUM_OF_ADC_PARAMETER = 8;
        private const ushort ADC_PARAMETER_EACH_SIZE = 2;
        /// <summary>
        /// Seventeen 4-byte values, MddmISFGlucose through MEPSpike, make up the 68 bytes that
        /// Size.AlgoParameters accounts for.
        /// </summary>
        private const ushort NUM_OF_ALGO_PARAMETER = 17;
        private const ushort ALGO_PARAMETER_EACH_SIZE = 4;

        /// <summary>
        /// Each offset is the previous field's offset plus that field's size, so the record is
        /// fully packed: SensorReadDate = 0 + 3 = 3, SensorReadTime = 3 + 2 = 5, and so on. Static
        /// readonly fields initialize in textual order, so an entry may only refer to entries above
        /// it. Inserting, removing or resizing a field shifts every offset after it.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int SensorReadDate = Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Size.SensorReadDate + SensorReadDate;
            public static readonly int GlobalCounter = Size.SensorReadTime + SensorReadTime;
            public static readonly int SensorID = Size.GlobalCounter + GlobalCounter;
            /// <summary>
            /// ADCs begins at 15 and runs to 30, so NumBlinks lands at 31.
            /// </summary>
            public static readonly int ADCs = Size.SensorID + SensorID;
            public static readonly int NumBlinks = Size.ADCs + ADCs;
            public static readonly int Led0to255 = Size.NumBlinks + NumBlinks;
            public static readonly int GlucoseAlertFlag = Size.Led0to255 + Led0to255;
            public static readonly int TrendValue = Size.GlucoseAlertFlag + GlucoseAlertFlag;
            public static readonly int GlucoseValue = Size.TrendValue + TrendValue;
            /// <summary>
            /// The float block begins at 41, right after the 2-byte glucose value at 39.
            /// </summary>
            public static readonly int MddmISFGlucose = Size.GlucoseValue + GlucoseValue;
            public static readonly int MddmBloodGlucose = Size.MddmISFGlucose + MddmISFGlucose;
            public static readonly int MddmBGBeforeDenoising = Size.MddmBloodGlucose + MddmBloodGlucose;
            public static readonly int MddmUnaltaredBloodGlucose = Size.MddmBGBeforeDenoising + MddmBGBeforeDenoising;
            public static readonly int MddmDiffusionTime = Size.MddmUnaltaredBloodGlucose + MddmUnaltaredBloodGlucose;
            public static readonly int MddmTrendBeforeDenoising = Size.MddmDiffusionTime + MddmDiffusionTime;
            public static readonly int RatioISFGlucose = Size.MddmTrendBeforeDenoising + MddmTrendBeforeDenoising;
            public static readonly int RatioBGValue = Size.RatioISFGlucose + RatioISFGlucose;
            public static readonly int RatioBGBeforeDenoising = Size.RatioBGValue + RatioBGValue;
            public static readonly int RatioUnaltaredBloodGlucose = Size.RatioBGBeforeDenoising + RatioBGBeforeDenoising;
            public static readonly int RatioDiffusionTime = Size.RatioUnaltaredBloodGlucose + RatioUnaltaredBloodGlucose;
            public static readonly int RatiotrendBeforeDenoising = Size.RatioDiffusionTime + RatioDiffusionTime;
            public static readonly int MEPValue = Size.RatiotrendBeforeDenoising + RatiotrendBeforeDenoising;
            public static readonly int MEPReferenceChannelInstability = Size.MEPValue + MEPValue;
            public static readonly int MEPDrift = Size.MEPReferenceChannelInstability + MEPReferenceChannelInstability;
            public static readonly int MEPLowReferenceValue = Size.MEPDrift + MEPDrift;
            public static readonly int MEPSpike = Size.MEPLowReferenceValue + MEPLowReferenceValue;
            /// <summary>
            /// 41 + 17 * 4 = 109, so the accelerometer word follows the last MEP float directly.
            /// </summary>
            public static readonly int AccelerometerValue = Size.MEPSpike + MEPSpike;
            public static readonly int AccelerometerTemperature = Size.AccelerometerValue + AccelerometerValue;
            /// <summary>
            /// Byte 112 is the position the constructor checks the list length against before
            /// reading the blinding cause.
            /// </summary>
            public static readonly int CalibrationManagerBlindingCause = Size.AccelerometerTemperature + AccelerometerTemperature;
            public static readonly int MddmMopPredicted = Size.CalibrationManagerBlindingCause + CalibrationManagerBlindingCause;
            public static readonly int MddmNMopPredicted = Size.MddmMopPredicted + MddmMopPredicted;
            public static readonly int DualGainW1 = Size.MddmNMopPredicted + MddmNMopPredicted;
            public static readonly int SigOnOff_nA = Size.DualGainW1 + DualGainW1;
            public static readonly int RatioMF1Predicted = Size.SigOnOff_nA + SigOnOff_nA;
            public static readonly int BGTrendValue = Size.RatioMF1Predicted + RatioMF1Predicted;
            public static readonly int BGTrendValueRSquare = Size.BGTrendValue + BGTrendValue;
            public static readonly int IsGlucoseSpike = Size.BGTrendValueRSquare + BGTrendValueRSquare;
            /// <summary>
            /// This is the last field, at 142, so a complete record is 143 bytes, matching
            /// GetMaxRecordSize.
            /// </summary>
            public static readonly int IsGlucoseSpikePhysiologicalMax = Size.IsGlucoseSpike + IsGlucoseSpike;
        }

        /// <summary>
        /// These are byte widths in record order; multi-byte fields are decoded with BitConverter,
        /// so they follow the host byte order.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            public static readonly int ADCs = 16; //8 channels x 2 bytes each
            public static readonly int NumBlinks = 4;
            public static readonly int Led0to255 = 1;
            public static readonly int GlucoseAlertFlag = 1;
            public static readonly int TrendValue = 2;
            public static readonly int GlucoseValue = 2;
            /// <summary>
            /// There is no matching Offset entry. In GetMaxRecordSize this value takes the place of
            /// the 17 individual 4-byte sizes, so it must stay equal to their sum, or the reported
            /// size will disagree with the offsets.
            /// </summary>
            public static readonly int AlgoParameters = 68; //17 parameters x 4 bytes each
            public static readonly int MddmISFGlucose = 4;
            public static readonly int MddmBloodGlucose = 4;
            public static readonly int MddmBGBeforeDenoising = 4;
            public static readonly int MddmUnaltaredBloodGlucose = 4;
            public static readonly int MddmDiffusionTime = 4;
            public static readonly int MddmTrendBeforeDenoising = 4;
            public static readonly int RatioISFGlucose = 4;
            public static readonly int RatioBGValue = 4;
            public static readonly int RatioBGBeforeDenoising = 4;
            public static readonly int RatioUnaltaredBloodGlucose = 4;
            public static readonly int RatioDiffusionTime = 4;
            public static readonly int RatiotrendBeforeDenoising = 4;
            public static readonly int MEPValue = 4;
            public static readonly int MEPReferenceChannelInstability = 4;
            public static readonly int MEPDrift = 4;
            public static readonly int MEPLowReferenceValue = 4;
            public static readonly int MEPSpike = 4;
            public static readonly int AccelerometerValue = 2;
            /// <summary>
            /// This is a single signed byte, decoded in half-degree steps by the full constructor.
            /// </summary>
            public static readonly int AccelerometerTemperature = 1;
            public static readonly int CalibrationManagerBlindingCause = 1;
            public static readonly int MddmMopPredicted = 4;
            public static readonly int MddmNMopPredicted = 4;
            public static readonly int DualGainW1 = 4;
            public static readonly int SigOnOff_nA = 4;
            public static readonly int RatioMF1Predicted = 4;
            public static readonly int BGTrendValue = 4;
            public static readonly int BGTrendValueRSquare = 4;
            public static readonly int IsGlucoseSpike = 1;
            public static readonly int IsGlucoseSpikePhysiologicalMax = 1;
        }
        
        public int firmware_version = 0;
        /// <summary>
        /// This is the 24-bit record number as a decimal string; it is empty until the full
        /// constructor runs.
        /// </summary>
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string GlobalCounter = string.Empty;
        public string SensorID = string.Empty;
        /// <summary>
        /// Holds the eight ADC words as decimal strings, in byte order; GetCSVLine writes them
        /// under the eight column names after Global Counter.
        /// </summary>
        public List<string> ADCs = new List<string>();
        public string NumBlinks = string.Empty;
        public string Led0to255 = string.Empty;
        public string GlucoseAlertFlag = string.Empty;
        /// <summary>
        /// This is the text from CommonSensorGlucose for the same alert byte and blinding cause
        /// that produce GlucoseAlertFlag.
        /// </summary>
        public string GlucoseAlertFlagDesc = string.Empty;
        public string TrendValue = string.Empty;
        public string GlucoseValue = string.Empty;
        public string MddmISFGlucose = string.Empty;
        public string MddmBloodGlucose = string.Empty;
        public string MddmBGBeforeDenoising = string.Empty;
        public string MddmUnaltaredBloodGlucose = string.Empty;
        public string MddmDiffusionTime = string.Empty;
        public string MddmTrendBeforeDenoising = string.Empty;
        public string RatioISFGlucose = string.Empty;
        public string RatioBGValue = string.Empty;
        public string RatioBGBeforeDenoising = string.Empty;
        public string RatioUnaltaredBloodGlucose = string.Empty;
        public string RatioDiffusionTime = string.Empty;
        public string RatiotrendBeforeDenoising = string.Empty;
        public string MEPValue = string.Empty;
        public string MEPReferenceChannelInstability = string.Empty;
        public string MEPDrift = string.Empty;
        public string MEPLowReferenceValue = string.Empty;
        public string MEPSpike = string.Empty;
        public string AccelerometerValue = string.Empty;
        /// <summary>
        /// Holds degrees derived from the raw signed byte, not the raw byte itself.
        /// </summary>
        public double AccelerometerTemperature = 0;
        public string CalibrationManagerBlindingCause = string.Empty;
        /// <summary>
        /// This field and the ones below have no initializer, so they stay null unless the full
        /// constructor sets them.
        /// </summary>
        public string MddmMopPredicted;
        public string MddmNMopPredicted;
        public string DualGainW1;
        public string SigOnOff_nA;
        public string RatioMF1Predicted;
        public string BGTrendValue;
        public string BGTrendValueRSquare;
        public string IsGlucoseSpike;
        public string IsGlucoseSpikePhysiologicalMax;

        /// <summary>
        /// Decodes the whole record. The list must hold at least 143 bytes, because the last reads
        /// are at 141 and 142, and shorter input makes BitConverter or the indexer throw. That
        /// exception is logged and rethrown. needReverseRecordNo affects only the three
        /// record-number bytes.
        /// </summary>
        public Gen16SensorGlucoseLongEventEx(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list returns at once, leaving empty strings, an empty ADCs list, and null
                // for the fields declared without an initializer.
                if (eventBytes == null) return;

                List<byte> lst = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);

                if (needReverseRecordNo)
                {
                    // Reversing works on the copy made by GetRange, so eventBytes itself is not
                    // changed.
                    lst.Reverse();
                }

                // ToUInt32 needs four bytes, so a zero high byte is appended after any reversal.
                // For example, 01 02 03 becomes 01 02 03 00 and reads on a little-endian host as
                // 0x030201 = 197121; reversed first, it reads as 0x010203 = 66051.
                lst.Add(0);

                
                RecordNo = Convert.ToString(BitConverter.ToUInt32(lst.ToArray(), 0));
                // Date and time are each a 16-bit word handed to DateUtil for display formatting.
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate),false);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime),false);
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));

                // Reads the eight unsigned 16-bit ADC values in order; for example, i = 7 reads
                // bytes 29 and 30.
                for (int i = 0; i < NUM_OF_ADC_PARAMETER; i++)
                {
                    string tmpAdc = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCs + (i * ADC_PARAMETER_EACH_SIZE)));
                    ADCs.Add(tmpAdc);
                }

                // NumBlinks is read as a signed 32-bit value, so a high bit set yields a negative
                // count string.
                NumBlinks = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.NumBlinks));
                // This single byte is written as its decimal value, 0 to 255.
                Led0to255 = Convert.ToString(eventBytes.ToArray()[Offset.Led0to255]);

                // The trend is a signed 16-bit count of tenths: raw -25 gives -2.5, written as
                // "-2.50". The invariant culture keeps the decimal point a dot, so it cannot clash
                // with the CSV comma.
                float tmpTrent = (BitConverter.ToInt16(eventBytes.ToArray(), Offset.TrendValue)/10.0f);
                TrendValue = string.Format(CultureInfo.InvariantCulture, "{0:f2}", tmpTrent);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
                // The 17 algorithm floats are read in byte order with the invariant culture for
                // the same reason, so a comma decimal separator never splits a CSV column.
                MddmISFGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmISFGlucose), CultureInfo.InvariantCulture);
                MddmBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmBloodGlucose), CultureInfo.InvariantCulture);
                MddmBGBeforeDenoising = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmBGBeforeDenoising), CultureInfo.InvariantCulture);
                MddmUnaltaredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmUnaltaredBloodGlucose), CultureInfo.InvariantCulture);
                MddmDiffusionTime = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmDiffusionTime), CultureInfo.InvariantCulture);
                MddmTrendBeforeDenoising = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmTrendBeforeDenoising), CultureInfo.InvariantCulture);
                RatioISFGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioISFGlucose), CultureInfo.InvariantCulture);
                RatioBGValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioBGValue), CultureInfo.InvariantCulture);
                RatioBGBeforeDenoising = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioBGBeforeDenoising), CultureInfo.InvariantCulture);
                RatioUnaltaredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioUnaltaredBloodGlucose), CultureInfo.InvariantCulture);
                RatioDiffusionTime = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioDiffusionTime), CultureInfo.InvariantCulture);
                RatiotrendBeforeDenoising = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatiotrendBeforeDenoising), CultureInfo.InvariantCulture);
                MEPValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPValue), CultureInfo.InvariantCulture);
                MEPReferenceChannelInstability = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPReferenceChannelInstability), CultureInfo.InvariantCulture);
                MEPDrift = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPDrift), CultureInfo.InvariantCulture);
                MEPLowReferenceValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPLowReferenceValue), CultureInfo.InvariantCulture);
                MEPSpike = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPSpike), CultureInfo.InvariantCulture);
                // Keeps the raw unsigned accelerometer word as a decimal string; GetCSVLine turns
                // it back into two bytes to derive the trend arrow and the accelerometer columns.
                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));
                // The byte is cast to sbyte, so values above 127 count down from zero. The result
                // is 24 plus half a degree per step: 0x0A (10) gives 29.0, and 0xFE (-2) gives
                // 23.0.
                AccelerometerTemperature = 24.0 + 0.5 * (sbyte)(eventBytes.ToArray()[Offset.AccelerometerTemperature]);
                
                // This default of 100 is used only when the list does not reach
                // Offset.CalibrationManagerBlindingCause (112).
                byte blindCause = 100;

                if (eventBytes.Count > Offset.CalibrationManagerBlindingCause)
                    blindCause = eventBytes.ToArray()[Offset.CalibrationManagerBlindingCause];

                // The flag code and its description both combine the alert byte at 36 with the
                // blinding cause, so the cause must be read before either call.
                GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlagTwoBytes(eventBytes.ToArray()[Offset.GlucoseAlertFlag], blindCause);

                GlucoseAlertFlagDesc = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], blindCause);
                
                // The seven floats after the blinding cause byte are read the same way as the
                // earlier algorithm floats.
                MddmMopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmMopPredicted), CultureInfo.InvariantCulture);
                MddmNMopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmNMopPredicted), CultureInfo.InvariantCulture);
                DualGainW1 = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.DualGainW1), CultureInfo.InvariantCulture);
                SigOnOff_nA = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.SigOnOff_nA), CultureInfo.InvariantCulture);
                RatioMF1Predicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioMF1Predicted), CultureInfo.InvariantCulture);
                BGTrendValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.BGTrendValue), CultureInfo.InvariantCulture);
                BGTrendValueRSquare = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.BGTrendValueRSquare), CultureInfo.InvariantCulture);
                // The two spike bytes are written as plain decimal values.
                IsGlucoseSpike = Convert.ToString(eventBytes.ToArray()[Offset.IsGlucoseSpike]);
                IsGlucoseSpikePhysiologicalMax = Convert.ToString(eventBytes.ToArray()[Offset.IsGlucoseSpikePhysiologicalMax]);
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with throw;, which keeps the original
                // stack trace, so a bad record never yields a half-filled object.
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Constructor only glucose values are valid from this point 
        /// 
        /// </summary>
        /// <param name="eventBytes"></param>
        public Gen16SensorGlucoseLongEventEx(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {
                // A null list returns at once, like the full constructor. Otherwise the list needs
                // at least 41 bytes, because GlucoseValue occupies bytes 39 and 40.
                if (eventBytes == null) return;
                // Without a culture, en-US is used for the date and time text; GlucoseValue is
                // culture-independent. RecordNo, GlobalCounter and SensorID stay empty strings,
                // and ADCs stays empty.
                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate),false,culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime),false, culture);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Method to get Long Event  record number
        /// </summary>
        /// <returns></returns>
        public string GetRecordNumber()
        {
            // Returns the decimal record number, or an empty string if the short constructor was
            // used.
            return RecordNo;
        }

        /// <summary>
        /// Method to get date of the event.
        /// </summary>
        /// <returns></returns>
        public string GetDateEvent()
        {
            return SensorReadDate;
        }

        /// <summary>
        /// Method to get time of the event.
        /// </summary>
        /// <returns></returns>
        public string GetTimeEvent()
        {
            return SensorReadTime;
        }

        /// <summary>
        /// Method to get GLobal Counter. 
        /// </summary>
        /// <returns></returns>
        public string GetGlobalCounter()
        {
            return GlobalCounter;
        }

        /// <summary>
        /// Method to get Mddm Predicted Mop
        /// </summary>
        /// <returns></returns>
        public string GetMddmMopPredicted()
        {
            // Returns null if the short constructor was used, as do the other getters for fields
            // without an initializer.
            return MddmMopPredicted;
        }

        /// <summary>
        /// Method to get Mddm Predicted NMop
        /// </summary>
        /// <returns></returns>
        public string GetMddmNMopPredicted()
        {
            return MddmNMopPredicted;
        }

        /// <summary>
        /// Method to get Dual Gain W1
        /// </summary>
        /// <returns></returns>
        public string GetDualGainW1()
        {
            return DualGainW1;
        }

        /// <summary>
        /// Method to get signal in nA.
        /// </summary>
        /// <returns></returns>
        public string GetSigOnOff_nA()
        {
            return SigOnOff_nA;
        }

        /// <summary>
        /// Method to get Ratio Predicted MF
        /// </summary>
        /// <returns></returns>
        public string GetRatioMF1Predicted()
        {
            return RatioMF1Predicted;
        }

        /// <summary>
        /// Method to get Blood Glucose Trend Value 
        /// </summary>
        /// <returns></returns>
        public string GetBloodGlucoseTrendValue()
        {
            return BGTrendValue;
        }

        /// <summary>
        /// Method to get Blood Glucose Trend RSquare
        /// </summary>
        /// <returns></returns>
        public string GetBloodGlucoseTrendValueRSquare()
        {
            return BGTrendValueRSquare;
        }

        /// <summary>
        /// Method to get 1 if this value is a glucose spike
        /// </summary>
        /// <returns></returns>
        public string GetIsGlucoseSpike()
        {
            return IsGlucoseSpike;
        }

        /// <summary>
        /// Method to get 1 if this value is a glucose spike physiological Max
        /// </summary>
        /// <returns></returns>
        public string GetIsGlucoseSpikePhysiologicalMax()
        {
            return IsGlucoseSpikePhysiologicalMax;
        }

        /// <summary>
        /// method to get the type of the event i.e EGV,CALMIN, etc.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventType()
        {
            // This is a fixed type name. GetCSVLine writes its own "RAWSENSOR" literal rather than
            // calling this method, so an override does not change the CSV row.
            return "RAWSENSOR";
        }

        /// <summary>
        /// Method to get the value of the event i.e For EGV it is Glucose value displayed etc.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventValue()
        {
            // Returns the unsigned 16-bit glucose value from bytes 39 and 40, as a decimal string.
            return GlucoseValue;
        }

        /// <summary>
        /// Method to get the event details.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventTypeHeader()
        {
            // Builds the header line, including one live flash read from the device each time it
            // is called.
            string Linestring = "";
            string labelsignalon2 = "Signal On 2";
            // The "0x" prefix is removed because NumberStyles.HexNumber does not accept it in
            // uint.Parse.
            string strAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin").Replace("0x", "");
            int NoOfByte = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin");

            // The read address is the register's start plus seven widths, formatted back to hex.
            // For example, a start of "100" with 4-byte registers gives 0x100 + 28 = 0x11C, sent
            // as "11C".
            ResponseStatus readStatus = QuickCommands.ReadFlashRegisterMemory(
                ((uint.Parse(strAddress, System.Globalization.NumberStyles.HexNumber) + (7 * NoOfByte)).ToString("X")), NoOfByte, CommandTimeout.CMD_ALL);

            // Any status other than OK keeps the "Signal On 2" label.
            if (readStatus == ResponseStatus.OK)
            {
                // The value is parsed from Port.tcpMessage, so this must follow the read
                // immediately, before another command replaces that message.
                string strPSREEPROM = Response.ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, NoOfByte);
                // A value that is not a multiple of 32 switches the label: 64 keeps "Signal On 2",
                // and 33 gives "LED Voltage". A non-numeric response makes Convert.ToInt32 throw,
                // and nothing here catches it.
                if (Convert.ToInt32(strPSREEPROM) % 32 != 0)
                    labelsignalon2 = "LED Voltage";
            }
            // The eight names after Global Counter label the eight ADC entries. Column order must
            // match GetCSVLine exactly, and the trailing \r\n puts the data row on the next line.
            Linestring = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Global Counter,Temperature,Signal On,Reference On,"
                         + labelsignalon2 + ",Field Current,Diagnostic,Signal Off,Reference Off" + ",NumBlinks,0-255,TrendArrow," +
                         "TrendValue,Displayed Blood Glucose,Sensor Glucose Units,Alert Flags,Alert Flags Description,Drift,AccelX,AccelY,AccelZ,AccelTemp,2Param ISF Glucose,2Param Blood Glucose,2Param BG Trend Before Denoising,2Param BG Before Denoising,2Param Unaltered Blood Glucose,2Param Diffusion Time Seconds, 2ParamMopPredicted,2ParamNMopPredicted,Ratio ISF Glucose,Ratio Blood Glucose,Ratio BG Trend Before Denoising,Ratio Blood Glucose Before Denoising,Ratio Unaltered Blood Glucose,Ratio Diffusion Time Seconds,RatioMF1Predicted,MEP,MEP RefChannel-Instability,MEP Drift,MEP LowRef,MEP Spike,Display Glucose Spike,Display Glucose Spike Physiological Max,"
                         + "Dual Gain w1,SigOnOff_nA,"
                         + "Display BG TrendValue,Display BG TrendValue R Square,Sensor ID,Record#\r\n";
            return Linestring;
        }

        /// <summary>
        /// Method to get the information of the event.
        /// </summary>
        /// <returns></returns>
        public virtual string GetEventDetails()
        {
            // This is a short text naming only the glucose value.
            return " Glucose Value " + GlucoseValue;
        }

        /// <summary>
        /// Formats this object into proper CSV Event Line
        /// </summary>
        /// <returns></returns>
        public string GetCSVLine(bool headerStatus)
        {
            // The row is built in the header's column order. Every column ends with a comma except
            // the last, the record number.
            string csvLine = "";
            try
            {
                // When headerStatus is false, the header and its device read are prepended; when
                // it is true, only the data row is returned.
                if (!headerStatus)
                {
                    string strheader = GetEventTypeHeader();
                    csvLine = strheader;
                }
                
                // This is written as a literal, not taken from GetEventType.
                csvLine += "RAWSENSOR" + ",";
                csvLine = csvLine + GetDateEvent() + ",";
                csvLine = csvLine + GetTimeEvent() + ",";
                csvLine = csvLine + GetGlobalCounter() + ",";

                // ADC values go out in their byte order, matching the eight header names after
                // Global Counter.
                ADCs.ForEach(x =>
                {
                    csvLine = csvLine + x + ",";
                });
                csvLine = csvLine + NumBlinks + ",";
                csvLine = csvLine + Led0to255 + ",";
                // The trend arrow comes from the accelerometer word, passed through
                // ToByteArray(2), not from TrendValue.
                csvLine = csvLine + CommonSensorGlucose.Gen16ExGetTrend(AccelerometerValue.ToByteArray(2)) + ",";
                csvLine = csvLine + TrendValue + ",";
                csvLine = csvLine + Convert.ToString(GlucoseValue) + ",";
                // The units are fixed; the decoded glucose value is not converted.
                csvLine += "mg/dL" + ",";
                csvLine = csvLine + GlucoseAlertFlag + ",";
                csvLine = csvLine + GlucoseAlertFlagDesc + ",";
                csvLine = csvLine + CommonSensorGlucose.Gen16ExGetMultiPurposeAccelerometerField(AccelerometerValue.ToByteArray(2)) + ",";
                csvLine = csvLine + Convert.ToString(AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                // CSV order differs from byte order here: the trend before denoising is written
                // third among the Mddm values but sits sixth in the record, matching the header
                // order.
                csvLine = csvLine + (MddmISFGlucose) + ",";
                csvLine = csvLine + MddmBloodGlucose + ",";
                csvLine = csvLine + MddmTrendBeforeDenoising + ",";
                csvLine = csvLine + MddmBGBeforeDenoising + ",";
                csvLine = csvLine + MddmUnaltaredBloodGlucose + ",";
                csvLine = csvLine + MddmDiffusionTime + ",";
                csvLine = csvLine + GetMddmMopPredicted() + ",";
                csvLine = csvLine + GetMddmNMopPredicted() + ",";
                csvLine = csvLine + RatioISFGlucose + ",";
                csvLine = csvLine + RatioBGValue + ",";
                csvLine = csvLine + RatiotrendBeforeDenoising + ",";
                csvLine = csvLine + RatioBGBeforeDenoising + ",";
                csvLine = csvLine + RatioUnaltaredBloodGlucose + ",";
                csvLine = csvLine + RatioDiffusionTime + ",";
                csvLine = csvLine + GetRatioMF1Predicted() + ",";
                csvLine = csvLine + MEPValue + ",";
                csvLine = csvLine + MEPReferenceChannelInstability + ",";
                csvLine = csvLine + MEPDrift + ",";
                csvLine = csvLine + MEPLowReferenceValue + ",";
                csvLine = csvLine + MEPSpike + ",";
                csvLine = csvLine + GetIsGlucoseSpike() + ",";
                csvLine = csvLine + GetIsGlucoseSpikePhysiologicalMax()+ ",";
                csvLine = csvLine + GetDualGainW1() + ",";
                csvLine = csvLine + GetSigOnOff_nA() + ",";
                csvLine = csvLine + GetBloodGlucoseTrendValue() + ",";
                csvLine = csvLine + GetBloodGlucoseTrendValueRSquare() + ",";

                // An all-ones SensorID is written as N/A.
                if ((Convert.ToUInt32(SensorID) == UInt32.MaxValue))
                { csvLine += "N/A"; }
                else
                {
                    // The top byte is shown as two hex digits and the low 24 bits in decimal. For
                    // example, 0x0A00007B gives "(0x0A) 123"; PadLeft supplies the leading zero
                    // for bytes below 0x10.
                    byte mSB = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xff000000) >> 24);
                    string custCode = String.Format("{0:D2}", mSB.ToString("X").PadLeft(2, '0'));
                    string serialNum = ((Convert.ToUInt32(SensorID)) &0x00FFFFFF).ToString();
                    csvLine = csvLine + "(0x" + custCode + ") " + serialNum;
                }
                // The record number closes the row with no trailing comma or line break.
                csvLine = csvLine + "," + GetRecordNumber();
                
            }
            catch (Exception ex)
            {
                // Unlike the constructors, this method does not rethrow: the caller gets the line
                // built up to the failure. One example is Convert.ToUInt32 throwing
                // FormatException on the empty SensorID left by the short constructor.
                CommLibraryLogger.ErrorDump(ex, "");
            }
            return csvLine;
        }

        /// <summary>
        /// Sums to 143 bytes: 41 through the glucose value, plus 68 for the algorithm floats, plus
        /// 4 for accelerometer, temperature and blinding cause, plus 28 for the seven later floats,
        /// plus 2 spike bytes.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo +
                            Size.SensorReadDate +
                            Size.SensorReadTime +
                            Size.GlobalCounter +
                            Size.SensorID +
                            Size.ADCs +
                            Size.NumBlinks +
                            Size.Led0to255 +
                            Size.GlucoseAlertFlag +
                            Size.TrendValue +
                            Size.GlucoseValue +
                            Size.AlgoParameters +
                            Size.AccelerometerValue +
                            Size.AccelerometerTemperature +
                            Size.CalibrationManagerBlindingCause +
                            Size.MddmMopPredicted +
                            Size.MddmNMopPredicted +
                            Size.DualGainW1 +
                            Size.SigOnOff_nA +
                            Size.RatioMF1Predicted +
                            Size.BGTrendValue +
                            Size.BGTrendValueRSquare +
                            Size.IsGlucoseSpike +
                            Size.IsGlucoseSpikePhysiologicalMax);
        }

        /// <summary>
        /// This instance form returns the same fixed 143 regardless of which constructor ran or how
        /// many bytes were given.
        /// </summary>
        public UInt16 GetSize()
        {
            return GetMaxRecordSize();
        }
    }
}
