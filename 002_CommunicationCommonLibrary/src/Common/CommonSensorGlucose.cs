/*
 * Decodes packed sensor-glucose readings and status bytes into display strings, and encodes
 * accelerometer fields back into a packed 16-bit word. Every member is static, and the only shared
 * state is the public threshold fields, which the alert text reads at call time. The status
 * decoders map single-bit bytes to fixed text through switch statements, so a byte with more than
 * one bit set falls to "N/A". Alert-flag bytes carry a reason code in their upper five bits, and
 * the Gen16 calibration-manager code can take a blinding cause offset by LastAlertFlagValue.
 * Accelerometer words are split with paired mask and shift enums into fields in which the value
 * 512 marks a negative sign.
 */
using System;
using System.Linq;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Common
{
    public static class CommonSensorGlucose
    {
        /// <summary>
        /// Public and writable: GetAlertStatus formats these glucose and temperature limits into
        /// its messages each time it runs, so changing them changes the text.
        /// </summary>
        public static ushort MaxPhysiologicalGlucose = 400;
        public static ushort MinPhysiologicalGlucose = 40;
        public static ushort MaxSensorTemperature = 40;
        public static ushort MinSensorTemperature = 27;
        /// <summary>
        /// Computed once when the class initializes, as 40 + 2 = 42; assigning MaxSensorTemperature
        /// later does not update it.
        /// </summary>
        public static ushort MaxTransmitterTemperature = (ushort)(MaxSensorTemperature + 2);
        public static ushort VeryLowBatteryPercentage = 10;
        public static ushort LowBatteryPercentage = 15;

        /// <summary>
        /// Offset added to a calibration-manager blinding cause so its index lands above the plain
        /// alert codes; cause 3 becomes index 35, and the two-byte form puts that index in the high
        /// byte.
        /// </summary>
        public static ushort LastAlertFlagValue = 32;

        /// <summary>
        /// Bit 9 of a ten-bit axis value: decoders treat a value of 512 or more as negative with
        /// magnitude value - 512, and the encoder adds it to non-positive inputs.
        /// </summary>
        private static ushort NegativeAccelerationComponent = 512;

        
        /// <summary>
        /// Paired with AccelerometerMask to bring each five-bit axis field into bits 5-9: X is
        /// shifted right by 5, Z left by 5, and Y already sits there, so its zero shift is not
        /// applied.
        /// </summary>
        enum AccelerometerShift
        {
            X = 5,
            Y = 0,
            Z = 5,
        }

        /// <summary>
        /// X occupies bits 10-14, Y bits 5-9 and Z bits 0-4 of the packed word; bit 15 is not read.
        /// </summary>
        enum AccelerometerMask
        {
            X = 0x7C00,
            Y = 0x03E0,
            Z = 0x001F
        }

        /// <summary>
        /// Used with MultiPurposeAccelerometerMask: decoders mask then shift, while the encoder
        /// shifts then masks, each field moving in the opposite direction.
        /// </summary>
        private enum MultiPurposeAccelerometerShift
        {
            Trend = 13,
            Drift = 9,
            X = 1,
            Y = 4,
            Z = 7
        }

        /// <summary>
        /// Trend takes bits 13-15 (0-7), drift bits 9-12 (0-15), and X, Y and Z three bits each at
        /// 6-8, 3-5 and 0-2; the masks do not overlap, so OR-ing the fields together keeps each one
        /// intact.
        /// </summary>
        private enum MultiPurposeAccelerometerMask
        {
            Trend = 0xE000,
            Drift = 0x1E00,
            X = 0x01C0,
            Y = 0x0038,
            Z = 0x0007
        }


        /// <summary>
        /// Lower bounds of the sensor-current bands in GetSensorCurrent; each level runs from its
        /// value up to, but not including, the next one.
        /// </summary>
        private enum FieldStrength
        {
            Level1 = 350,
            Level2 = 500,
            Level3 = 800,
            Level4 = 1300,
            Level5 = 1600
        }

        

        /// <summary>
        /// Single-bit trend codes, the same byte values GetSensorTrendDirection switches on.
        /// </summary>
        private enum TrendDirection
        {
            Unknown = 0,
            VeryNegative = 1,
            Negative = 2,
            Flat = 4,
            Positive = 8,
            VeryPositive = 16

        }

        /// <summary>
        /// Decimal strings of the same single-bit trend codes, because GetDirectionAngle switches
        /// on a string rather than a byte.
        /// </summary>
        private const string TrendDirection_Unknown="0";
        private const string TrendDirection_180Deg="1";
        private const string TrendDirection_135deg="2";
        private const string TrendDirection_90deg="4";
        private const string TrendDirection_45deg="8";
        private const string TrendDirection_0deg = "16";

        
        /// <summary>
        /// Maps a trend code given as a decimal string to an angle: "1" gives 180, "2" 135, "4" 90,
        /// "8" 45 and "16" 0. The unknown code "0", null and any unmatched text such as "0x10"
        /// return -1.
        /// </summary>
        public static float GetDirectionAngle(string btCode)
        {
            // Starts at -1 so that a string matching no case still returns the invalid angle.
            float degreeAngle = -1; // invalid                   
            switch (btCode)
            {
                case TrendDirection_Unknown: degreeAngle = -1; break;
                case TrendDirection_180Deg: degreeAngle = 180; break;
                case TrendDirection_135deg: degreeAngle = 135; break;
                case TrendDirection_90deg: degreeAngle = 90; break;
                case TrendDirection_45deg: degreeAngle = 45; break;
                case TrendDirection_0deg: degreeAngle = 0; break;
            }
            return degreeAngle;
        }

        /// <summary>
        /// Texts returned by GetSensorTrendDirection, one for each single-bit trend code.
        /// </summary>
        static string UnknownTrend = "Insufficient information to determine glucose trend";
        static string VeryNegativeTrend = "Glucose slope negative: falling VERY rapidly: less than -2.0 mg/dL/min";
        static string NegativeTrend = "Glucose slope negative: between -2.0 and -1.0 mg/dL/min";
        static string FlatTrend = "Glucose slope between -1.0 and +1.0 mg/dL/min";
        static string PositiveTrend = "Glucose slope positive: between +1.0 and +2.0 mg/dL/min";
        static string VeryPositiveTrend = "Glucose slope positive: rising VERY rapidly: greater than +2.0 mg/dL/min";

        /// <summary>
        /// Matches the whole byte, so exactly one bit must be set; zero gives the unknown text and
        /// a combined value such as 0x03 gives "N/A".
        /// </summary>
        public static string GetSensorTrendDirection(byte btCode)
        {
            string trendDirection = "";
            switch (btCode)
            {
                case 0x00: trendDirection = UnknownTrend; break;
                case 0x01: trendDirection = VeryNegativeTrend; break;
                case 0x02: trendDirection = NegativeTrend; break;
                case 0x04: trendDirection = FlatTrend; break;
                case 0x08: trendDirection = PositiveTrend; break;
                case 0x10: trendDirection = VeryPositiveTrend; break;
                default: trendDirection = "N/A"; break;
            }
            return trendDirection;
        }

        /// <summary>
        /// Only the exact values 1 and 2 are named; any other byte, including 0x03 with both bits
        /// set, gives "N/A".
        /// </summary>
        public static string GetGlucoseAlarmFlags(byte btCode)
        {
            string alarmFlags = "";
            switch (btCode)
            {
                case 0x01: alarmFlags = "Low"; break;
                case 0x02: alarmFlags = "High"; break;
                default: alarmFlags = "N/A"; break;
            }
            return alarmFlags;
        }

        /// <summary>
        /// Builds "value(code:reason)" from an alert byte. Values 1 and 2 are alarm markers; every
        /// other byte takes its reason code from its upper five bits, dropping the low three, so
        /// 0x28 (40) shifts to 5 and yields "40(5:ActiveReadingMarkedInvalid)".
        /// </summary>
        public static string GetGlucoseAlertFlags(byte btCode)
        {
            string alertFlags = "";
            switch (btCode)
            {
                case 0x01: alertFlags = btCode.ToString() + "(Low Glucose Alarm Asserted)"; break;
                case 0x02: alertFlags = btCode.ToString() + "(High Glucose Alarm Asserted)"; break;
                default:
                    String alertflagCode;
                    // Shifting a byte right by 3 gives 0-31, and the result is compared as text,
                    // so codes 23-31 reach the unknown-reason branch; bytes 0 and 3-7 all give
                    // code 0.
                    alertflagCode = String.Format("{0}", btCode >> 3);
                    switch (alertflagCode)
                    {
                        case "0": alertFlags = btCode.ToString() + "(0:NotSet)"; break;
                        case "1": alertFlags = btCode.ToString() + "(1:NotYetMeasured)"; break;
                        case "2": alertFlags = btCode.ToString() + "(2:SensorAwol)"; break;
                        case "3": alertFlags = btCode.ToString() + "(3:SensorCommProblem)"; break;
                        case "4": alertFlags = btCode.ToString() + "(4:OutsidePhysRange)"; break;
                        case "5": alertFlags = btCode.ToString() + "(5:ActiveReadingMarkedInvalid)"; break;
                        case "6": alertFlags = btCode.ToString() + "(6:CalInProgressAndRecentReadingMarkedInvalid)"; break;
                        case "7": alertFlags = btCode.ToString() + "(7:InvalidCalMgrPhase)"; break;
                        case "8": alertFlags = btCode.ToString() + "(8:SensorRetired)"; break;
                        case "9": alertFlags = btCode.ToString() + "(9:AutopairingActive)"; break;
                        case "10": alertFlags = btCode.ToString() + "(10:ClinicalModeEnabled)"; break;
                        case "11": alertFlags = btCode.ToString() + "(11:EmptyBattery)"; break;
                        case "12": alertFlags = btCode.ToString() + "(12:SensorUnstable)"; break;
                        case "13": alertFlags = btCode.ToString() + "(13:HighAccel)"; break;
                        case "14": alertFlags = btCode.ToString() + "(14:HighLight)"; break;
                        case "15": alertFlags = btCode.ToString() + "(15:SignalSaturation)"; break;
                        case "16": alertFlags = btCode.ToString() + "(16:SensorCrcError)"; break;
                        case "17": alertFlags = btCode.ToString() + "(17:TransmitterTemperature)"; break;
                        case "18": alertFlags = btCode.ToString() + "(18:SensorTemperature)"; break;
                        case "19": alertFlags = btCode.ToString() + "(19:RetryTimerActive)"; break;
                        case "20": alertFlags = btCode.ToString() + "(20:AlgorithmReportsNan)"; break;
                        case "21": alertFlags = btCode.ToString() + "(21:FirstSampleAfterDock)"; break;
                        case "22": alertFlags = btCode.ToString() + "(22:HighMARD)"; break;
                        default: alertFlags = btCode.ToString() + "(" + alertflagCode + ":Unknown Reason)"; break;

                    }
                    break;
            }
            return alertFlags;
        }

        /// <summary>
        /// Gen16 variant with its own reason table. calibCause defaults to 100, which the code
        /// treats as no cause supplied; only reason code 8 reads it.
        /// </summary>
        public static string Gen16GetGlucoseAlertFlags(byte btCode,  byte calibCause = (byte)100)
        {
            string alertFlags = "";
            switch (btCode)
            {
                case 0x01: alertFlags = btCode.ToString() + "(Low Glucose Alarm Asserted)"; break;
                case 0x02: alertFlags = btCode.ToString() + "(High Glucose Alarm Asserted)"; break;
                default:
                    String alertflagCode;
                    alertflagCode = String.Format("{0}", btCode >> 3);
                    switch (alertflagCode)
                    {
                        case "0": alertFlags = btCode.ToString() + "(0:NotSet)"; break;
                        case "1": alertFlags = btCode.ToString() + "(1:SensorRetired)"; break;
                        case "2": alertFlags = btCode.ToString() + "(2:AutopairingActive)"; break;
                        case "3": alertFlags = btCode.ToString() + "(3:EmptyBattery)"; break;
                        case "4": alertFlags = btCode.ToString() + "(4:TransmitterTemperature)"; break;
                        case "5": alertFlags = btCode.ToString() + "(5:SensorCold)"; break;
                        case "6": alertFlags = btCode.ToString() + "(6:SensorHot)"; break;
                        case "7": alertFlags = btCode.ToString() + "(7:HighAccel)"; break;
                        case "8": 
                                  // When a cause is supplied, the generic calibration-manager
                                  // label is replaced by the blinding cause: btCode 0x40 (64) with
                                  // cause 3 gives "64(35:ImplantPhase)".
                                  if(calibCause == 100)
                                      alertFlags = btCode.ToString() + "(8:CalibrationManager)"; 
                                  else
                                      alertFlags = btCode.ToString() + GetCalibrationManagerBlindingCause(calibCause);
                                  break;
                        case "9": alertFlags = btCode.ToString() + "(9:HighMARD)"; break;
                        case "10": alertFlags = btCode.ToString() + "(10:SignalSaturation)"; break;
                        case "11": alertFlags = btCode.ToString() + "(11:HighLight)"; break;
                        case "12": alertFlags = btCode.ToString() + "(12:LEDDisconnect)"; break;
                        case "13": alertFlags = btCode.ToString() + "(13:SensorUnstable)"; break;
                        case "14": alertFlags = btCode.ToString() + "(14:RefChannelInstability)"; break;
                        case "15": alertFlags = btCode.ToString() + "(15:FirstSampleAfterDocked)"; break;
                        case "16": alertFlags = btCode.ToString() + "(16:NotYetCalibrated)"; break;
                        case "17": alertFlags = btCode.ToString() + "(17:BadCalibrationNMopMop)"; break;
                        case "18": alertFlags = btCode.ToString() + "(18:BelowPhysRange)"; break;
                        case "19": alertFlags = btCode.ToString() + "(19:AbovePhysRange)"; break;
                        case "20": alertFlags = btCode.ToString() + "(20:AlgorithmReportsNan)"; break;
                        case "21": alertFlags = btCode.ToString() + "(21:TooSoon)"; break;
                        case "22": alertFlags = btCode.ToString() + "(22:DirectMMARead)"; break;
                        default: alertFlags = btCode.ToString() + "(" + alertflagCode + ":Unknown Reason)"; break;

                    }
                    break;
            }
            return alertFlags;

        }

        /// <summary>
        /// Packs the same alert into a number returned as a decimal string: the low byte is the raw
        /// btCode and the high byte is the reason code. Without a cause, 0x40 gives (8 &lt;&lt; 8)
        /// + 64 = 2112; with cause 3, the high byte becomes 32 + 3 = 35 and the result is 8960 + 64
        /// = 9024.
        /// </summary>
        public static string Gen16GetGlucoseAlertFlagTwoBytes(byte btCode, byte calibCause = (byte)100)
        {
            string alertFlags = "";
                    // Defaults to the raw byte, which is what the 0x01 and 0x02 cases return
                    // unchanged.
                    ushort index = btCode;
            switch (btCode)
            {
                case 0x01: 
                    break;
                case 0x02: 
                    break;
                default:
                    String alertflagCode;
                    alertflagCode = String.Format("{0}", btCode >> 3);
                    switch (alertflagCode)
                    {
                        case "8": 
                            if(calibCause == 100)
                                index = (ushort)((Convert.ToByte(alertflagCode) << 8) + btCode);
                            else
                                index = (ushort)(((LastAlertFlagValue + calibCause) << 8) + btCode);
                        
			                break;		// Calibration Manager
                        default:
                            // Reason code 0 leaves the high byte empty, so bytes 0 and 3-7 come
                            // back as their own value.
                            index = (ushort)((Convert.ToByte(alertflagCode) << 8) + btCode);
                            break;
                    }
                    break;
            }
            alertFlags = Convert.ToString(index);
            return alertFlags;
        }

        /// <summary>
        /// Returns "(index:cause)", where index is LastAlertFlagValue plus the cause, so 0x0b gives
        /// "(43:InsufficientFS)"; causes above 0x0f still get an index but the text "Unknown
        /// Reason".
        /// </summary>
        public static string GetCalibrationManagerBlindingCause(byte btCode)
        {
            string calMgrCause = "";
            // Added as uint so the sum cannot wrap; the largest cause, 255, gives 287.
            uint tempIndex = (uint)LastAlertFlagValue + (uint)btCode;
            calMgrCause = "(" + tempIndex.ToString() + ":";
            switch (btCode)
            {
                case 0x00: calMgrCause += "NotBlinded"; break;
                case 0x01: calMgrCause += "CalibrationPhase"; break;
                case 0x02: calMgrCause += "UnknownPhase"; break;
                case 0x03: calMgrCause += "ImplantPhase"; break;
                case 0x04: calMgrCause += "DropoutPhase"; break;
                case 0x05: calMgrCause += "SteadyStatePhaseExpired"; break;
                case 0x06: calMgrCause += "SteadyStateGraceExpired"; break;
                case 0x07: calMgrCause += "CalibrationPhaseExpired"; break;
                case 0x08: calMgrCause += "CalibrationGraceExpired"; break;
                case 0x09: calMgrCause += "SuspiciousFingerStickPhaseExpired"; break;
                case 0x0a: calMgrCause += "SuspiciousFingerStickGraceExpired"; break;
                case 0x0b: calMgrCause += "InsufficientFS"; break;
                case 0x0c: calMgrCause += "InsufficientSensorMeasurements"; break;
                case 0x0d: calMgrCause += "ThisUsedPreviousDeleted"; break;
                case 0x0e: calMgrCause += "ThisSuspiciousPreviousDeleted"; break;
                case 0x0f: calMgrCause += "Insufficient_Data_Post_FS_Entry"; break;
                default: 
                    calMgrCause += "Unknown Reason"; 
                    break;

            }
            calMgrCause += ")";
            return calMgrCause;

        }

        /// <summary>
        /// Interpret the field strength level
        /// </summary>
        /// <param name="btCode">Sensor current as a numeric string</param>
        /// <returns>string</returns>
        public static string GetSensorCurrent(string btCode)
        {
            // The string is parsed again for each comparison; non-numeric text throws
            // FormatException, while null converts to 0 and reports no signal.
            string currentStrength = "";

            // Bands are checked in ascending order: below 350 is no signal, 350-499 Level 1,
            // 500-799 Level 2, 800-1299 Level 3, 1300-1599 Level 4, and 1600 or more Level 5, so
            // 900 reports "Level 3".
            if (Convert.ToInt32(btCode) < (int)FieldStrength.Level1)
            {
                currentStrength = "No Signal";
            }
            else if (Convert.ToInt32(btCode) >= (int)FieldStrength.Level1 &&
                       Convert.ToInt32(btCode) < (int)FieldStrength.Level2)
            {
                currentStrength = "Level 1";
            }
            else if (Convert.ToInt32(btCode) >= (int)FieldStrength.Level2 &&
                     Convert.ToInt32(btCode) < (int)FieldStrength.Level3)
            {
                currentStrength = "Level 2";
            }
            else if (Convert.ToInt32(btCode) >= (int)FieldStrength.Level3 &&
                     Convert.ToInt32(btCode) < (int)FieldStrength.Level4)
            {
                currentStrength = "Level 3";
            }
            else if (Convert.ToInt32(btCode) >= (int)FieldStrength.Level4 &&
                     Convert.ToInt32(btCode) < (int)FieldStrength.Level5)
            {
                currentStrength = "Level 4";
            }
            else
            {
                currentStrength = "Level 5";
            }

            return currentStrength;
        }

        /// <summary>
        /// Produces eight comma-separated columns ending with a trailing comma: three 16-bit
        /// outputs from bytes 0-5, three literal "N/A" columns (bytes 6-11 are not read), then the
        /// two temperatures from bytes 12-15. The array must hold at least 16 bytes or BitConverter
        /// throws.
        /// </summary>
        public static string GetRawSensorData(byte[] RawSensorDataBitArray)
        {
            string rawSensorData = "";

            // BitConverter reads in the machine's byte order, little-endian on common platforms,
            // so byte 0 is the low byte of the first output.
            ushort AFE_OUT1 = BitConverter.ToUInt16(RawSensorDataBitArray, 0);
            ushort AFE_OUT2 = BitConverter.ToUInt16(RawSensorDataBitArray, 2);
            ushort AFE_OUT3 = BitConverter.ToUInt16(RawSensorDataBitArray, 4);
            ushort Sensor_Temp = BitConverter.ToUInt16(RawSensorDataBitArray, 12);
            ushort Transmitter_Temp = BitConverter.ToUInt16(RawSensorDataBitArray, 14);

            rawSensorData = Convert.ToString(AFE_OUT1) + ",";
            rawSensorData += Convert.ToString(AFE_OUT2) + ",";
            rawSensorData += Convert.ToString(AFE_OUT3) + ",";

            rawSensorData += "N/A,N/A,N/A,";

            rawSensorData += Convert.ToString(Sensor_Temp) + ",";
            rawSensorData += Convert.ToString(Transmitter_Temp) + ",";

            return rawSensorData;
        }
        


        /// <summary>
        /// Splits the first two bytes into three signed axis values and returns "x,y,z". Each
        /// five-bit field is moved into bits 5-9, so magnitudes are multiples of 32 and bit 9
        /// carries the sign: 0x4800 gives X = 576, reported as -64.
        /// </summary>
        public static string GetAccelerometer(byte[] accelBitArray)
        {
            string x = "", y = "", z = "";
            // Read as short, but every mask is positive, so the sign of accelData never reaches
            // the axis values.
            short accelData = BitConverter.ToInt16(accelBitArray, 0);
            
            // Bit mask and shift X,Y,Z
            short Xshow = Convert.ToInt16((accelData & (int)AccelerometerMask.X) >> (byte)AccelerometerShift.X);
            // Y already occupies bits 5-9, so it is masked but not shifted.
            short Yshow = Convert.ToInt16(accelData & (int)AccelerometerMask.Y);
            // The left shift lifts Z from bits 0-4 to 5-9; 0x12 becomes 0x240 (576) and is
            // reported as -64.
            short Zshow = Convert.ToInt16((accelData & (int)AccelerometerMask.Z) << (byte)AccelerometerShift.Z);
            
            // NOTE:
            // The sign of the acceleration is included as the 10th bit of the XYZ component of the packed accelerometer reading.
            // Values of this bit indicate the following:
            // 0 = positive acceleration, 
            // 1 = negative acceleration

            // value of data bit[9] = 512 which comes directly from the tranmitter.
            // negative acceleration is recovered when the differential before and after the shift are more than 512.
            x = (Xshow >= NegativeAccelerationComponent) ?
                Convert.ToString(-(Xshow - NegativeAccelerationComponent)) : Convert.ToString(Xshow);

            y = (Yshow >= NegativeAccelerationComponent) ?
                Convert.ToString(-(Yshow - NegativeAccelerationComponent)) : Convert.ToString(Yshow);     


            z = (Zshow >= NegativeAccelerationComponent) ? 
                Convert.ToString(-(Zshow - NegativeAccelerationComponent)) : Convert.ToString(Zshow);     

            string accelBitString = x + "," + y + "," + z;

            return accelBitString;
        }

        /// <summary>
        /// Inverse of GetMultiPurposeAccelerometerField: packs trend, drift and three signed axis
        /// values, all given as decimal strings, into one 16-bit word returned as a decimal string.
        /// Each axis keeps only bits 7-9 of its ten-bit sign-and-magnitude form, so only the sign
        /// and the 256 and 128 magnitude bits survive, and 100 packs to zero. Inputs "4", "3",
        /// "-128", "256", "0" pack to 0x8754 = 34644. Non-numeric or out-of-range strings make
        /// Convert throw.
        /// </summary>
        public static string MultiPurposeAccelerometerToIntString(string trend_str, string drift_str, 
                                                                  string X_str, string Y_str, string Z_str)
        {
            ushort trendData = Convert.ToUInt16(trend_str);
            ushort driftData = Convert.ToUInt16(drift_str);
            short xData = Convert.ToInt16(X_str);
            short yData = Convert.ToInt16(Y_str);
            short zData = Convert.ToInt16(Z_str);

            // Convert negative xyz values into respective negative PromSim values
            xData = (short)((xData <= 0) ? (-xData + NegativeAccelerationComponent) : xData);
            // As with X above, zero also takes this branch and becomes 512, a sign bit with no
            // magnitude, which the decoder reads back as 0.
            yData = (short)((yData <= 0) ? (-yData + NegativeAccelerationComponent) : yData);
            zData = (short)((zData <= 0) ? (-zData + NegativeAccelerationComponent) : zData);

            // A trend above 7 or a drift above 15 loses its upper bits to the mask after shifting.
            trendData = (ushort)((trendData << (byte)MultiPurposeAccelerometerShift.Trend) & 
                                  (ushort)MultiPurposeAccelerometerMask.Trend);

            driftData = (ushort)((driftData << (byte)MultiPurposeAccelerometerShift.Drift) &
                                  (ushort)MultiPurposeAccelerometerMask.Drift);

            // Right shifts move each axis's bits 7-9 into its slot: X by 1 to bits 6-8, Y by 4 to
            // bits 3-5, Z by 7 to bits 0-2; -128 becomes 640 = 0x280, then 0x140 for X.
            xData = (short)((xData >> (byte)MultiPurposeAccelerometerShift.X) &
                  (ushort)MultiPurposeAccelerometerMask.X);

            yData = (short)((yData >> (byte)MultiPurposeAccelerometerShift.Y) &
                  (ushort)MultiPurposeAccelerometerMask.Y);

            zData = (short)((zData >> (byte)MultiPurposeAccelerometerShift.Z) &
                  (ushort)MultiPurposeAccelerometerMask.Z);


            ushort combinedAccelerometerData = (ushort)(trendData | driftData |
                                               (ushort)xData | (ushort)yData |
                                               (ushort)zData);
            return Convert.ToString(combinedAccelerometerData);
        }

        /// <summary>
        /// Unpacks the first two bytes into "trend,drift,x,y,z". Trend (0-7) and drift (0-15) come
        /// out unsigned; each three-bit axis is shifted back to bits 7-9, giving 0-896 in steps of
        /// 128, and values of 512 or more become negative. The word 34644 decodes to
        /// "4,3,-128,256,0".
        /// </summary>
        public static string GetMultiPurposeAccelerometerField(byte[] accelBitArray)
        {
            string trend = "", drift = "", x = "", y = "", z = "";

            ushort accelData = BitConverter.ToUInt16(accelBitArray, 0);

            // Mask and execute shift operations on individual elements.

            byte trendShow      = Convert.ToByte((accelData 
                                                  & (ushort)MultiPurposeAccelerometerMask.Trend) 
                                                  >> (byte)MultiPurposeAccelerometerShift.Trend);

            byte driftShow      = Convert.ToByte((accelData 
                                                  & (ushort)MultiPurposeAccelerometerMask.Drift)
                                                  >> (byte)MultiPurposeAccelerometerShift.Drift);

            // X is shifted left by 1, Y by 4 and Z by 7, reversing the encoder's right shifts.
            short XaccelerationShow = Convert.ToInt16((accelData
                                              & (ushort)MultiPurposeAccelerometerMask.X)
                                              << (byte)MultiPurposeAccelerometerShift.X);

            short YaccelerationShow = Convert.ToInt16((accelData
                                              & (ushort)MultiPurposeAccelerometerMask.Y)
                                              << (byte)MultiPurposeAccelerometerShift.Y);

            short ZaccelerationShow = Convert.ToInt16((accelData
                                              & (ushort)MultiPurposeAccelerometerMask.Z)
                                              << (byte)MultiPurposeAccelerometerShift.Z);



            // Trend and drift are unsigned fields, so they skip the sign test applied to the axes.
            trend = Convert.ToString(trendShow);
            drift = Convert.ToString(driftShow);
            
            // The sign of the acceleration is included as the 10th bit of the XYZ component of the packed accelerometer reading.
            // Values of this bit indicate the following:
            // 0 = positive acceleration, 
            // 1 = negative acceleration

            // value of data bit[9] = 512 which comes directly from the tranmitter.
            // negative acceleration is recovered when the differential before and after the shift are more than 512.
            x = (XaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(XaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(XaccelerationShow);

            y = (YaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(YaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(YaccelerationShow);     

            z = (ZaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(ZaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(ZaccelerationShow);     

            string accelBitString = trend + "," + drift + "," + 
                                    x     + "," + y     + "," + z;

            return accelBitString;
        }

        /// <summary>
        /// Returns only the three trend bits (13-15) of the first two bytes, as a decimal 0-7.
        /// </summary>
        public static string Gen16ExGetTrend(byte[] accelBitArray)
        {
            ushort accelData = BitConverter.ToUInt16(accelBitArray, 0);

            // Mask and execute shift operations on individual elements.
            byte trendShow = Convert.ToByte((accelData
                & (ushort)MultiPurposeAccelerometerMask.Trend)
                >> (byte)MultiPurposeAccelerometerShift.Trend);

            string trend = Convert.ToString(trendShow);

            return trend;
        }

        /// <summary>
        /// Same decoding as GetMultiPurposeAccelerometerField but without the trend, returning
        /// "drift,x,y,z"; Gen16ExGetTrend reads the trend separately.
        /// </summary>
        public static string Gen16ExGetMultiPurposeAccelerometerField(byte[] accelBitArray)
        {
            string drift = "", x = "", y = "", z = "";

            ushort accelData = BitConverter.ToUInt16(accelBitArray, 0);

            // Mask and execute shift operations on individual elements.
            byte driftShow = Convert.ToByte((accelData
                & (ushort)MultiPurposeAccelerometerMask.Drift)
                >> (byte)MultiPurposeAccelerometerShift.Drift);

            short XaccelerationShow = Convert.ToInt16((accelData
                & (ushort)MultiPurposeAccelerometerMask.X)
                << (byte)MultiPurposeAccelerometerShift.X);

            short YaccelerationShow = Convert.ToInt16((accelData
                & (ushort)MultiPurposeAccelerometerMask.Y)
                << (byte)MultiPurposeAccelerometerShift.Y);

            short ZaccelerationShow = Convert.ToInt16((accelData
                & (ushort)MultiPurposeAccelerometerMask.Z)
                << (byte)MultiPurposeAccelerometerShift.Z);

            drift = Convert.ToString(driftShow);

            // The sign of the acceleration is included as the 10th bit of the XYZ component of the packed accelerometer reading.
            // Values of this bit indicate the following:
            // 0 = positive acceleration, 
            // 1 = negative acceleration

            // value of data bit[9] = 512 which comes directly from the tranmitter.
            // negative acceleration is recovered when the differential before and after the shift are more than 512.
            x = (XaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(XaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(XaccelerationShow);

            y = (YaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(YaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(YaccelerationShow);

            z = (ZaccelerationShow >= NegativeAccelerationComponent) ?
                            Convert.ToString(-(ZaccelerationShow - NegativeAccelerationComponent)) : Convert.ToString(ZaccelerationShow);

            string accelBitString = drift + "," + 
                                    x     + "," + y     + "," + z;

            return accelBitString;
        }

        /// <summary>
        /// Like the decoders after it, matches the whole byte against single-bit values, so a byte
        /// with several bits set, or a bit not listed, yields "N/A".
        /// </summary>
        public static string GetSnoozeStatus(byte btCode)
        {
            string snoozeStatus = "";
            switch (btCode)
            {
                case 0x01: snoozeStatus = "Low Glucose Alert Snooze"; break;
                case 0x02: snoozeStatus = "High Glucose Alert Snooze"; break;
                case 0x04: snoozeStatus = "Low Glucose Alarm Snooze"; break;
                case 0x08: snoozeStatus = "High Glucose Alarm Snooze"; break;
                case 0x10: snoozeStatus = "Sensor Calibration Alert Snooze"; break;
                case 0x20: snoozeStatus = "Reader Battery Low Alert Snooze"; break;
                default: snoozeStatus = "N/A"; break;
            }
            return snoozeStatus;
        }
        /// <summary>
        /// Only the three lowest bits are named; 0x08 and above give "N/A".
        /// </summary>
        public static string GetReaderBattery(byte btCode)
        {
            string readerBattery = "";
            switch (btCode)
            {
                case 0x01: readerBattery = "Empty Battery Alarm"; break;
                case 0x02: readerBattery = "Battery Very Low Alert"; break;
                case 0x04: readerBattery = "Battery Low Alert"; break;

                default: readerBattery = "N/A"; break;
            }
            return readerBattery;
        }

        /// <summary>
        /// 0x02 is not in the table, so it gives "N/A", as does any combined value.
        /// </summary>
        public static string GetReaderStatus(byte btCode)
        {
            string readerStatus = "";
            switch (btCode)
            {
                case 0x01: readerStatus = "Transmitter Critical Fault"; break;
                case 0x04: readerStatus = "New Sensor Detected "; break;
                case 0x08: readerStatus = "Power Failure"; break;
                case 0x10: readerStatus = "BLE Disconnected"; break;
                case 0x20: readerStatus = "Vibrator Over-Current"; break;
                case 0x40: readerStatus = "Sensor Aged-Out"; break;
                case 0x80: readerStatus = "Sensor On Hold"; break;
                default: readerStatus = "N/A"; break;
            }
            return readerStatus;
        }
        public static string GetCalibrationStatus(byte btCode)
        {
            string calibrationStatus = "";
            switch (btCode)
            {
                case 0x01: calibrationStatus = "Calibration Grace Alarm"; break;
                case 0x02: calibrationStatus = "Calibration Expiration Alarm"; break;
                case 0x04: calibrationStatus = "Calibration Notification"; break;
                default: calibrationStatus = "N/A"; break;
            }
            return calibrationStatus;
        }
        public static string GetReplacementStatus(byte btCode)
        {
            string replacementStatus = "";
            switch (btCode)
            {
                case 0x01: replacementStatus = "Needs to be replaced immediately"; break;
                case 0x02: replacementStatus = "Needs to be replaced in 1 day"; break;
                case 0x04: replacementStatus = "Needs to be replaced in 2 days"; break;
                case 0x08: replacementStatus = "Needs to be replaced in 3 days"; break;
                case 0x10: replacementStatus = "Needs to be replaced in 7 days"; break;
                case 0x20: replacementStatus = "Needs to be replaced in 14 days"; break;
                case 0x40: replacementStatus = "Needs to be replaced in 30 days"; break;
                case 0x80: replacementStatus = "Needs to be replaced prematurely"; break;
                default: replacementStatus = "N/A"; break;
            }
            return replacementStatus;
        }

        /// <summary>
        /// The limit messages read the public threshold fields at call time; 0x40 reports the
        /// transmitter limit, 42 by default.
        /// </summary>
        public static string GetAlertStatus(byte btCode)
        {
            string alertStatus = "";
            switch (btCode)
            {
                case 0x01: alertStatus = String.Format("Glucose is > {0} mg/dL", MaxPhysiologicalGlucose); break;
                case 0x02: alertStatus = String.Format("Glucose is < {0} mg/dL", MinPhysiologicalGlucose); break;
                case 0x04: alertStatus = "High ambient light"; break;
                case 0x08: alertStatus = "MEP Threshold Crossed"; break;
                case 0x10: alertStatus = String.Format("Sensor Temperature is > {0} degrees C", MaxSensorTemperature); break;
                case 0x20: alertStatus = String.Format("Sensor Temperature is < {0} degrees C", MinSensorTemperature); break;
                case 0x40: alertStatus = String.Format("Transmitter Temperature is > {0} degrees C", MaxTransmitterTemperature); break;
                case 0x80: alertStatus = String.Format("Communication Failure"); break;
                default: alertStatus = "N/A"; break;
            }
            return alertStatus;
        }
        
        public static string GetSensorHardwareStatus(byte btCode)
        {
            string shwStatus = "";
            switch (btCode)
            {
                case 0x01: shwStatus = "Sensor Hardware Error (CRC)"; break;
                case 0x02: shwStatus = "No Sensor Detected"; break;
                case 0x04: shwStatus = "Sensor Instability Alarm"; break;
                default: shwStatus = "N/A"; break;
            }
            return shwStatus;
        }


        /// <summary>
        /// Only 0x01 and 0x04 are named; 0x02 gives "N/A".
        /// </summary>
        public static string GetPredictiveStatus(byte btCode)
        {
            string predictiveStatus = "";
            switch (btCode)
            {
                case 0x01: predictiveStatus = "Predictive Low Glucose Alert: Glucose is dropping and will be at current Low Glucose Alert Level in Predictive Alert Time 1"; break;
                case 0x04: predictiveStatus = "Predictive High Glucose Alert: Glucose is rising and will be at current High Glucose Alert Level in Predictive Alert Time 2"; break;
                default: predictiveStatus = "N/A"; break;
            }
            return predictiveStatus;
        }

         
        public static string GetRateAlertStatus(byte btCode)
        {
            string rateAlert = "";
            switch (btCode)
            {
                case 0x01: rateAlert = "Falling Rate Alert"; break;
                case 0x02: rateAlert = "Rising Rate Alert"; break;
                default: rateAlert = "N/A"; break;
            }
            return rateAlert;
        }
    }
}
