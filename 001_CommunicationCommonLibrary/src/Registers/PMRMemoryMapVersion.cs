/*
 * Shows and edits a register as ASCII text, read and written with flash-register commands over the
 * transmitter connection. ReadData and GetCSVLine both read the register, parse the response text
 * as an unsigned decimal number, turn that number's four bytes into ASCII and pass the trimmed
 * result to ShowData, which only sets Text. The two WriteData overloads send Text or a given
 * string, padded with NUL characters to the register size. Every method reports failure through
 * its Boolean result and errorMessage instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMemoryMapVersion : RegisterAscii
    {
        public PMRMemoryMapVersion(Object paramArg)
          : base(paramArg)
        {
            // do nothing
        }

        /// <summary>
        /// Ignores noOfBytes and the raw-data flag; it only puts the value in Text and always
        /// returns true.
        /// </summary>
        public override Boolean ShowData(String paramValue, Int32 noOfBytes, out String errorMessage, Boolean IsRawTransmitterData = true)
        {
            errorMessage = "";
            base.Text = paramValue;
            return true;
        }

        public override Boolean ReadData(String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus readstatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (readstatus == ResponseStatus.SUCCESS)
                {

                    // The reply is parsed from Transmitter.Port.tcpMessage, the message left on
                    // the port after the read above.
                    String paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    //Convert uint to ascii
                    paramValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(paramValue)));  
                    // The conversion above always yields 4 bytes in host byte order, whatever
                    // noOfBytes is; text that is not a decimal uint makes Convert.ToUInt32 throw
                    // into the catch below.
                    if (!ShowData(paramValue.Trim(), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    // Reads pass false to the error lookup, while both write methods pass true.
                    errorMessage = Helper.GetReaderErrorMessage(readstatus, false);
                }
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public override Boolean WriteData(String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                //Padright with \0 make sure all the register is cleared
                ResponseStatus writeStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // PadRight fills up to noOfBytes but never shortens, so Text longer than the
                // register is sent whole; for example "AB" with noOfBytes 4 becomes A, B, NUL,
                // NUL.
                if (writeStatus == ResponseStatus.SUCCESS)
                {
                    // The parsed reply is not used; success is decided by writeStatus alone.
                    ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(writeStatus, true);      
                }                
            } // try
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Same steps as the other overload, but sends paramValue and leaves Text unchanged.
        /// </summary>
        public override Boolean WriteData(String paramValue, String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus writeStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')),regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (writeStatus == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(writeStatus, true);
                }                
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return false;
        }

        public override Boolean GetCSVLine(String regAddress, Int32 noOfBytes, out String CSV, out String errorMessage)
        {
            errorMessage = "";
            CSV = "";
            ResponseStatus readStatus = ResponseStatus.ERROR;

            try
            {
                readStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // Raw bytes start at offset 4 of the message body for 1, 2 or 4 byte registers and
                // at offset 6 otherwise; GetRange throws if the body is too short, and the catch
                // then returns false.
                if ((noOfBytes == 1) || (noOfBytes == 2) || (noOfBytes == 4))
                {
                    CSV = CSV + "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV = CSV + "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }

                if (readStatus == ResponseStatus.SUCCESS)
                {
                    //Cmd Object handle response parsing
                    String paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    //Convert uint to ascii
                    paramValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(paramValue)));
                    //show data
                    ShowData(paramValue.Trim(), noOfBytes, out errorMessage);
                    // On success the line reads "0x<hex>,<text>"; this class's ShowData always
                    // returns true, so its result is not checked.
                    CSV = CSV + this.Text;
                    return true;
                }
                else
                {

                    errorMessage = Helper.GetReaderErrorMessage(readStatus, false);
                    // On a failed read the line reads "0x<hex>,<error message>" and false is
                    // returned.
                    CSV = CSV + errorMessage;
                }
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
