/*
 * Shows a flash register as a hexadecimal number in a WinForms text box, and reads and writes that
 * register on the reader. The reader's decoded value arrives as a base-10 string, which ShowData
 * formats as "0x" plus zero-padded hex digits sized by the byte count. The WriteData overloads
 * parse such hex text back into a number and send its decimal string through Helper.ToByteArray.
 * ReadData and GetCSVLine each send a read and decode the reply from the shared
 * Connection.Transmitter.Port.tcpMessage. Errors come back as false with errorMessage set.
 */
using System;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterHexTextBox : TextBox, IRegisterControl
    {
        #region Constructor

        public RegisterHexTextBox(object paramArg)
        {
            TextAlign = HorizontalAlignment.Left;
            Dock = DockStyle.Fill;
        }
        #endregion

        #region IRegisterControl Members
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";

                // An empty or null value is put into Text unchanged instead of being converted,
                // which would throw.
                if (paramValue != "" && paramValue != null)
                {
                    // Convert the string into a number. We are expecting this number to be a base 10 number.
                    UInt32 number = Convert.ToUInt32(paramValue);

                    // Based on the amount of bytes display the number in hex with the right amount of bytes. 
                    switch (noOfBytes)
                    {
                        case 2:
                            // The displayed digits are the number formatted as hex, most significant
                            // digit first, padded to two hex characters per byte.
                            // For a value of 1, this gives 0001.
                            this.Text = "0x" + number.ToString("X4");  // Two bytes. 
                            break;
                        case 3:
                            // For example, 255 in a three-byte register shows as 0x0000FF.
                            this.Text = "0x" + number.ToString("X6");   // Three bytes
                            break;
                        // Any other count, including 1 and 4, uses eight digits, so 255 read from
                        // a one-byte register shows as 0x000000FF.
                        default:
                            this.Text = "0x" + number.ToString("X8");
                            break;                        
                    }
                }
                else
                {
                    this.Text = paramValue;
                }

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
                    // The decoded value is passed on untrimmed; Convert.ToUInt32 in ShowData
                    // accepts leading and trailing whitespace.
                    if (!this.ShowData(regValue, noOfBytes, out errorMessage))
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
                // Every "0x" is removed from the text, the rest is parsed as hex, and the result
                // is sent as a decimal string, so "0x00FF" becomes 255 and then "255". Text that
                // is not valid hex, or is larger than 32 bits, throws and is returned in
                // errorMessage.
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(UInt32.Parse(this.Text.Replace("0x", ""), NumberStyles.HexNumber).ToString(), noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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


        /// <summary>
        /// Applies the same conversion as the other overload to paramValue; the box text is left
        /// unchanged.
        /// </summary>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(UInt32.Parse(paramValue.Replace("0x", ""), NumberStyles.HexNumber).ToString(), noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
        /// Appends "0x" plus the raw bytes as hex and a comma, then the formatted value from Text
        /// or the reader error. The raw bytes start at offset 4 of the reply body for 1-, 2- and
        /// 4-byte registers, and at offset 6 otherwise.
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
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    // ShowData fills Text first, so the cell carries the same hex form the box
                    // displays.
                    ShowData(regValue, noOfBytes, out errorMessage);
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
