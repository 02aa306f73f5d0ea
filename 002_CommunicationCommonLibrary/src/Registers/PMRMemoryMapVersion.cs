/*
 * Reads, writes and exports one ASCII register in transmitter flash, with the control's Text
 * holding the value in between. Reads and CSV export send a flash read through QuickCommands, then
 * take the reply from the shared Port.tcpMessage, so that message must still hold this reply when
 * parsed. The first WriteData overload sends the padded Text, and the second sends a
 * caller-supplied string instead. Exceptions inside the try blocks are caught, turned into a false
 * result and copied into errorMessage.
 */
using CommunicationCommonLibrary.Command;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMemoryMapVersion : RegisterAscii
    {
        public PMRMemoryMapVersion(object paramArg)
            : base(paramArg)
        {
        }

        /// <summary>
        /// Assigns paramValue to Text as it is; nothing is parsed or range-checked, so the call
        /// always reports success.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }

        /// <summary>
        /// Fetches noOfBytes from regAddress and shows them as text, returning ShowData's result on
        /// success or false with a reader error message otherwise.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // The parsed reply is converted to a UInt32 and then to four bytes in machine
                    // byte order for ASCII conversion; on a little-endian machine 16706 (0x4142)
                    // becomes 0x42, 0x41, 0x00, 0x00. Text that is not a decimal number in UInt32
                    // range throws, and the catch reports it.
                    register = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(register)));

                    if (!ShowData(register.Trim(), noOfBytes, out errorMessage))
                        return false;
                    else
                        return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status);
                }
                return false;
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return false;
            }
        }

        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Text is padded on the right with NUL characters to noOfBytes before conversion;
                // for noOfBytes 6, "2.1" becomes 2.1 followed by three NULs, and a Text longer
                // than noOfBytes is sent unshortened.
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);

                    return true;
                }
                else
                {
                    // The true argument selects the write-specific wording of the reader error.
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
                }

                return false;
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes paramValue rather than Text, using the same NUL padding, so the control's display
        /// is left untouched.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);

                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
                }

                return false;
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Produces a CSV fragment of the form 0x followed by the hex of the raw bytes, a comma,
        /// and then the register text or the error message.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Sizes 1, 2 and 4 take their raw bytes from messageBody at index 4, and every
                // other size from index 6; the slice is taken before status is checked, and a body
                // too short for the range makes GetRange throw into the catch.
                switch ((noOfBytes))
                {
                    case 1:
                    case 2:
                    case 4:
                        CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                        break;

                    default:
                        CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                        break;
                }

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    register = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(register)));

                    // The return value of ShowData is not examined; Text after the call is
                    // appended as is.
                    ShowData(register.Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;

                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status);
                    CSV += errorMessage;
                }
                return false;
            }
            catch (Exception exp)
            {
                // Any hex already added stays in CSV when an exception ends the method.
                errorMessage = exp.Message;
                return false;
            }
        }

    }
}
