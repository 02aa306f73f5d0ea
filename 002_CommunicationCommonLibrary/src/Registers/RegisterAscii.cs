/*
 * Shows a flash register as plain text in a WinForms text box, and reads and writes that register
 * on the reader. ReadData and GetCSVLine send a read through QuickCommands, decode the reply left
 * in Connection.Transmitter.Port.tcpMessage with ResponseFactory, and pass the result to ShowData.
 * The WriteData overloads turn text into bytes and send a write. Every method reads the shared
 * tcpMessage right after its own command, so each reply must be processed before another command
 * goes out on the port. Failures come back as false with errorMessage set, not as exceptions.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterAscii : TextBox, IRegisterControl
    {
        #region Constructor

        public RegisterAscii(object paramArg)
        {
            TextAlign = HorizontalAlignment.Left;
            Dock = DockStyle.Fill;
        }
        #endregion

        #region IRegisterControl Members

        /// <summary>
        /// Accepts any text; neither its length nor its content is checked here.
        /// </summary>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Puts the decoded value straight into Text; noOfBytes and IsRawTransmitterData do not
        /// change what is shown.
        /// </summary>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                this.Text = paramValue;
                return true;
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus cmdStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    // Surrounding whitespace is trimmed before display, so both the box and any
                    // CSV cell built from Text show the value without it.
                    if (!this.ShowData(regValue.Trim(), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, false);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The text is padded with '\0' up to noOfBytes before conversion, so "AB" for a
                // four-byte register is sent as 'A', 'B', 0, 0. PadRight never shortens, so text
                // longer than noOfBytes is passed on at full length.
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    // The true flag asks Helper for the write form of the reader error message;
                    // the read paths pass false.
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, true);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Works like the other overload but writes paramValue instead of the box text, so the
        /// display is left unchanged.
        /// </summary>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, true);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Builds one CSV line: "0x" plus the raw register bytes as hex, a comma, then the decoded
        /// text or the reader error. If an exception is thrown, CSV keeps whatever was appended
        /// before it and errorMessage holds the exception text.
        /// </summary>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus cmdStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            string regHex = "";

            try
            {
                cmdStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // The raw bytes are copied from the reply body starting at offset 4 for 1-, 2- and
                // 4-byte registers, and at offset 6 for any other size.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    // ShowData updates the box first, so the cell uses the same trimmed text the
                    // user sees.
                    ShowData(regValue.Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, false);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

    }
}
