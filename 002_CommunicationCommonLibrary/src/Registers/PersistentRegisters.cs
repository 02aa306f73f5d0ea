/*
 * Maps each persistent register to a display control by deriving from a base register type such as
 * RegisterTextBox, RegisterComboBox, RegisterCheckedListBox, RegisterDate, RegisterDateTime or
 * RegisterHexData. Most classes only pass their constructor argument on and rely fully on their
 * base for reading, display and CSV output. A few override ShowData to turn the value string into
 * display text: the battery values are scaled or mapped to an indicator, and the two transmitter
 * accelerometer registers are read as signed 16-bit numbers. Those two accelerometer classes also
 * override ReadData and GetCSVLine. They read the reply from Transmitter.Port.tcpMessage through
 * ResponseFactory.ProcessFlashRegisterResponse after QuickCommands.ReadFlashRegisterMemory
 * returns.
 */
using System;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Functional Classes of Persistent Register
    /// Refere RS1166
    /// </summary>
    #region PTRDateTime

    public class PTRDateTime : RegisterDateTime
    {
        /// <summary>
        /// No overrides; date and time handling comes entirely from RegisterDateTime.
        /// </summary>
        public PTRDateTime(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRCount

    /// <summary>
    /// Shown through RegisterTextBox without any override.
    /// </summary>
    public class PTRCount : RegisterTextBox
    {
        public PTRCount(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion
    
    #region PTRCurrentDate

    /// <summary>
    /// Date-only display comes from RegisterDate.
    /// </summary>
    public class PTRCurrentDate : RegisterDate
    {
        public PTRCurrentDate(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRBatteryVoltage

    /// <summary>
    /// Overrides only ShowData; reading and CSV output come from RegisterTextBox. The value must
    /// arrive as a decimal string, since it is parsed with Convert.ToUInt16.
    /// </summary>
    public class PTRBatteryVoltage : RegisterTextBox
    {
        /// <summary>
        /// Multiplier for the raw 16-bit reading, used only when IsRawTransmitterData is true.
        /// </summary>
        double BatteryConversion = 0.006;

        public PTRBatteryVoltage(Object paramArg)
            : base(paramArg)
        {

        }

        /// <summary>
        /// IsRawTransmitterData defaults to true, so a call with three arguments gets the scaled
        /// value, while false shows the number as given.
        /// </summary>
        public override bool ShowData(string paramValue, Int32 noOfBytes, out string errorMessage, Boolean IsRawTransmitterData = true)
        {

            try
            {
                errorMessage = "";
                // Only the exact text "65535" shows N/A, and it does so before any conversion;
                // other spellings of that value go on to parsing.
                if (paramValue == "65535")
                {
                    this.Text = "N/A";
                }
                else
                {
                    if (IsRawTransmitterData)
                    { 
                        // A raw "500" becomes about 3 (500 × 0.006), formatted by Convert.ToString
                        // of the double. Text outside 0 to 65535, or text that is not a number,
                        // throws and reaches the catch.
                        this.Text =  Convert.ToString( Convert.ToUInt16(paramValue)*BatteryConversion);

                    }
                    else
                    {
                        // Non-raw values still pass through Convert.ToUInt16, so they too must be
                        // whole numbers from 0 to 65535.
                        this.Text = Convert.ToString((double)Convert.ToUInt16(paramValue));
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                // On failure the control is cleared rather than left with an old reading, and the
                // exception is also passed to CommLibraryLogger.ErrorDump.
                errorMessage = Ex.Message;
                this.Text = "";
                CommLibraryLogger.ErrorDump(Ex);
                return false;
            }

        }
    }

    #endregion

    #region PTRBatteryVoltageIndicator

    /// <summary>
    /// Overrides only ShowData; the displayed text comes from
    /// QuickCommands.GetBatteryVoltageIndicator.
    /// </summary>
    public class PTRBatteryVoltageIndicator : RegisterTextBox
    {

        public PTRBatteryVoltageIndicator(Object paramArg)
            : base(paramArg)
        {

        }

        public override bool ShowData(string paramValue, Int32 noOfBytes, out string errorMessage, Boolean IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                // Convert.ToByte accepts only 0 to 255. A larger or non-numeric value throws,
                // which clears the control and returns false.
                this.Text = QuickCommands.GetBatteryVoltageIndicator(Convert.ToByte(paramValue));
                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                this.Text = "";
                return false;
            }
        }
    }

    #endregion

    #region PTRSensorFieldCurrent

    /// <summary>
    /// Plain RegisterTextBox display with no overrides.
    /// </summary>
    public class PTRSensorFieldCurrent : RegisterTextBox
    {
        public PTRSensorFieldCurrent(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion
    
    #region PTRReadyForCalibration

    /// <summary>
    /// Choice display comes entirely from RegisterComboBox.
    /// </summary>
    public class PTRReadyForCalibration : RegisterComboBox
    {
        public PTRReadyForCalibration(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion
    
    #region PTRDateofMostRecentSensorGlucoseReading

    /// <summary>
    /// Date and time display from RegisterDateTime, with no overrides.
    /// </summary>
    public class PTRDateofMostRecentSensorGlucoseReading : RegisterDateTime
    {
        public PTRDateofMostRecentSensorGlucoseReading(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRMostRecentSensorGlucoseValue

    /// <summary>
    /// Shown through RegisterTextBox as is.
    /// </summary>
    public class PTRMostRecentSensorGlucoseValue : RegisterTextBox
    {
        public PTRMostRecentSensorGlucoseValue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRSensorIDforMostRecentSensorGlucoseValue

    /// <summary>
    /// Display comes from RegisterSensorIDTextBox, with no overrides.
    /// </summary>
    public class PTRSensorIDforMostRecentSensorGlucoseValue : RegisterSensorIDTextBox
    {
        public PTRSensorIDforMostRecentSensorGlucoseValue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRROMEID

    /// <summary>
    /// Hex display from RegisterHexData; nothing is overridden.
    /// </summary>
    public class PTRROMEID : RegisterHexData
    {
        public PTRROMEID(Object paramArg)
            : base(paramArg)
        {
        }
    }

    #endregion

    #region PTRASICUID1

    /// <summary>
    /// Hex display from RegisterHexData, with no overrides.
    /// </summary>
    public class PTRASICUID1 : RegisterHexData
    {
        public PTRASICUID1(Object paramArg)
            : base(paramArg)
        {
        }
    }

    #endregion

    #region PTRASICUID2

    /// <summary>
    /// Hex display from RegisterHexData, with no overrides.
    /// </summary>
    public class PTRASICUID2 : RegisterHexData
    {
        public PTRASICUID2(Object paramArg)
            : base(paramArg)
        {
        }
    }

    #endregion

    #region PTRRawDataValue1FromSensor

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRRawDataValue1FromSensor : RegisterTextBox
    {
        public PTRRawDataValue1FromSensor(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRRawDataValueFromSensor

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRRawDataValueFromSensor : RegisterTextBox
    {
        public PTRRawDataValueFromSensor(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRTransmitterAccelerometerValue

    /// <summary>
    /// Overrides ShowData, ReadData and GetCSVLine, so every path that fills this control goes
    /// through the signed 16-bit handling below.
    /// </summary>
    public class PTRTransmitterAccelerometerValue : RegisterTextBox
    {
        public PTRTransmitterAccelerometerValue(Object paramArg)
            : base(paramArg)
        {

        }
        /// <summary>
        /// Empty text and "65535" both show N/A, so a -1 never reaches GetAccelerometer. On an
        /// exception Text is left unchanged rather than cleared, unlike the battery classes.
        /// </summary>
        public override bool ShowData(string paramValue, Int32 noOfBytes, out string errorMessage, Boolean IsRawTransmitterData = true)
        {
            short shortValue = 0;
            try
            {
                errorMessage = "";
                if (paramValue == "" || paramValue == "65535")
                {
                    this.Text = "N/A";
                }
                else
                { 
                    // Parsed as UInt16 and then cast, which wraps in unchecked code, so raw values
                    // with the top bit set become negative readings.
                    shortValue = (Int16)Convert.ToUInt16(paramValue);
                    // BitConverter.GetBytes gives the two bytes in the machine's byte order. For
                    // "65534", the value -2 is passed as two bytes to
                    // CommonSensorGlucose.GetAccelerometer for formatting.
                    this.Text = CommonSensorGlucose.GetAccelerometer(BitConverter.GetBytes(shortValue));
                }
                return true;
            }
            catch (Exception Ex)
            {
                errorMessage = Ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Unlike the log registers, the value comes from
        /// ResponseFactory.ProcessFlashRegisterResponse as a string and goes straight to ShowData,
        /// with no hex parse and no 0xFFFFFF mapping.
        /// </summary>
        public override bool ReadData(string regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    String responseValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    if (!ShowData(responseValue, noOfBytes, out errorMessage))
                        return false;
                    
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Row layout is "0x" and the raw bytes, a comma, then the value. Unlike the log registers,
        /// a failed read or conversion puts the error text in the second column.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Offset 4 for 1-, 2- and 4-byte reads, otherwise offset 6; the bytes are taken
                // before the status is checked.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    String responseValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes); 

                    // On a conversion error the error text fills the value column and the method
                    // returns false.
                    if (!ShowData(responseValue, noOfBytes, out errorMessage))
                    {
                        CSV += errorMessage;
                        return false;
                    }
                    
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (Exception Ex)
            {
                // An exception, including GetRange on a short message body, returns false with CSV
                // holding only what had been appended.
                errorMessage = Ex.Message;
                return false;
            }
        }
    }

    #endregion

    #region PTRGlucoseSimulationValue

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRGlucoseSimulationValue : RegisterTextBox
    {
        public PTRGlucoseSimulationValue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRReaderAccelerometerYvalue

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRReaderAccelerometerYvalue : RegisterTextBox
    {
        public PTRReaderAccelerometerYvalue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRReaderAccelerometerZvalue

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRReaderAccelerometerZvalue : RegisterTextBox
    {
        public PTRReaderAccelerometerZvalue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion
    
    #region PTRTransmitterAccelerometerTemperature

    /// <summary>
    /// Overrides ShowData, ReadData and GetCSVLine, following the same flow as
    /// PTRTransmitterAccelerometerValue but showing the number itself.
    /// </summary>
    public class PTRTransmitterAccelerometerTemperature : RegisterTextBox
    {
        public PTRTransmitterAccelerometerTemperature(Object paramArg)
            : base(paramArg)
        {

        }
        /// <summary>
        /// Shows the register as a signed 16-bit integer with no scaling: "65526" becomes -10 and
        /// "100" stays 100. Empty text and "65535" show N/A, and a failed conversion returns false
        /// and leaves Text unchanged.
        /// </summary>
        public override bool ShowData(string paramValue, Int32 noOfBytes, out string errorMessage, Boolean IsRawTransmitterData = true)
        {
            short shortValue = 0;
            try
            {
                errorMessage = "";
                if (paramValue == "" || paramValue == "65535")
                {
                    this.Text = "N/A";
                }
                else
                {
                    UInt16 Temp = Convert.ToUInt16(paramValue);
                    // The unchecked cast keeps the bit pattern, so the values 32768 to 65534 come
                    // out negative.
                    shortValue = (Int16)Temp;
                    this.Text = Convert.ToString(shortValue);
                }
                return true;
            }
            catch (Exception Ex)
            {
                errorMessage = Ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Same steps as the accelerometer ReadData: read, fetch the processed string, then
        /// ShowData.
        /// </summary>
        public override bool ReadData(string regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    String responseValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    if (!ShowData(responseValue, noOfBytes, out errorMessage))
                        return false;

                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    String responseValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    // The ShowData result is not checked here. If conversion fails, the value
                    // column gets whatever Text held before, the method still returns true, and
                    // the reason is left in errorMessage.
                    ShowData(responseValue, noOfBytes, out errorMessage);

                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (Exception Ex)
            {
                errorMessage = Ex.Message;
                return false;
            }
        }
    }

    #endregion
    
    #region PTRSensorGlucoseTrendValue

    /// <summary>
    /// Plain RegisterTextBox display.
    /// </summary>
    public class PTRSensorGlucoseTrendValue : RegisterTextBox
    {
        public PTRSensorGlucoseTrendValue(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion
    
    #region PTRSensorGlucoseTrendDirection

    /// <summary>
    /// Shown as text through RegisterTextBox with no conversion of its own.
    /// </summary>
    public class PTRSensorGlucoseTrendDirection : RegisterTextBox
    {
        public PTRSensorGlucoseTrendDirection(Object paramArg)
            : base(paramArg)
        {

        }
    }

    #endregion

    #region PTRGlucoseLevelAlarmFlags

    /// <summary>
    /// Display comes from RegisterComboBox.
    /// </summary>
    public class PTRGlucoseLevelAlarmFlags : RegisterComboBox
    {
        public PTRGlucoseLevelAlarmFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRGlucoseLevelAlertFlags

    /// <summary>
    /// Display comes from RegisterComboBox.
    /// </summary>
    public class PTRGlucoseLevelAlertFlags : RegisterComboBox
    {
        public PTRGlucoseLevelAlertFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRRateAlertFlags

    /// <summary>
    /// Flag display comes from RegisterCheckedListBox; this class and the flag classes after it add
    /// nothing beyond the constructor.
    /// </summary>
    public class PTRRateAlertFlags : RegisterCheckedListBox
    {
        public PTRRateAlertFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRPredictiveAlertFlags

    public class PTRPredictiveAlertFlags : RegisterCheckedListBox
    {
        public PTRPredictiveAlertFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRSensorHardwareStatusFlags

    /// <summary>
    /// Flag display from RegisterCheckedListBox.
    /// </summary>
    public class PTRSensorHardwareStatusFlags : RegisterCheckedListBox
    {
        public PTRSensorHardwareStatusFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRSensorReadFlags

    public class PTRSensorReadFlags : RegisterCheckedListBox
    {
        public PTRSensorReadFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRSensorReplacementStatusFlags

    /// <summary>
    /// Flag display from RegisterCheckedListBox.
    /// </summary>
    public class PTRSensorReplacementStatusFlags : RegisterCheckedListBox
    {
        public PTRSensorReplacementStatusFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRSensorCalibrationStatusFlags

    public class PTRSensorCalibrationStatusFlags : RegisterCheckedListBox
    {
        public PTRSensorCalibrationStatusFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRTransmitterStatusFlags

    /// <summary>
    /// Flag display from RegisterCheckedListBox.
    /// </summary>
    public class PTRTransmitterStatusFlags : RegisterCheckedListBox
    {
        public PTRTransmitterStatusFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion

    #region PTRTransmitterBatteryAlertFlags

    public class PTRTransmitterBatteryAlertFlags : RegisterCheckedListBox
    {
        public PTRTransmitterBatteryAlertFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion


    #region PTRSnoozeStatusFlags

    /// <summary>
    /// Flag display from RegisterCheckedListBox, with no overrides.
    /// </summary>
    public class PTRSnoozeStatusFlags : RegisterCheckedListBox
    {
        public PTRSnoozeStatusFlags(Object paramArg)
            : base(paramArg) { }
    }

    #endregion
}
