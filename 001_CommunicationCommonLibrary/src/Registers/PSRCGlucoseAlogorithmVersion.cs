/*
 * Handles a text register over flash-register commands: ReadData decodes the reported number into
 * text for ShowData, which writes it to Text; both WriteData overloads send a string padded with
 * NUL characters to the register size; GetCSVLine reads again and emits raw bytes and decoded
 * text. Each step takes the device reply from the shared Transmitter.Port.tcpMessage after the
 * command, and errors are returned as false with errorMessage set rather than thrown.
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
    public class PSRCGlucoseAlogorithmVersion : RegisterAscii
    {
        public PSRCGlucoseAlogorithmVersion(Object paramArg)
            : base(paramArg)
        {
        }
        /// <summary>
        /// No validation or conversion: the text given becomes Text and the call always reports
        /// success.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }

        /// <summary>
        /// A SUCCESS status leads to decoding and display, where a false ShowData also fails the
        /// read; any other status is turned into a message by GetReaderErrorMessage with false.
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
                    // The reply is parsed by Convert.ToUInt32 as a decimal string, and only its
                    // four BitConverter bytes become the text, whatever noOfBytes says; e.g.
                    // 0x01020304 gives bytes 4, 3, 2, 1 on a little-endian host. Non-numeric or
                    // too large replies throw and land in the catch.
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

                // Text is padded with NUL to noOfBytes characters, e.g. "3.1" with 6 gives
                // "3.1\0\0\0"; longer text keeps its length.
                returnCode = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, (char)0)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (returnCode == ResponseStatus.SUCCESS)
                {
                    // The processed reply is not used; the status alone sets the result.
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
        /// Writes paramValue instead of Text, with the same padding and error handling; the control
        /// is left unchanged.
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
        /// CSV gets "0x", the raw bytes, a comma, then the decoded text; a non-success status puts
        /// the reader message after the comma, and an exception returns false with CSV holding any
        /// raw column already added.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out String CSV, out string errorMessage)
        {
            ResponseStatus returnCode = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";

            try
            {
                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Registers of 1, 2 or 4 bytes take their raw bytes from messageBody offset 4, all
                // other sizes from offset 6.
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
                    // ShowData is called only to update Text, which supplies the second column;
                    // its result is not checked.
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
