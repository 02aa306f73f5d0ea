/*
 * Binds a combo box to a language register laid out as one zero byte followed by the value, padded
 * with spaces to at least five characters. ReadData and GetCSVLine read the register and process
 * the reply in Port.tcpMessage into a string. They then drop its first character and trim it, and
 * ShowData selects the item whose bound value matches. The two WriteData overloads build the same
 * layout, one from SelectedValue and one from a given string, and write it to the reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Patient language.
    /// </summary>
    public class PSRPatientLanguage : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRPatientLanguage class.
        /// </summary>
        /// <param name="paramArg">param</param>
        public PSRPatientLanguage(object paramArg) : base(paramArg)
        {           
        }

        /// <summary>
        /// Show data
        /// </summary>
        /// <param name="paramValue">hex para</param>
        /// <param name="noOfBytes">para length</param>
        /// <param name="errorMessage">error</param>
        /// <param name="IsRawTransmitterData">whether raw transmitter data</param>
        /// <returns>show data result</returns>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            // Selection is by bound value, not by display text, so paramValue has to equal one of
            // the item values.
            this.SelectedValue = paramValue;
            // Always returns true. A value with no matching item is not reported as an error.
            return true;
        }

        /// <summary>
        /// ReadData
        /// </summary>
        /// <param name="regAddress">reg address</param>
        /// <param name="noOfBytes">length</param>
        /// <param name="errorMessage">error message</param>
        /// <returns> read data result</returns>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    // Substring(1) drops the first character, the counterpart of the zero byte
                    // WriteData writes first. Trim then removes the space padding. An empty reply
                    // string makes Substring throw, and the catch turns that into errorMessage.
                    string temp = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    if (!ShowData(temp.Substring(1).Trim(), noOfBytes, out errorMessage))
                    { return false; }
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

        /// <summary>
        /// WriteData
        /// </summary>
        /// <param name="regAddress">reg address</param>
        /// <param name="noOfBytes">length</param>
        /// <param name="errorMessage">error</param>
        /// <returns>write port message</returns>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;

                // SelectedValue is padded to at least five characters; longer values are not
                // shortened. A null selection throws here and ends up as errorMessage.
                byte[] buffer = Helper.ASCIIToBytes(this.SelectedValue.ToString().PadRight(5, ' '));
                List<byte> tempList = buffer.ToList();

                // A zero byte goes in front. For example, "en" becomes the six bytes 0, 'e', 'n',
                // ' ', ' ', ' '.
                tempList.Insert(0, (byte)0);

                resp = QuickCommands.WriteFlashRegisterMemory(tempList.ToArray(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (resp == ResponseStatus.SUCCESS)
                {
                    // The reply to the write is processed, but its returned text is not used.
                    // Success depends only on resp.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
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
        /// WriteData
        /// </summary>
        /// <param name="paramValue">param</param>
        /// <param name="regAddress">reg address</param>
        /// <param name="noOfBytes">length</param>
        /// <param name="errorMessage">error</param>
        /// <returns>write result</returns>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;

                // This builds the same layout as the other overload, but from paramValue, so it
                // writes without reading or changing the control's selection.
                byte[] buffer = Helper.ASCIIToBytes(paramValue.ToString().PadRight(5, ' '));
                List<byte> tempList = buffer.ToList();

                tempList.Insert(0, (byte)0);

                resp = QuickCommands.WriteFlashRegisterMemory(tempList.ToArray(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (resp == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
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
        /// Get CSV line. 
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Number of bytes</param>
        /// <param name="CSV">CSV output</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>Status</returns>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // As in the other register readers, reads of 1, 2 or 4 bytes take the raw bytes
                // from offset 4 of the reply body. Any other length takes them from offset 6.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    
                    // The raw column is built before the status check, from whatever
                    // Port.tcpMessage holds.
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    string temp = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // The text column comes from this.Text after ShowData selects by value. When a
                    // match is found, that is the item's display text, not the stored value.
                    ShowData(temp.Substring(1).Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                    // On a failed read, the error text becomes the second column and the method
                    // returns false.
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // After an exception, CSV keeps whatever had been added before the throw.
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
