/*
 * Reads and writes a time-of-day register through the flash register commands and shows it in a
 * time picker. ReadData sends a read command, builds a two-byte response from the message last
 * received on Transmitter.Port, turns the raw value into display text with
 * DateUtil.SensorTimeToDisplayTime, and hands that text to ShowData. WriteData encodes the
 * picker's Value as an HH:mm:ss TimeField and writes it, or hands the 65535 marker to the base
 * class when the picker is blank. Each method parses Transmitter.Port.tcpMessage only after its
 * own command has returned OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Daytime Start
    /// </summary>
    public class GARDaytimeStart : RegisterTime
    {
        #region Constructor
        public GARDaytimeStart(Object paramArg)
            : base(paramArg)
        {

        }

        #endregion
        #region ReadWriteRegisterHelper Methods

        /// <summary>
        /// Returns true only when the reader answers OK and ShowData accepts the text. A non-OK
        /// status gives a reader error message, and any exception blanks the picker and returns the
        /// exception's message.
        /// </summary>
        public override bool ReadData(String regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (resp == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse respTR = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    string strVal = string.Empty;
                    // 65535 skips the time conversion and reaches ShowData as the literal text, so
                    // the unset marker is never turned into a clock time.
                    if (respTR.RegValue == 65535)
                    {
                        strVal = "65535";
                    }
                    else
                    {
                        strVal = DateUtil.SensorTimeToDisplayTime(respTR.RegValue, false, null);
                    }

                    // When ShowData returns false, errorMessage keeps whatever ShowData set in it.
                    if (!ShowData(strVal, noOfBytes, out errorMessage, true))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A custom format of one space makes the picker show nothing, so a failed read
                // leaves an empty field and not a stale time. WriteData then treats that field as
                // blank.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the picker's time, or the 65535 marker when the field is blank.
        /// </summary>
        public override bool WriteData(String regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            // A blank field keeps the 65535 marker, written by RegisterTime.
            if (CustomFormat == " ") return base.WriteData("65535", regAddress, noOfBytes, out errorMessage);
            try
            {
                ResponseStatus resp;                
                // Seconds are included, so a picker at 7:30 PM gives the text 19:30:00.
                TimeField timeField = new TimeField(Value.ToString("HH:mm:ss"), CommandFieldType.TimeField);
                resp = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (resp == ResponseStatus.OK)
                {
                    // Success was already decided by the status above; this only parses the reply
                    // for the given byte count.
                    String respMessage = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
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
                throw ex;
            }
        }

        #endregion
    }
}
