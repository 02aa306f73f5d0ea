/*
 * Binds a language register to a combo box; the device stores one leading byte followed by the
 * language code padded with spaces to five ASCII characters. ReadData and GetCSVLine drop the
 * first character of the processed reply and trim the padding, then select the matching item
 * through SelectedValue. Both WriteData overloads build the same six-byte layout, one from the
 * current selection and one from a given string. Every device call reports failure through a false
 * return and errorMessage, never by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientLanguage : RegisterComboBox
    {
        public PSRPatientLanguage(Object paramArg)
            : base(paramArg)
        {
        }

        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            
            // No check is made that the value exists among the items; ShowData always returns
            // true.
            SelectedValue = paramValue;

            return true;
        }

        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responseStatus;
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.OK)
                {
                    String l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // Substring(1) skips the first character of the processed reply, and Trim
                    // removes the space padding that WriteData adds. An empty reply makes
                    // Substring throw and ends in the catch.
                    if (!ShowData(l_strResponse.Substring(1) .Trim(), noOfBytes, out errorMessage, true))
                        return false;
                    
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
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
                ResponseStatus responceStatus;
                // PadRight only lengthens, so a code longer than five characters is sent whole. A
                // null SelectedValue throws, and the catch reports it.
                byte[] NewData = Helper.ASCIIToBytes(SelectedValue.ToString().PadRight(5, ' '));
                List<byte> TempData = NewData.ToList();
                // A zero byte goes in front, so en is sent as 0, e, n and three spaces: six bytes
                // for a five-character code.
                TempData.Insert(0, 0);
                responceStatus = QuickCommands.WriteFlashRegisterMemory(TempData.ToArray(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responceStatus == ResponseStatus.OK)
                {
                    String l_strResponce = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responceStatus, true);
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
        /// Uses the same layout as the other overload but takes its value from paramValue and
        /// leaves the combo box untouched.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responceStatus;
                byte[] NewData = Helper.ASCIIToBytes(paramValue.ToString().PadRight(5, ' '));
                List<byte> TempData = NewData.ToList();
                TempData.Insert(0, 0);
                responceStatus = QuickCommands.WriteFlashRegisterMemory(TempData.ToArray(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responceStatus == ResponseStatus.OK)
                {
                    String l_strResponce = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responceStatus, true);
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
        /// Two CSV columns: the raw register bytes after 0x, then the shown text. The bytes come
        /// from offset 4 of the message body for 1, 2 or 4 byte reads and from offset 6 otherwise,
        /// before the status is checked.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            object finalResponse = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";

                if (responseStatus == ResponseStatus.OK)
                {
                    String l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // Decoded as in ReadData; the combo box Text, not the raw reply, goes into the
                    // second column.
                    ShowData(l_strResponse.Substring(1).Trim(), noOfBytes, out errorMessage, true);
                    CSV = CSV + Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                    CSV = CSV + errorMessage;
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
