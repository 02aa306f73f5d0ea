/*
 * Binds a time picker to a two-byte register that holds the preferred evening calibration time,
 * with 65535 meaning no time is set. ReadData reads the register, takes the value from the reply
 * in Port.tcpMessage, and passes either the "65535" marker or the converted display time to the
 * inherited ShowData. WriteData routes a blank field through the base class. Otherwise it packs
 * the picker's time into a TimeField and writes its bytes.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using System;
using System.Text;
using System.Windows.Forms;


namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Preferred evening calibration time.
    /// </summary>
    public class PSRPreferredEveningCalibrationTime : RegisterTime
    {
        /// <summary>
        /// Initializes a new instance of the PSRPreferredEveningCalibrationTime class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRPreferredEveningCalibrationTime(object paramArg) : base(paramArg)
        { }

        /// <summary>
        /// read data.
        /// </summary>
        /// <param name="regAddress">register address</param>
        /// <param name="noOfBytes">bytes length.</param>
        /// <param name="errorMessage">error</param>
        /// <returns>status</returns>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    // The reply is parsed as a two-byte value from the shared Port.tcpMessage
                    // right after the read.
                    ReadTwoByteSerialFlashRegisterResponse readSensorFlashResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    String buffer = String.Empty;
                   
                    // 65535, the largest two-byte value, is passed to ShowData as the literal text
                    // "65535" instead of being converted to a time.
                    if (readSensorFlashResponse.RegValue == 65535)
                    {
                        buffer = "65535";
                    }
                    else
                    {
                        // Any other value is converted by DateUtil.SensorTimeToDisplayTime into
                        // display text for ShowData.
                        buffer = DateUtil.SensorTimeToDisplayTime(readSensorFlashResponse.RegValue,false);
                    }

                    if (!ShowData(buffer, noOfBytes, out errorMessage))
                    { return false; }

                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception blanks the picker with the single-space custom format, so the next
                // WriteData takes the 65535 path.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// write data.
        /// </summary>
        /// <param name="regAddress">register address</param>
        /// <param name="noOfBytes">number of bytes</param>
        /// <param name="errorMessage">error</param>
        /// <returns>status</returns>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            // A blank field keeps the 65535 marker, written by RegisterTime.
            if (CustomFormat == " ") return base.WriteData("65535", regAddress, noOfBytes, out errorMessage);
            ResponseStatus resp;
            TimeField timeField;
            try
            {
                // Value is formatted as a 24-hour "HH:mm:ss" string, so 7:30 PM becomes
                // "19:30:00". TimeField turns that text into the bytes that are written.
                timeField = new TimeField(Value.ToString("HH:mm:ss"), CommandFieldType.TimeField);
                resp = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (resp == ResponseStatus.SUCCESS)
                {
                    // The reply to the write is processed, but its text is not used.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Unlike ReadData, this method rethrows an exception to the caller instead of
                // returning it through errorMessage.
                throw ex;
            }
        }
    }
}
