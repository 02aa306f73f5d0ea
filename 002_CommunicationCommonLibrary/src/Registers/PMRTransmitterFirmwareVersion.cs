/*
 * Reads and exports one ASCII register in transmitter flash and writes the control's Text back to
 * it. The read, CSV and Text-based write paths send a command through QuickCommands, check its
 * ResponseStatus, and then take the reply from the shared Port.tcpMessage, so that message must
 * still hold this command's reply. Read values pass through ShowData into Text, which the first
 * WriteData overload later pads and sends. Exceptions raised inside the try blocks are reported as
 * false with errorMessage set.
 */
using CommunicationCommonLibrary.Command;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterFirmwareVersion : RegisterAscii
    {
        public PMRTransmitterFirmwareVersion(object paramArg)
            : base(paramArg)
        {
        }

        /// <summary>
        /// Puts paramValue into Text unchanged; unlike a plain assignment, any exception from
        /// setting Text is caught and returned as false with its message.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {   
            try
            {
                errorMessage = "";
                this.Text = paramValue;
                return true;
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads noOfBytes at regAddress and shows the result, returning whatever ShowData reports,
        /// or false with a reader error for a non-OK status.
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
                    // The reply text becomes a UInt32 and then four bytes in machine order before
                    // ASCII conversion; on a little-endian machine 16706 (0x4142) yields 0x42,
                    // 0x41, 0x00, 0x00. A non-numeric or too-large value throws into the catch,
                    // and only those four bytes are converted regardless of noOfBytes.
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
                // Text is NUL-padded on the right to noOfBytes before conversion, so "3.4" with
                // noOfBytes 5 gains two NULs; a longer Text is sent as it is.
                ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    string register = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    // Passing true asks GetReaderErrorMessage for the write form of the error
                    // text.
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

        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                return true;
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the raw reply as 0x-prefixed hex, a comma, and then the register text on success
        /// or the reader error message on failure.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // The hex slice starts at index 4 of messageBody for sizes 1, 2 and 4, and at
                // index 6 otherwise; it is taken before the status check, and a body too short for
                // the range throws into the catch.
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

                    // ShowData's outcome is not checked; CSV gets whatever Text holds after the
                    // call.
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
                // On an exception, CSV keeps any hex already appended and errorMessage carries the
                // exception text.
                errorMessage = exp.Message;
                return false;
            }
        }

    }

}
