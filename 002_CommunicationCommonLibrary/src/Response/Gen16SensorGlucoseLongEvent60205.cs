/*
 * Turns one fixed-layout binary sensor glucose record into text fields and writes it out as a CSV
 * row. The full constructor reads each field from the byte list at positions from the nested
 * Offset table, which adds up the widths in the Size table. A shorter constructor fills only the
 * date, time and glucose value. GetCSVLine joins the fields in the column order of
 * GetEventTypeHeader and can put that header first; the header's label for one ADC column depends
 * on a register read from the connected transmitter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Globalization;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// The record is at most 97 bytes (GetMaxRecordSize). The final blinding-cause byte at offset
    /// 96 is optional, so a 96-byte record still parses.
    /// </summary>
    public class Gen16SensorGlucoseLongEvent60205: ILogEvent
    {
        /// <summary>
        /// Eight 16-bit ADC readings follow the sensor ID; 8 × 2 gives the 16 bytes of Size.ADCs.
        /// </summary>
        const UInt16 NUM_OF_ADC_PARAMETER = 8;
        const UInt16 ADC_PARAMETER_EACH_SIZE = 2;
        /// <summary>
        /// Thirteen 4-byte floats; 13 × 4 gives the 52 bytes of Size.AlgoParameters, which stands
        /// for the Mddm, Ratio and MEP fields together in GetMaxRecordSize.
        /// </summary>
        const UInt16 NUM_OF_ALGO_PARAMETER = 13;
        const UInt16 ALGO_PARAMETER_EACH_SIZE = 4;
        public int firmware_version = 0;
        /// <summary>
        /// Numeric fields are kept as decimal text so GetCSVLine can append them directly; an
        /// unparsed field stays empty.
        /// </summary>
        public string RecordNo = string.Empty;
        public string SensorReadDate = string.Empty;
        public string SensorReadTime = string.Empty;
        public string GlobalCounter = string.Empty;
        public string SensorID = string.Empty;
        /// <summary>
        /// Holds the eight ADC readings in record order, which is the order of the eight header
        /// columns from Temperature to Reference Off.
        /// </summary>
        public List<string> ADCs = new List<string>();
        public string NumBlinks = string.Empty;
        public string Led0to255 = string.Empty;
        public string GlucoseAlertFlag = string.Empty;
        public string GlucoseAlertFlagDesc = string.Empty;
        public string TrendValue = string.Empty;
        public string GlucoseValue = string.Empty;
        public string MddmISFGlucose = string.Empty;
        public string MddmBloodGlucose = string.Empty;
        public string MddmUnaltaredBloodGlucose = string.Empty;
        public string MddmDiffusionTime = string.Empty;
        public string RatioISFGlucose = string.Empty;
        public string RatioBGValue = string.Empty;
        public string RatioUnaltaredBloodGlucose = string.Empty;
        public string RatioDiffusionTime = string.Empty;
        public string MEPValue = string.Empty;
        public string MEPReferenceChannelInstability = string.Empty;
        public string MEPDrift = string.Empty;  
        public string MEPLowReferenceValue = string.Empty;
        public string MEPSpike = string.Empty;
        public string AccelerometerValue = string.Empty;
        /// <summary>
        /// Degrees Celsius, computed from the signed raw byte rather than stored as text.
        /// </summary>
        public double AccelerometerTemperature = 0;
        public string CalibrationManagerBlindingCause = string.Empty;
       
        /// <summary>
        /// Decodes every field from eventBytes in layout order. needReverseRecordNo flips the three
        /// record-number bytes before they are read.
        /// </summary>
        public Gen16SensorGlucoseLongEvent60205(List<byte> eventBytes, bool needReverseRecordNo = false)
        {
            try
            {
                // A null list leaves every field at its default and does not throw.
                if (eventBytes == null)
                    return;

                List<byte> lstRecordNo = eventBytes.GetRange(Offset.RecordNo, Size.RecordNo);
                if (needReverseRecordNo)
                {
                    lstRecordNo.Reverse();
                }

                // Pads the three bytes to four so ToUInt32 can read them; on a little-endian
                // machine, bytes 01 02 03 become 0x030201 = 197121.
                lstRecordNo.Add(0x00);
                RecordNo = Convert.ToString(BitConverter.ToUInt32(lstRecordNo.ToArray(), 0));
                // A null culture is passed here, while the second constructor passes en-US when
                // none is given.
                SensorReadDate = Util.DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, null);
                SensorReadTime = Util.DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, null);
                GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.GlobalCounter));
                SensorID = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset.SensorID));

                // Reads unsigned 16-bit values at offsets 15, 17, … 29.
                for (int i = 0; i < NUM_OF_ADC_PARAMETER; i++)
                {
                    string adcParam = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.ADCs + (i * ADC_PARAMETER_EACH_SIZE)));
                    ADCs.Add(adcParam);
                }

                // A signed 32-bit count at offset 31, followed by the single byte at 35, which can
                // only be 0–255.
                NumBlinks = Convert.ToString(BitConverter.ToInt32(eventBytes.ToArray(), Offset.NumBlinks));
                Led0to255 = Convert.ToString(eventBytes.ToArray()[Offset.Led0to255]);

                // A signed word in tenths; raw -25 becomes -2.5 and is written as "-2.50".
                float f = BitConverter.ToInt16(eventBytes.ToArray(), Offset.TrendValue) / 10f;
                TrendValue = string.Format(CultureInfo.InvariantCulture, "{0:f2}", f);

                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

                // The thirteen floats start at offset 41, 4 bytes apart. The invariant culture
                // keeps '.' as the decimal point, so a comma never appears inside a CSV value.
                MddmISFGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmISFGlucose), CultureInfo.InvariantCulture);
                MddmBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmBloodGlucose), CultureInfo.InvariantCulture);
                MddmUnaltaredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmUnaltaredBloodGlucose), CultureInfo.InvariantCulture);
                MddmDiffusionTime = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MddmDiffusionTime), CultureInfo.InvariantCulture);
                RatioISFGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioISFGlucose), CultureInfo.InvariantCulture);
                RatioBGValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioBGValue), CultureInfo.InvariantCulture);
                RatioUnaltaredBloodGlucose = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioUnaltaredBloodGlucose), CultureInfo.InvariantCulture);
                RatioDiffusionTime = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.RatioDiffusionTime), CultureInfo.InvariantCulture);
                MEPValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPValue), CultureInfo.InvariantCulture);
                MEPReferenceChannelInstability = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPReferenceChannelInstability), CultureInfo.InvariantCulture);
                MEPDrift = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPDrift), CultureInfo.InvariantCulture);
                MEPLowReferenceValue = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPLowReferenceValue), CultureInfo.InvariantCulture);
                MEPSpike = Convert.ToString(BitConverter.ToSingle(eventBytes.ToArray(), Offset.MEPSpike), CultureInfo.InvariantCulture);
                // The raw accelerometer word at offset 93 is kept whole; GetCSVLine turns it back
                // into two bytes to derive the trend and accelerometer columns.
                AccelerometerValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.AccelerometerValue));
                
                //Computation: AccelerometerTemperature [degree Celsius] = 24 [degree Celsius] + 0.5 * accelerometer temperature [LSB]
                AccelerometerTemperature = (24 + (0.5 * (sbyte)eventBytes.ToArray()[Offset.AccelerometerTemperature]));

                // This value is used when the record ends before offset 96, for example a list of
                // exactly 96 bytes.
                byte calibrationManagerBlindingCause = 100;
                if(eventBytes.Count>Offset.CalibrationManagerBlindingCause)
                    calibrationManagerBlindingCause = eventBytes.ToArray()[Offset.CalibrationManagerBlindingCause];

                // Both alert strings come from the flag byte at offset 36 together with the
                // blinding cause.
                GlucoseAlertFlag = Common.CommonSensorGlucose.Gen16GetGlucoseAlertFlagTwoBytes(eventBytes.ToArray()[Offset.GlucoseAlertFlag], calibrationManagerBlindingCause);
                GlucoseAlertFlagDesc = Common.CommonSensorGlucose.Gen16GetGlucoseAlertFlags(eventBytes.ToArray()[Offset.GlucoseAlertFlag], calibrationManagerBlindingCause);
               
            }
            catch (Exception ex)
            {
                // Errors are logged and then rethrown, so a list shorter than the layout still
                // fails for the caller.
                Util.CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }

        /// <summary>
        /// Light constructor that reads only date, time and glucose value. The other fields stay
        /// empty strings, including SensorID, which GetCSVLine converts to a number.
        /// </summary>
        public Gen16SensorGlucoseLongEvent60205(List<byte> eventBytes, IFormatProvider culture = null)
        {
            try
            {
                if (eventBytes == null)
                    return;

                // Without a culture, date and time are formatted with en-US.
                if (culture == null)
                    culture = CultureInfo.CreateSpecificCulture("en-US");
                
                SensorReadDate = Util.DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadDate), false, culture);
                SensorReadTime = Util.DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.SensorReadTime), false, culture);
                GlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset.GlucoseValue));

            }
            catch (Exception ex)
            {
                Util.CommLibraryLogger.ErrorDump(ex, string.Empty);
                throw;
            }
        }

        /// <summary>
        /// These getters return the stored strings; they parse nothing themselves.
        /// </summary>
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

        /// <summary>
        /// Matches the literal first column that GetCSVLine writes.
        /// </summary>
        public virtual string GetEventType()
        {
            return "RAWSENSOR";
        }       

        public virtual string GetEventValue()
        {
            return GlucoseValue;
        }       

        /// <summary>
        /// Builds the CSV header line, ending in \r\n. Each call reads a register from the
        /// transmitter, so it does device I/O.
        /// </summary>
        public virtual string GetEventTypeHeader()
        {
            string type = "";
            string liveSignalOn2 = "Signal On 2";
            // The register base address comes back as hex text; its "0x" prefix is removed so
            // uint.Parse with HexNumber can read it.
            string sENSOR_START_STOP_REGISTER = Command.QuickCommands.GetRegisterAddress(Util.CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin", "").Replace("0x", "");
            int sENSOR_START_STOP_REG_BYTES = Command.QuickCommands.GetRegisterNoOfBytes(Util.CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSREEPROMBegin", "");
            // Reads the eighth register of the block, which sits 7 register-widths past the base.
            // With base "1000" and 2-byte registers, the address is 0x1000 + 14 = "100E".
            Util.ResponseStatus ret = Command.QuickCommands.ReadFlashRegisterMemory((uint.Parse(sENSOR_START_STOP_REGISTER, System.Globalization.NumberStyles.HexNumber) + (7 * sENSOR_START_STOP_REG_BYTES)).ToString("X"), sENSOR_START_STOP_REG_BYTES, Util.CommandTimeout.CMD_ALL);
            if (ret == Util.ResponseStatus.OK)
            {
                // The reply is taken from the port's last TCP message, so this must follow the
                // successful read above.
                string sensorStop = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, sENSOR_START_STOP_REG_BYTES);
                // A value that is not a multiple of 32 relabels the fourth ADC column. For
                // example, 40 % 32 = 8 gives "LED Voltage", while 64 keeps "Signal On 2". If the
                // read fails, the default label is kept.
                if (Convert.ToInt32(sensorStop)%32!=0)
                    liveSignalOn2 = "LED Voltage";
            }

            // Column order here must match the append order in GetCSVLine, including the eight ADC
            // columns after Global Counter.
            type = "RAWSENSOR,MM/DD/YYYY,HH:MM:SS,Global Counter,Temperature,Signal On,Reference On," + liveSignalOn2 + ",Field Current,Diagnostic,Signal Off,Reference Off,NumBlinks,0-255,TrendArrow,TrendValue,Displayed Blood Glucose,Sensor Glucose Units,Alert Flags,Alert Flags Description,Drift,AccelX,AccelY,AccelZ,AccelTemp,2Param ISF Glucose,2Param Blood Glucose,2Param Unaltered Blood Glucose,2Param Diffusion Time Seconds,Ratio ISF Glucose,Ratio Blood Glucose,Ratio Unaltered Blood Glucose,Ratio Diffusion Time Seconds,MEP,MEP RefChannel-Instability,MEP Drift,MEP LowRef,MEP Spike,Sensor ID,Record#\r\n";

            return type;
        }

        public virtual string GetEventDetails()
        {
            return " Glucose Value " + GlucoseValue + "";
        }
        
        /// <summary>
        /// When headerStatus is false, the header is put before the data row. An exception is
        /// logged and not rethrown, so the caller gets whatever was built before the failure.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = "";
            try
            {
                if (!headerStatus)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }

                csvLine += "RAWSENSOR,";
                csvLine += this.GetDateEvent() + ",";
                csvLine += this.GetTimeEvent() + ",";
                csvLine += this.GetGlobalCounter() + ",";

                // Writes as many ADC values as were parsed: eight after the full constructor, none
                // after the light one.
                for(int i = 0; i < ADCs.Count; i++)
                {
                    csvLine += ADCs[i] + ",";
                }
                csvLine += NumBlinks + ",";
                csvLine += Led0to255 + ",";
                // The TrendArrow column is derived from the accelerometer word, not from
                // TrendValue.
                csvLine += Common.CommonSensorGlucose.Gen16ExGetTrend(Util.Helper.ToByteArray(AccelerometerValue, 2)) + ",";
                csvLine += TrendValue + ",";
                csvLine += Convert.ToString(GlucoseValue) + ",";
                // The unit is written as a fixed string, whatever the record holds.
                csvLine += "mg/dL,";
                csvLine += this.GlucoseAlertFlag+",";
                csvLine += this.GlucoseAlertFlagDesc+",";

                // Between Alert Flags Description and AccelTemp, the header has Drift, AccelX,
                // AccelY and AccelZ; this single appended value fills that span.
                csvLine += Common.CommonSensorGlucose.Gen16ExGetMultiPurposeAccelerometerField(Util.Helper.ToByteArray(AccelerometerValue, 2)) + ",";

                csvLine += Convert.ToString(AccelerometerTemperature, CultureInfo.InvariantCulture) + ",";
                csvLine += MddmISFGlucose + ",";
                csvLine += MddmBloodGlucose + ",";
                csvLine += MddmUnaltaredBloodGlucose + ",";
                csvLine += MddmDiffusionTime + "," ;
                csvLine += RatioISFGlucose + ",";
                csvLine += RatioBGValue + ",";
                csvLine += RatioUnaltaredBloodGlucose + ",";
                csvLine += RatioDiffusionTime + "," ;
                csvLine += MEPValue + ",";
                csvLine += MEPReferenceChannelInstability + ",";
                csvLine += MEPDrift + ",";
                csvLine += MEPLowReferenceValue + ",";
                csvLine += MEPSpike + ",";

                // A sensor ID with all 32 bits set is written as "N/A".
                if (Convert.ToUInt32(SensorID) == UInt32.MaxValue)
                {
                    csvLine += "N/A";
                }
                else
                {
                    // Splits the ID into its top byte and its low 24 bits. For example, 0x0A000064
                    // is written as "(0x0A) 100".
                    byte leastSignificantByte = Convert.ToByte((Convert.ToUInt32(SensorID) & 0xFF000000) >> 24);
                    string sensorIdPrefix = String.Format("{0:D2}", leastSignificantByte.ToString("X").PadLeft(2, '0'));
                    string mostSignificantBytes = (Convert.ToUInt32(SensorID) & 0x00FFFFFF).ToString();
                    csvLine += "(0x" + sensorIdPrefix + ") " + mostSignificantBytes;
                }

                // The record number is the last column and has no trailing comma.
                csvLine += "," + this.GetRecordNumber();
                
            }
            catch (Exception ex)
            {
                Util.CommLibraryLogger.ErrorDump(ex, string.Empty);
            }

            return csvLine;
        }

        #region Record Size
        /// <summary>
        /// Byte widths of each field in record order. The Offset table is built from these, so a
        /// change here moves every later field.
        /// </summary>
        private static class Size
        {
            public static readonly int RecordNo = 3;
            public static readonly int SensorReadDate = 2;
            public static readonly int SensorReadTime = 2;
            public static readonly int GlobalCounter = 4;
            public static readonly int SensorID = 4;
            public static readonly int ADCs = 16; //2*8
            public static readonly int NumBlinks = 4;
            public static readonly int Led0to255 = 1;
            public static readonly int GlucoseAlertFlag = 1;
            public static readonly int TrendValue = 2;
            public static readonly int GlucoseValue = 2;
            /// <summary>
            /// Covers the thirteen 4-byte floats that GetMaxRecordSize counts as one block.
            /// </summary>
            public static readonly int AlgoParameters = 52;
            public static readonly int MddmISFGlucose = 4;
            public static readonly int MddmBloodGlucose = 4;
            public static readonly int MddmUnaltaredBloodGlucose = 4;
            public static readonly int MddmDiffusionTime = 4;
            public static readonly int RatioISFGlucose = 4;
            public static readonly int RatioBGValue = 4;
            public static readonly int RatioUnaltaredBloodGlucose = 4;
            public static readonly int RatioDiffusionTime = 4;
            public static readonly int MEPValue = 4;
            public static readonly int MEPReferenceChannelInstability = 4;
            public static readonly int MEPDrift = 4;
            public static readonly int MEPLowReferenceValue = 4;
            public static readonly int MEPSpike = 4;
            public static readonly int AccelerometerValue = 2;
            public static readonly int AccelerometerTemperature = 1;
            public static readonly int CalibrationManagerBlindingCause = 1;
        }
        #endregion

        #region Record Offset
        /// <summary>
        /// Each offset is the previous offset plus the previous width, which gives RecordNo 0,
        /// SensorReadDate 3, GlobalCounter 7, SensorID 11, ADCs 15, GlucoseAlertFlag 36, TrendValue
        /// 37, GlucoseValue 39, MddmISFGlucose 41, AccelerometerValue 93 and
        /// CalibrationManagerBlindingCause 96. Static initializers run in text order, so moving a
        /// line would read a field that is still 0.
        /// </summary>
        private static class Offset
        {
            public static readonly int RecordNo = 0;
            public static readonly int SensorReadDate = Size.RecordNo + RecordNo;
            public static readonly int SensorReadTime = Size.SensorReadDate + SensorReadDate;
            public static readonly int GlobalCounter = Size.SensorReadTime + SensorReadTime;
            public static readonly int SensorID = Size.GlobalCounter + GlobalCounter;
            public static readonly int ADCs = Size.SensorID + SensorID;
            public static readonly int NumBlinks = Size.ADCs + ADCs;
            public static readonly int Led0to255 = Size.NumBlinks + NumBlinks;
            public static readonly int GlucoseAlertFlag = Size.Led0to255 + Led0to255;
            public static readonly int TrendValue = Size.GlucoseAlertFlag + GlucoseAlertFlag;
            public static readonly int GlucoseValue = Size.TrendValue + TrendValue;
            public static readonly int MddmISFGlucose = Size.GlucoseValue + GlucoseValue;
            public static readonly int MddmBloodGlucose = Size.MddmISFGlucose + MddmISFGlucose;
            public static readonly int MddmUnaltaredBloodGlucose = Size.MddmBloodGlucose + MddmBloodGlucose;
            public static readonly int MddmDiffusionTime = Size.MddmUnaltaredBloodGlucose + MddmUnaltaredBloodGlucose;
            public static readonly int RatioISFGlucose = Size.MddmDiffusionTime + MddmDiffusionTime;
            public static readonly int RatioBGValue = Size.RatioISFGlucose + RatioISFGlucose;
            public static readonly int RatioUnaltaredBloodGlucose = Size.RatioBGValue + RatioBGValue;
            public static readonly int RatioDiffusionTime = Size.RatioUnaltaredBloodGlucose + RatioUnaltaredBloodGlucose;
            public static readonly int MEPValue = Size.RatioDiffusionTime + RatioDiffusionTime;
            public static readonly int MEPReferenceChannelInstability = Size.MEPValue + MEPValue;
            public static readonly int MEPDrift = Size.MEPReferenceChannelInstability + MEPReferenceChannelInstability;
            public static readonly int MEPLowReferenceValue = Size.MEPDrift + MEPDrift;
            public static readonly int MEPSpike = Size.MEPLowReferenceValue+ MEPLowReferenceValue;
            public static readonly int AccelerometerValue = Size.MEPSpike + MEPSpike;
            public static readonly int AccelerometerTemperature = Size.AccelerometerValue + AccelerometerValue;
            public static readonly int CalibrationManagerBlindingCause = Size.AccelerometerTemperature + AccelerometerTemperature;
        }

        #endregion

        /// <summary>
        /// Adds the widths to get 97 bytes, counting the 52-byte float block once instead of its
        /// thirteen parts.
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
                    Size.CalibrationManagerBlindingCause);
        }


        /// <summary>
        /// Instance access to the same fixed size; it does not depend on how many bytes were
        /// parsed.
        /// </summary>
        public UInt16 GetSize()
        {
            return GetMaxRecordSize();
        }

    }
}
