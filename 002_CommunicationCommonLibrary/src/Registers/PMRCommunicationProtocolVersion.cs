/*
 * Reads, writes and exports one ASCII register held in flash memory on the transmitter. Each
 * method sends a command through QuickCommands, checks the ResponseStatus it returns, and then
 * reads the reply from the shared Port.tcpMessage, so that message must still hold this command's
 * reply when it is read. Reads turn the reply into text and pass it through ShowData into the
 * control's Text, and the first WriteData overload pads that same Text and sends it back.
 * Exceptions raised inside the try blocks are caught and reported as false with errorMessage set
 * to the exception text.
 */
using CommunicationCommonLibrary.Command;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRCommunicationProtocolVersion: RegisterAscii
    {
        public PMRCommunicationProtocolVersion(object paramArg) : base(paramArg)
        {
        }

        /// <summary>
        /// Puts paramValue straight into Text with no parsing, length or range check, so any string
        /// is accepted and true is returned.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }

        /// <summary>
        /// Reads noOfBytes at regAddress and displays the result as text; a non-OK status yields
        /// false with errorMessage taken from GetReaderErrorMessage.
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
                    // The reply text is parsed as a decimal UInt32 and split into four bytes in
                    // the machine's byte order before ASCII conversion; for example 16706 is
                    // 0x4142 and gives bytes 0x42, 0x41, 0x00, 0x00 on a little-endian machine.
                    // BitConverter always yields four bytes here, whatever noOfBytes is, and
                    // non-numeric or out-of-range text makes Convert throw into the catch below.
                    register = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(register)));

                    // Trim removes leading and trailing whitespace before display; the result of
                    // ShowData decides the return value.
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

        /// <summary>
        /// Sends the control's current Text to the register. PadRight extends it with NUL
        /// characters up to noOfBytes, so "V1" with noOfBytes 4 becomes V1 plus two NULs, while a
        /// Text already longer than noOfBytes is passed on unshortened.
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    // Passing true to GetReaderErrorMessage gives the write-specific error text,
                    // unlike the read paths, which call it with the status alone.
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
        /// Same write sequence as the overload above, but the bytes come from paramValue, so a
        /// value can be written without changing what the control shows.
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
        /// Builds one CSV fragment: the raw reply bytes as 0x-prefixed hex, a comma, then either
        /// the displayed text on success or the error message on failure.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Raw bytes are copied from messageBody starting at index 4 when noOfBytes is 1, 2
                // or 4, and at index 6 for any other size. This runs before the status check, and
                // GetRange throws if the body is shorter than the requested range, which the catch
                // reports.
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

                    // Whatever ShowData returns is not checked here; CSV simply takes the Text
                    // value left after the call.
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
                // On an exception, CSV keeps any hex already appended and errorMessage holds the
                // exception text.
                errorMessage = exp.Message;
                return false;
            }
        }
    }
}
