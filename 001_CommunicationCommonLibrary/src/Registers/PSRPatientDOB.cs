/*
 * Binds a date picker to a patient date-of-birth register that holds eight ASCII characters in
 * day, month, year order. ReadData and GetCSVLine run a flash read, build a response from the
 * shared Port.tcpMessage, and pass its text to ShowData, which either fills Value or blanks the
 * picker. The two WriteData overloads turn the picker, or a given string, back into the same eight
 * characters, with "DDMMYYYY" standing for no date. The blank state is a Custom format with a
 * single-space CustomFormat, and it links the two paths: WriteData tests for it to decide what to
 * send.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System;
using System.Linq;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Patient Dob UI Control
    /// </summary>
    public class PSRPatientDOB : RegisterDate
    {
        /// <summary>
        /// Patient dob.
        /// </summary>
        /// <param name="paramArg">Control widget</param>
        public PSRPatientDOB(object paramArg)
            : base(paramArg)
        {
            // Any mouse press on the control leaves the blanked state, so the user can pick a date
            // and the next WriteData sends Value instead of the placeholder.
            this.MouseDown += new MouseEventHandler(Mouse_Click);
        }

        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            // Switching to Short drops the single-space custom format, so from then on WriteData
            // treats the field as holding a date.
            Format = DateTimePickerFormat.Short;
        }

        /// <summary>
        /// Show data on UI
        /// </summary>
        /// <param name="paramValue">Hex parameter</param>
        /// <param name="noOfBytes">parameter length</param>
        /// <param name="errorMessage">Error message</param>
        /// <param name="IsRawTransmitterData">Is raw transmitter data</param>
        /// <returns>Status</returns>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                // The value "65535" and the literal placeholder "DDMMYYYY" both mean no date is
                // stored. The picker is blanked with a single-space custom format, which WriteData
                // checks to tell that the field is empty, and Text is cleared.
                if (paramValue == "65535" || paramValue == "DDMMYYYY")
                {
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                    this.Text = "";
                }
                else
                {
                    // Format is reset first so that a picker blanked by an earlier read shows the
                    // new date.
                    Format = DateTimePickerFormat.Short;
                    string displayText = paramValue;
                    // The stored text is day, month, year, and it is rearranged into
                    // month/day/year for the en-US parse. For example, "25121990" becomes
                    // "12/25/1990". Text shorter than eight characters makes Substring throw, and
                    // the catch below handles that.
                    string formatedDate = displayText.Substring(2, 2) + '/' + displayText.Substring(0, 2) + '/' + displayText.Substring(4, 4);
                    // A fixed culture keeps the parse independent of the machine's regional
                    // settings.
                    IFormatProvider culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                    DateTime bufferdate = DateTime.Parse(formatedDate, culture, System.Globalization.DateTimeStyles.None);
                    Value = bufferdate;
                }
                return true;
            }
            catch (Exception)
            {
                // A failed substring or parse blanks the picker, so a later WriteData writes the
                // placeholder back instead of a stale Value.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }
        }

        /// <summary>
        /// Read data
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes"> No of bytes</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns> Status</returns>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
             errorMessage = "";
            try
            {
                // The reply is taken from the shared Port.tcpMessage right after this call.
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    ReadNByteSerialFlashRegisterResponse readSensorFlashResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    // The register bytes are turned into ASCII text so ShowData can check for the
                    // placeholder or parse the date. If ShowData fails, this returns false with
                    // ShowData's message.
                    if (!ShowData(Helper.BytesToASCII(readSensorFlashResponse.RegValue), noOfBytes, out errorMessage))
                       { return false; }
                    return true;
                }
                else
                {
                    // Read paths pass false here, and the write paths pass true.
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception from the read or from parsing the response also blanks the picker,
                // so an older date is not left on screen next to the error.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Write register data
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">number of bytes</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>Status</returns>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;
                // The single-space custom format only comes from the blanked state set in ShowData. In that case
                // the placeholder is written back so the stored value still reads as no date.
                if (this.Format == DateTimePickerFormat.Custom && this.CustomFormat == " ")
                {
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes("DDMMYYYY"), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    // Value is written as ASCII "ddMMyyyy", the layout ShowData reads back. For
                    // example, 25 December 1990 becomes "25121990".
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Value.ToString("ddMMyyyy")), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                if (resp == ResponseStatus.SUCCESS)
                {
                    // The reply to the write is processed, but its text is not used. Success
                    // depends only on resp.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                errorMessage = Helper.GetReaderErrorMessage(resp, true);
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Write data
        /// </summary>
        /// <param name="paramValue">Parameter value</param>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">number of bytes</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>State</returns>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;
                // An empty string is treated the same as the placeholder, so a caller can clear
                // the register by passing "".
                if (paramValue == "" || paramValue == "DDMMYYYY")
                {
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes("DDMMYYYY"), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    // The given text is parsed with the current culture's date rules, unlike the
                    // fixed en-US parse in ShowData, and is then written as "ddMMyyyy".
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(DateTime.Parse(paramValue).ToString("ddMMyyyy")), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                if (resp == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                errorMessage = Helper.GetReaderErrorMessage(resp, true);
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Get CSV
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
                // For reads of 1, 2 or 4 bytes, the raw bytes are taken from offset 4 of the reply
                // body. For any other length they are taken from offset 6.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {

                    // The first CSV column is the raw register content after a "0x" prefix. It is
                    // built before the status check, from whatever Port.tcpMessage holds.
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    ReadNByteSerialFlashRegisterResponse readSensorFlashResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    // The result of ShowData is not checked here. The second column is whatever
                    // this.Text shows afterwards, whether ShowData filled the picker or blanked
                    // it.
                    ShowData(Helper.BytesToASCII(readSensorFlashResponse.RegValue), noOfBytes, out errorMessage);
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
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
