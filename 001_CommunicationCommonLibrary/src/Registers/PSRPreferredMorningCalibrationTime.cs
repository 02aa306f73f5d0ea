/*
 * Binds a time picker to a two-byte register that holds the preferred morning calibration time,
 * with 65535 marking an unset time. ReadData reads the register, parses the reply in
 * Port.tcpMessage, and hands ShowData either the text "65535" or a display time built by DateUtil.
 * WriteData sends the blank case through RegisterTime's own write. Otherwise it encodes Value
 * through a TimeField and writes those bytes to flash.
 */
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Connection;
using System;
using System.Text;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Preferred morning calibration time.
    /// </summary>
    public class PSRPreferredMorningCalibrationTime : RegisterTime
    {
        /// <summary>
        /// Initializes a new instance of the PSRPreferredMorningCalibrationTime class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRPreferredMorningCalibrationTime(object paramArg) : base(paramArg)
        { }

        /// <summary>
        /// read data.
        /// </summary>
        /// <param name="regAddress">register address</param>
        /// <param name="noOfBytes">bytes.</param>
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
                    // The two-byte value is read from the shared Port.tcpMessage immediately after
                    // the read call.
                    ReadTwoByteSerialFlashRegisterResponse readSensorFlashResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    String buffer = String.Empty;
                    
                    // The unset marker is not converted. ShowData receives the same "65535" text
                    // that the write path sends for a blank field.
                    if (readSensorFlashResponse.RegValue == 65535)
                    {
                        buffer = "65535";
                    }
                    else
                    {
                        // Other values become display time text through
                        // DateUtil.SensorTimeToDisplayTime.
                        buffer = DateUtil.SensorTimeToDisplayTime(readSensorFlashResponse.RegValue,false);
                    }

                    if (!ShowData(buffer , noOfBytes, out errorMessage))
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
                // Any failure while reading or parsing leaves the picker blank, and a later
                // WriteData then writes the 65535 marker.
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
        /// <param name="noOfBytes">bytes.</param>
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
                // The time part of Value is formatted as 24-hour "HH:mm:ss", so 6:05 AM gives
                // "06:05:00". TimeField encodes that text for the write.
                timeField = new TimeField(Value.ToString("HH:mm:ss"), CommandFieldType.TimeField);
                resp = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                
                if (resp == ResponseStatus.SUCCESS)
                {
                    // The reply text from the write is processed but not used. The result depends
                    // only on resp.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    // Write paths pass true to GetReaderErrorMessage.
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception here reaches the caller, whereas ReadData reports exceptions
                // through errorMessage.
                throw ex;
            }
        }
    }
}
