/*
 * Reads, writes and exports a text register over flash-register commands. ReadData fetches the
 * register, decodes the reported number into text and shows it through ShowData; WriteData sends
 * the control's Text padded with NUL characters; GetCSVLine repeats the read and builds a
 * raw-plus-text line. Device replies are taken from the shared Transmitter.Port.tcpMessage after
 * each command, and failures come back as false plus errorMessage instead of exceptions.
 * PMRTransmitterFirmwareVersionExtension derives from this class and inherits the behaviour
 * unchanged.
 */
using System;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Command;
using System.Windows.Forms;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterFirmwareVersion : RegisterAscii
    {
        public PMRTransmitterFirmwareVersion(Object paramArg)
            : base(paramArg)
        {
        }

        /// <summary>
        /// Copies the text into the control unchanged; the catch turns a failing Text setter into
        /// errorMessage.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                this.Text = paramValue;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Success needs both a SUCCESS status and ShowData accepting the decoded text; other
        /// statuses get a reader message with the flag false.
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
                    string value = (ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes));
                    // Convert.ToUInt32 parses the processed reply as a decimal number, and only
                    // its four BitConverter bytes are turned into text, whatever noOfBytes asks
                    // for; e.g. 0x01020304 yields bytes 4, 3, 2, 1 on a little-endian host.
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

        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;
                // NUL padding brings Text up to noOfBytes characters, e.g. "1.0" with 4 becomes
                // "1.0\0"; text that is already longer is sent as is.
                returnCode = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, (char)0)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (returnCode == ResponseStatus.SUCCESS)
                {
                    // The processed reply is discarded; the status alone decides the result.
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

        public override bool WriteData(String paramValue, String regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds "0x&lt;raw bytes&gt;,&lt;text&gt;"; a failed status puts the reader message in
        /// the text column, and an exception leaves CSV with what was appended so far.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out String CSV, out string errorMessage)
        {
            ResponseStatus returnCode = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";

            try
            {
                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // The raw bytes start at offset 4 of messageBody for 1-, 2- or 4-byte registers
                // and at offset 6 for any other size.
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
                    // The result of ShowData is not checked; the second column comes from Text
                    // afterwards.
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
