/*
 * Handles a flash register as ASCII text through QuickCommands, reading each reply from the shared
 * Port.tcpMessage. Because the port keeps only the latest message, the reply must be processed
 * right after each command. A read yields a number string, which becomes a UInt32, then its four
 * bytes, then text stored by ShowData in Text. A write sends text padded with NUL to noOfBytes.
 * Failures return false with errorMessage set rather than throwing.
 */
using CommunicationCommonLibrary.Util;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using System;
using System.Text;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRLogVersion : RegisterAscii
    {
        public PMRLogVersion(object paramArg) : base(paramArg) { }

        /// <summary>
        /// Copies paramValue into Text unchecked and returns true, so it cannot fail and ignores
        /// its other parameters.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }

        /// <summary>
        /// Returns false with the reader's error text for any non-OK status.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // A reply that is not a valid UInt32 makes Convert throw, and the catch
                    // reports it. Otherwise GetBytes gives four bytes in machine order, for
                    // example 16961 gives 41 42 00 00 on a little-endian machine, which
                    // BytesToASCII turns into text.
                    paramValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(paramValue)));
                    if (!ShowData(paramValue.Trim(), noOfBytes, out errorMessage))
                        return false;
                    else
                        return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status);
                    return false;
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes Text padded with NUL to noOfBytes, so "L3" with 4 bytes is sent as L, 3, NUL,
        /// NUL. A null Text throws and is returned as false.
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.OK)
                {
                    string logText = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
                    return false;
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Same as the other overload but takes the text from paramValue, leaving Text as it was.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.OK)
                {
                    string logText = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
                    return false;
                }
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns "0x", the raw bytes and a comma, then the decoded text or the error message.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            string paramValue = "";
            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // The raw bytes are copied before status is checked. Offset 4 is used for 1, 2 or
                // 4 bytes and offset 6 for other sizes; a short body makes GetRange throw.
                if ((noOfBytes == 1) || (noOfBytes == 2) || (noOfBytes == 4))
                    CSV += ("0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",");
                else
                    CSV += ("0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",");

                if (status == ResponseStatus.OK)
                {
                    paramValue = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    paramValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(paramValue)));
                    // Its result is ignored because ShowData here always returns true.
                    ShowData(paramValue.Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Whatever CSV held when the exception occurred is kept.
                errorMessage = exc.Message;
                return false;
            }
        }
    }
}
