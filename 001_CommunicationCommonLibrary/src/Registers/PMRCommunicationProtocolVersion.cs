/*
 * Shows and edits a register whose value is text, using flash-register read and write commands.
 * ReadData fetches the register, turns the reported number into text and hands it to ShowData,
 * which puts it in Text. WriteData sends Text, or a given string, padded with NUL characters, and
 * GetCSVLine repeats the read to build a line of raw bytes and decoded text. Every path takes the
 * device's answer from the shared Transmitter.Port.tcpMessage after the command, and reports
 * failure as false plus errorMessage rather than by throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRCommunicationProtocolVersion : RegisterAscii
    {
        public PMRCommunicationProtocolVersion(Object paramArg)
            : base(paramArg)
        {
        }
        /// <summary>
        /// Takes the text as given, without checks, so it cannot fail; IsRawTransmitterData and
        /// noOfBytes make no difference here.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }

        /// <summary>
        /// Returns true only when the read succeeds and ShowData accepts the text; a non-success
        /// status gets a reader message, and any exception becomes errorMessage instead of
        /// escaping.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;
                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (returnCode == ResponseStatus.SUCCESS)
                {
                    // The reply is not returned by the command call; it is taken from
                    // Transmitter.Port.tcpMessage after the read.
                    string value = (ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes));
                    // Convert.ToUInt32 parses the processed reply as a decimal number, and the
                    // text is built from its four BitConverter bytes only, whatever noOfBytes is;
                    // e.g. "16909060" is 0x01020304, giving bytes 4, 3, 2, 1 on a little-endian
                    // host. A non-numeric or too large reply throws and ends in the catch.
                    value = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(value)));
                    if (!ShowData(value.Trim(), noOfBytes, out errorMessage))
                        return false;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the control's Text; failure statuses map through GetReaderErrorMessage with true,
        /// where the read path passes false.
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;

                // PadRight fills with NUL up to noOfBytes characters, e.g. "AB" with 4 becomes
                // "AB\0\0"; a string that is already longer is not shortened.
                returnCode = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, (char)0)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (returnCode == ResponseStatus.SUCCESS)
                {
                    // The reply goes through ProcessFlashRegisterResponse but its result is
                    // discarded; the status alone decides success.
                    ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same steps as the Text-based WriteData but with paramValue, so the control itself is not
        /// updated.
        /// </summary>
        public override bool WriteData(String paramValue, String regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;

                returnCode = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, (char)0)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (returnCode == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Produces "0x&lt;raw bytes&gt;,&lt;text&gt;" in CSV. The raw column is appended before
        /// the status is checked; on a non-success status the reader message follows the comma, and
        /// on an exception CSV keeps whatever was appended so far.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out String CSV, out string errorMessage)
        {
            ResponseStatus returnCode = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";

            try
            {
                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Sizes of 1, 2 or 4 bytes take the raw bytes from offset 4 of messageBody, any
                // other size from offset 6; GetRange throws if the body is too short, which ends
                // in the catch.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (returnCode == ResponseStatus.SUCCESS)
                {
                    string value = (ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes));
                    value = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(value)));
                    // ShowData's result is ignored; the text column is read back from Text after
                    // it runs.
                    ShowData(value.Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, false);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
