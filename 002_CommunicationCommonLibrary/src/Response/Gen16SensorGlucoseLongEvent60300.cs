/*
 * Parses one fixed-layout binary sensor glucose record into display strings and turns them into a
 * CSV row. Each field's byte position comes from the Offset chain, which adds up the widths in
 * Size. The full constructor decodes every field, and the short constructor decodes only the date,
 * time and glucose value. GetCSVLine then reads those fields in a fixed column order, and it can
 * first prepend the header from GetEventTypeHeader. That header reads a device flash register to
 * decide one column label, so building it needs a live connection.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Parsing is finished once construction returns, and instances hold only strings, a list and
    /// one double. All getters and ILogEvent members return those stored values, except
    /// GetEventTypeHeader, which queries the device each time it is called.
    /// </summary>
    public class Gen16SensorGlucoseLongEvent60300 : ILogEvent
    {
        public int firmware_version = 0;

        #region EventSizes

        /// <summary>
        /// Byte widths of each field in the record, in record order. AlgoParameters is the combined
        /// width of the 17 float fields from MddmISFGlucose through MEPSpike (17 × 4 = 68), and
        /// only GetMaxRecordSize uses it.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            /// <summary>
            /// Eight 16-bit ADC words, matching NUM_OF_ADC_PARAMETER × ADC_PARAMETER_EACH_SIZE (8 ×
            /// 2 = 16).
            /// </summary>
            public static readonly int ADCs = 16;
            public static readonly int NumBlinks = 4;
            public static readonly int Led0to255 = 1;
            public static readonly int GlucoseAlertFlag = 1;
            public static readonly int TrendValue = 2;
            public static readonly int GlucoseValue = 2;
            public static readonly int AlgoParameters = 68;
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
            public static readonly int AccelerometerTemperature = 1;
            public static readonly int CalibrationManagerBlindingCause = 1;
            public static readonly int MddmMopPredicted = 4;
            public static readonly int MddmNMopPredicted = 4;
            public static readonly int DualGainW1 = 4;
            public static readonly int SigOnOff_nA = 4;
            public static readonly int RatioMF1Predicted = 4;
            public static readonly int BGTrendValue = 4;
            public static readonly int BGTrendValueRSquare = 4;
            /// <summary>
            /// The two spike flags are single bytes at the very end of the record.
            /// </summary>
            public static readonly int IsGlucoseSpike = 1;
            public static readonly int IsGlucoseSpikePhysiologicalMax = 1;
        }

        #endregion

        #region EventOffsets

        /// <summary>
        /// Start positions, where each field's offset is the previous field's offset plus that
        /// field's width. C# runs static initializers in textual order, so each entry must stay
        /// below the one it references. An entry moved above its predecessor would read 0 and shift
        /// every field after it.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            /// <summary>
            /// RecordNo occupies bytes 0-2, so the date starts at 3. The time follows at 5,
            /// GlobalCounter at 7 and SensorID at 11.
            /// </summary>
            public static readonly int SensorReadDate = Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Size.SensorReadDate + SensorReadDate;
            public static readonly int GlobalCounter = Size.SensorReadTime + SensorReadTime;
            public static readonly int SensorID = Size.GlobalCounter + GlobalCounter;
            public static readonly int ADCs = Size.SensorID + SensorID;
            /// <summary>
            /// The ADC block spans bytes 15-30, which puts NumBlinks at 31, Led0to255 at 35, the
            /// alert flag byte at 36, TrendValue at 37 and GlucoseValue at 39.
            /// </summary>
            public static readonly int NumBlinks = Size.ADCs + ADCs;
            public static readonly int Led0to255 = Size.NumBlinks + NumBlinks;
            public static readonly int GlucoseAlertFlag = Size.Led0to255 + Led0to255;
            public static readonly int TrendValue = Size.GlucoseAlertFlag + GlucoseAlertFlag;
            public static readonly int GlucoseValue = Size.TrendValue + TrendValue;

            /// <summary>
            /// The 17-float algorithm block starts here at byte 41 and runs through MEPSpike, which
            /// ends at byte 108.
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
            /// AccelerometerValue sits at 109, the temperature byte at 111 and the blinding-cause
            /// byte at 112.
            /// </summary>
            public static readonly int AccelerometerValue = Size.MEPSpike + MEPSpike;

            public static readonly int AccelerometerTemperature = Size.AccelerometerValue + AccelerometerValue;
            public static readonly int CalibrationManagerBlindingCause = Size.AccelerometerTemperature + AccelerometerTemperature;

            /// <summary>
            /// The later floats start at 113 (MddmMopPredicted) and end with BGTrendValueRSquare at
            /// 137-140.
            /// </summary>
            public static readonly int MddmMopPredicted = Size.CalibrationManagerBlindingCause + CalibrationManagerBlindingCause;
            public static readonly int MddmNMopPredicted = Size.MddmMopPredicted + MddmMopPredicted;
            public static readonly int DualGainW1 = Size.MddmNMopPredicted + MddmNMopPredicted;
            public static readonly int SigOnOff_nA = Size.DualGainW1 + DualGainW1;
            public static readonly int RatioMF1Predicted = Size.SigOnOff_nA + SigOnOff_nA;
            public static readonly int BGTrendValue = Size.RatioMF1Predicted + RatioMF1Predicted;
            public static readonly int BGTrendValueRSquare = Size.BGTrendValue + BGTrendValue;
            public static readonly int IsGlucoseSpike = Size.BGTrendValueRSquare + BGTrendValueRSquare;
            /// <summary>
            /// The last field is the byte at 142, so a complete record is 143 bytes long, the same
            /// value GetMaxRecordSize returns.
            /// </summary>
            public static readonly int IsGlucoseSpikePhysiologicalMax = Size.IsGlucoseSpike + IsGlucoseSpike;
        }
        #endregion

        /// <summary>
        /// Used by the ADC loop to step through the ADC block: word k is read at 15 + k × 2.
        /// </summary>
        private const ushort NUM_OF_ADC_PARAMETER = 8;
        private const ushort ADC_PARAMETER_EACH_SIZE = 2;

        /// <summary>
        /// These two constants are not read by the shown code. Their product equals
        /// Size.AlgoParameters.
        /// </summary>
        private const ushort NUM_OF_ALGO_PARAMETER = 17;
        private const ushort ALGO_PARAMETER_EACH_SIZE = 4;


        //Record Event fields
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string GlobalCounter = string.Empty;
        public string SensorID = string.Empty;
        /// <summary>
        /// Holds the eight ADC words as decimal strings, in record order. GetCSVLine writes them as
        /// eight consecutive columns.
        /// </summary>
        public List<string> ADCs = new List<string>();
        public string NumBlinks = string.Empty;
        public string Led0to255 = string.Empty;
        public string GlucoseAlertFlag = string.Empty;
        /// <summary>
        /// Both alert strings come from CommonSensorGlucose helpers that combine the alert byte
        /// with the blinding-cause byte.
        /// </summary>
        public string GlucoseAlertFlagDesc = string.Empty;
        public string TrendValue = string.Empty;
        public string GlucoseValue = string.Empty;

        public string MddmISFGlucose = string.Empty; //Also known as InterfilGlucose
        public string MddmBloodGlucose = string.Empty;
        public string MddmBGBeforeDenoising = string.Empty;
        public string MddmUnaltaredBloodGlucose = string.Empty;
        public string MddmDiffusionTime = string.Empty;
        public string MddmTrendBeforeDenoising = string.Empty;
        /// <summary>
        /// These fields have no initializer, so they stay null until the full constructor assigns
        /// them. String concatenation in GetCSVLine writes null as an empty column.
        /// </summary>
        public string MddmMopPredicted;
        public string MddmNMopPredicted;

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
        /// Stored in degrees as 24 + 0.5 × the signed raw byte, computed in the full constructor.
        /// </summary>
        public double AccelerometerTemperature = 0;
        public string CalibrationManagerBlindingCause = string.Empty;
        public string DualGainW1;
        public string SigOnOff_nA;
        public string RatioMF1Predicted;
        public string BGTrendValue;
        public string BGTrendValueRSquare;
        public string IsGlucoseSpike;
        public string IsGlucoseSpikePhysiologicalMax;

        #region Constructor

        /// <summary>
        /// Sensor glucose LIDA
        /// <para>Get data after your call this method. Please use GetCSVLine() to get the data</para>
        /// </summary>
        /// <param name="eventBytes">Event bytes</param>
        /// <param name="needReverseRecordNo">Reverse the record number byte</param>
        public Gen16SensorGlucoseLongEvent60300(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            // Any parse failure is logged and then rethrown, so a caller never receives a
            // half-filled object from this constructor.
            try
            {
                // A null list leaves every field at its initial value: empty strings, nulls, an
                // empty ADC list and a temperature of 0.
                if (eventBytes == null) return;

                //Record#  04D3 - lower int byte must be on zero index (MSB << LSB)
                var recordbyte = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                // The three record-number bytes are reversed only when the caller asks, which puts
                // the other end of the field at index 0 before the number is built.
                if (needReverseRecordNo)
                {
                    recordbyte.Reverse();
                }

                // A zero high byte pads the three bytes to four so that ToUInt32 can read them. On
                // a little-endian host, bytes 01 02 03 plus the zero become 0x030201, which is
                // 197121.
                recordbyte.Add(0);
                // GetRange throws if the list is shorter than three bytes, and the catch below
                // logs and rethrows that exception.
                RecordNo = Convert.ToString(BitConverter.ToUInt32(recordbyte.ToArray(), 0));

                // The date word at offset 3 and the time word at offset 5 are read as unsigned
                // 16-bit values in host byte order. DateUtil then formats them.
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate));
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime));

                // The 32-bit counter at 7 and the sensor ID at 11 are kept as decimal strings.
                // GetCSVLine later parses SensorID back to split it.
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));

                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));

                // Word k comes from offset 15 + 2k, so word 3 is read from bytes 21-22.
                for (int k = 0; k < NUM_OF_ADC_PARAMETER; k++)
                {
                    string adcData = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCs + k * ADC_PARAMETER_EACH_SIZE));
                    ADCs.Add(adcData);
                }

                // NumBlinks is read as a signed Int32, so values with the top bit set appear as
                // negatives.
                NumBlinks = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.NumBlinks));

                // The LED byte at 35 is written unsigned, from 0 to 255.
                Led0to255 = Convert.ToString(eventBytes.ToArray()[Offset.Led0to255]);

                // The stored value is a signed tenth. For example, raw -15 becomes -1.5 and is
                // written as "-1.50". The format uses the invariant culture, so the separator is a dot.
                float iTrendValue = BitConverter.ToInt16(eventBytes.ToArray(), Offset.TrendValue) / 10f;
                TrendValue = string.Format(CultureInfo.InvariantCulture, "{0:f2}", iTrendValue);

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                // All float fields are formatted with the invariant culture. This keeps a dot as
                // the decimal separator, so no value adds an extra comma to the CSV row.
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

                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));

                // The raw byte is cast to sbyte, so 0xFA counts as -6 and gives 24 - 3 = 21, while
                // a raw 10 gives 24 + 5 = 29.
                AccelerometerTemperature = 24 + 0.5 * ((sbyte)eventBytes.ToArray()[Offset.AccelerometerTemperature]);

                // When the list ends at or before index 112, the value 100 is passed to the alert
                // helpers instead of a byte from the record.
                byte calibrationManagerBlindingCause = 100;
                if (eventBytes.Count > Offset.CalibrationManagerBlindingCause) calibrationManagerBlindingCause = eventBytes.ToArray()[Offset.CalibrationManagerBlindingCause];

                // The alert byte at offset 36 and the blinding cause are passed to two helpers:
                // one fills the flag column and the other fills the description column.
                GlucoseAlertFlag = CommonSensorGlucose.Gen16GetGlucoseAlertFlagTwoBytes(eventBytes.ToArray()[Offset.GlucoseAlertFlag], calibrationManagerBlindingCause);
                GlucoseAlertFlagDesc = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], calibrationManagerBlindingCause);

                // These fields come after the blinding-cause byte and run up to offset 142.
                MddmMopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmMopPredicted), CultureInfo.InvariantCulture);
                MddmNMopPredicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmNMopPredicted), CultureInfo.InvariantCulture);
                DualGainW1 = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.DualGainW1), CultureInfo.InvariantCulture);
                SigOnOff_nA = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.SigOnOff_nA), CultureInfo.InvariantCulture);
                RatioMF1Predicted = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioMF1Predicted), CultureInfo.InvariantCulture);
                BGTrendValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.BGTrendValue), CultureInfo.InvariantCulture);
                BGTrendValueRSquare = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.BGTrendValueRSquare), CultureInfo.InvariantCulture);
                // The spike flags are raw bytes written in decimal, so any value from 0 to 255
                // passes through unchanged.
                IsGlucoseSpike = Convert.ToString(eventBytes.ToArray()[Offset.IsGlucoseSpike]);
                IsGlucoseSpikePhysiologicalMax = Convert.ToString(eventBytes.ToArray()[Offset.IsGlucoseSpikePhysiologicalMax]);
            }
            catch (Exception ex)
            {
                // The exception is logged here and then rethrown with its original stack trace.
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads only the date, time and glucose value from the event bytes
        /// </summary>
        /// <param name="eventBytes">Event bytes</param>
        /// <param name="culture"></param>
        public Gen16SensorGlucoseLongEvent60300(List<byte> eventBytes, IFormatProvider culture = null)
        {
            // This constructor fills only SensorReadDate, SensorReadTime and GlobalCounter's
            // neighbour GlucoseValue. Every other field keeps its initial value, and RecordNo
            // stays empty.
            try
            {
                if (eventBytes == null) return;

                // With no culture supplied, en-US is used for the DateUtil formatting.
                if (culture == null) culture = CultureInfo.CreateSpecificCulture("en-US");

                // The same offsets as the full constructor are used: the date at 3, the time at 5
                // and the glucose value at 39.
                SensorReadDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw;
            }
        }

        #endregion Constructor

        public string GetRecordNumber()
        {
            return RecordNo;
        }

        public string GetDateEvent()
        {
            return SensorReadDate;
        }

        public string GetTimeEvent()
        {
            return SensorReadTime;
        }

        public string GetGlobalCounter()
        {
            return GlobalCounter;
        }

        public string GetMddmMopPredicted()
        {
            return MddmMopPredicted;
        }

        public string GetMddmNMopPredicted()
        {
            return MddmNMopPredicted;
        }

        public string GetDualGainW1()
        {
            return DualGainW1;
        }

        public string GetSigOnOff_nA()
        {
            return SigOnOff_nA;
        }

        public string GetRatioMF1Predicted()
        {
            return RatioMF1Predicted;
        }

        public string GetBloodGlucoseTrendValue()
        {
            return BGTrendValue;
        }

        public string GetBloodGlucoseTrendValueRSquare()
        {
            return BGTrendValueRSquare;
        }

        public string GetIsGlucoseSpike()
        {
            return IsGlucoseSpike;
        }

        public string GetIsGlucoseSpikePhysiologicalMax()
        {
            return IsGlucoseSpikePhysiologicalMax;
        }

        /// <summary>
        /// Returns the same tag that GetCSVLine writes as the first column of every row.
        /// </summary>
        public virtual string GetEventType()
        {
            return "RAWSENSOR";
        }

        /// <summary>
        /// The glucose value is the unsigned 16-bit word at offset 39, as a decimal string.
        /// </summary>
        public virtual string GetEventValue()
        {
            return GlucoseValue;
        }

        /// <summary>
        /// Builds the column header and chooses the label of the fourth ADC column from a value
        /// read from device flash. This means every call performs a device read.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            string line = "";

            // This label is kept when the read fails or when the value read is a multiple of 32.
            string signalName = "Signal On 2";

            // The register address comes back as a hex string, and the "0x" prefix is removed so
            // that uint.Parse with HexNumber can read it.
            string strRefAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin");
            strRefAddress = strRefAddress.Replace("0x", "");
            var size = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin");
            // The value read sits seven register widths past the start address. For example, a
            // start of 0x100 with size 2 reads at 0x100 + 14, sent as "10E".
            var status = QuickCommands.ReadFlashRegisterMemory((uint.Parse(strRefAddress, NumberStyles.HexNumber) + (7 * size)).ToString("X"), size);
            if (status == ResponseStatus.OK)
            {
                // The reply is taken from the transmitter port's last TCP message, so it relies on
                // the read just above having completed.
                var hexData = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, size);
                if (Convert.ToInt32(hexData) % 32 != 0) signalName = "LED Voltage";     //if <> multiple of 32 → LED Voltage... if 32 → Signal On 2
            }

            // The header has one column per value GetCSVLine writes, in the same order, and ends
            // with CRLF so that the data row starts on a new line. A column added or moved in one
            // method must be matched in the other.
            line = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Global Counter,Temperature,Signal On,Reference On," + signalName + ",Field Current,Diagnostic," +
            "Signal Off,Reference Off,NumBlinks,0-255,TrendArrow,TrendValue,Displayed Blood Glucose,Sensor Glucose Units,Alert Flags,Alert Flags Description,Drift,AccelX,AccelY,AccelZ,AccelTemp," +
            "2Param ISF Glucose,2Param Blood Glucose,2Param BG Trend Before Denoising,2Param BG Before Denoising,2Param Unaltered Blood Glucose,2Param Diffusion Time Seconds, 2ParamMopPredicted,2ParamNMopPredicted," +
            "Ratio ISF Glucose,Ratio Blood Glucose,Ratio BG Trend Before Denoising,Ratio Blood Glucose Before Denoising,Ratio Unaltered Blood Glucose,Ratio Diffusion Time Seconds,RatioMF1Predicted," +
            "MEP,MEP RefChannel-Instability,MEP Drift,MEP LowRef,MEP Spike,Display Glucose Spike,Display Glucose Spike Physiological Max,Dual Gain w1,SigOnOff_nA,Display BG TrendValue,Display BG TrendValue R Square," +
            "Sensor ID,Record#\r\n";

            return line;
        }

        /// <summary>
        /// Only the glucose value is included, with a leading space.
        /// </summary>
        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue;
        }

        /// <summary>
        /// Get the CSV line
        /// </summary>
        /// <param name="headerStatus">Add header</param>
        /// <returns></returns>
        public string GetCSVLine(bool headerStatus)
        {
            // If any step throws, the error is logged and the row built so far is returned, so a
            // caller may receive a truncated line with no exception.
            string csvLine = "";
            try
            {
                // The header is prepended when headerStatus is false, not when it is true.
                if (!headerStatus)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }

                csvLine += "RAWSENSOR,";
                csvLine += GetDateEvent() + ",";
                csvLine += GetTimeEvent() + ",";
                csvLine += GetGlobalCounter() + ",";
                // The eight ADC strings go in record order, matching the header's Temperature
                // through Reference Off columns.
                ADCs.ForEach(x =>
                {
                    csvLine += x + ",";
                });
                csvLine += NumBlinks + ",";
                csvLine += Led0to255 + ",";
                // The same accelerometer word feeds both this trend column and the multi-purpose
                // accelerometer field further down. Each time it is converted back from its
                // decimal string by ToByteArray(2).
                csvLine += CommonSensorGlucose.Gen16ExGetTrend(AccelerometerValue.ToByteArray(2)) + ",";

                csvLine += TrendValue + ",";

                csvLine += Convert.ToString(GlucoseValue) + ",";

                // The unit is fixed text, and the value is not converted.
                csvLine += "mg/dL" + ",";

                csvLine += GlucoseAlertFlag + ",";
                csvLine += GlucoseAlertFlagDesc + ",";
                // Whatever this helper returns, including any commas it contains, goes into the
                // row as it is.
                csvLine += CommonSensorGlucose.Gen16ExGetMultiPurposeAccelerometerField(AccelerometerValue.ToByteArray(2)) + ",";

                // The temperature is a double, written with the invariant culture so that 21.5
                // stays "21.5".
                csvLine += Convert.ToString(AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                csvLine += MddmISFGlucose + ",";
                csvLine += MddmBloodGlucose + ",";
                csvLine += MddmTrendBeforeDenoising + ",";

                csvLine += MddmBGBeforeDenoising + ",";
                csvLine += MddmUnaltaredBloodGlucose + ",";
                csvLine += MddmDiffusionTime + ",";
                csvLine += GetMddmMopPredicted() + ",";
                csvLine += GetMddmNMopPredicted() + ",";

                csvLine += RatioISFGlucose + ",";
                csvLine += RatioBGValue + ",";
                csvLine += RatiotrendBeforeDenoising + ",";
                csvLine += RatioBGBeforeDenoising + ",";
                csvLine += RatioUnaltaredBloodGlucose + ",";
                csvLine += RatioDiffusionTime + ",";
                csvLine += GetRatioMF1Predicted() + ",";
                csvLine += MEPValue + ",";
                csvLine += MEPReferenceChannelInstability + ",";
                csvLine += MEPDrift + ",";
                csvLine += MEPLowReferenceValue + ",";
                csvLine += MEPSpike + ",";
                csvLine += GetIsGlucoseSpike() + ",";
                csvLine += GetIsGlucoseSpikePhysiologicalMax() + ",";
                csvLine += GetDualGainW1() + ",";
                csvLine += GetSigOnOff_nA() + ",";
                csvLine += GetBloodGlucoseTrendValue() + ",";
                csvLine += GetBloodGlucoseTrendValueRSquare() + ",";

                // SensorID is parsed back from its decimal string. On an instance built by the
                // short constructor it is empty, so the parse throws and the row ends at the
                // previous column.
                if (Convert.ToUInt32(SensorID) == 0xFFFFFFFF)
                {
                    csvLine += "N/A";
                }
                else
                {
                    // The top byte is shown as two hex digits and the low 24 bits in decimal. For
                    // example, 0x0A0003E8 (167773160) is written as "(0x0A) 1000".
                    byte byteID = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xFF000000) >> 24);
                    string strHex = string.Format("{0:D2}", byteID.ToString("X").PadLeft(2, '0'));
                    string strID = (Convert.ToUInt32(SensorID) & 0x00FFFFFF).ToString();
                    csvLine += "(0x" + strHex + ") " + strID;
                }

                // The record number is always the last column, and it is empty for instances built
                // by the short constructor.
                csvLine += "," + GetRecordNumber();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, unlike in the constructors.
                CommLibraryLogger.ErrorDump(ex);
            }
            return csvLine;
        }

        /// <summary>
        /// Returns 3 + 2 + 2 + 4 + 4 + 16 + 4 + 1 + 1 + 2 + 2 + 68 + 2 + 1 + 1 + 7 × 4 + 1 + 1 =
        /// 143, the fixed record length. It does not depend on any parsed data.
        /// </summary>
        public static UInt16 GetMaxRecordSize()
        {
            return (UInt16)(Size.RecordNo + Size.SensorReadDate + Size.SensorReadTime
                + Size.GlobalCounter + Size.SensorID + Size.ADCs + Size.NumBlinks + Size.Led0to255 + Size.GlucoseAlertFlag + Size.TrendValue + Size.GlucoseValue
                + Size.AlgoParameters + Size.AccelerometerValue +
                Size.AccelerometerTemperature + Size.CalibrationManagerBlindingCause
                    + Size.MddmMopPredicted + Size.MddmNMopPredicted + Size.DualGainW1 + Size.SigOnOff_nA + Size.RatioMF1Predicted + Size.BGTrendValue + Size.BGTrendValueRSquare + Size.IsGlucoseSpike + Size.IsGlucoseSpikePhysiologicalMax);
        }

        /// <summary>
        /// Gives the same fixed 143 for every instance, whichever constructor built it.
        /// </summary>
        public UInt16 GetSize()
        {
            return GetMaxRecordSize();
        }
    }
}
