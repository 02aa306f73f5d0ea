/*
 * Shows and edits a date register on a RegisterDate picker; the device holds the date as eight
 * ASCII characters in day-month-year order. ReadData and GetCSVLine read the register through
 * QuickCommands, decode the reply from the shared Port.tcpMessage, and hand the text to ShowData,
 * which either blanks the picker or parses the date into Value. Both WriteData overloads encode
 * the date back into the same ddMMyyyy form, or write the literal placeholder DDMMYYYY when there
 * is no date. A blank picker is drawn with a custom format of a single space, and a mouse press
 * switches it back to the short date format.
 */
using System;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientDOB: RegisterDate
    {
        public PSRPatientDOB(Object paramArg)
            : base(paramArg)
        {
            MouseDown += new MouseEventHandler(Mouse_Click);
        }

        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            // Undoes the blank state, so whatever Value the control already held becomes visible
            // again; nothing is read from the device.
            Format = DateTimePickerFormat.Short;
        }

        /// <summary>
        /// Expects paramValue as ddmmyyyy, for example 25121990, which is rearranged to 12/25/1990
        /// and parsed with the en-US culture, so the month-first order does not depend on the
        /// machine culture.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                // Both the numeric text 65535 and the placeholder DDMMYYYY mean no date, so the
                // picker is blanked instead of parsed.
                if ((paramValue == "65535") || (paramValue == "DDMMYYYY"))
                {
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                    Text = "";
                }
                else
                {


                    Format = DateTimePickerFormat.Short;
                    // Covert the string "ddmmyyyy" to "mm/dd/yyyy"
                    // in order to fit the CultureInfo format
                    String date = paramValue;
                    // Fewer than eight characters makes Substring throw, and an impossible day or
                    // month makes Parse throw; both end in the catch below, which blanks the
                    // picker.
                    String newDate = date.Substring(2, 2) + "/" + date.Substring(0, 2) + "/" + date.Substring(4, 4);

                    IFormatProvider culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                    DateTime newdt = DateTime.Parse(newDate, culture, System.Globalization.DateTimeStyles.None);

                    Value = newdt;
                }
                return true;
            }
            catch (Exception)
            {
                // On any parse failure the picker is blanked and false is returned with a fixed
                // message that callers can show as it is.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }
        }

        /// <summary>
        /// Returns false with the reader's error text when the status is not OK, or with ShowData's
        /// message when the stored date cannot be parsed.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responseStatus;
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.OK)
                {
                    // The reply is taken from the shared Port.tcpMessage, so this must run
                    // straight after the read call; RegValue is turned into ASCII before ShowData
                    // parses it.
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    if (!ShowData( Helper.BytesToASCII(response.RegValue), noOfBytes, out errorMessage,true))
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
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// An empty or whitespace Text means the picker is blank, so the placeholder "DDMMYYYY" is written.
        /// Otherwise the picker's date is written as "ddMMyyyy" ASCII.
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responceStatus;
                // For example 25 Dec 1990 is sent as 25121990, the same eight-character layout
                // that ShowData reads back.
                if (Text.Trim() == "")
                    responceStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes("DDMMYYYY"), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                else
                    responceStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(Value.ToString(@"ddMMyyyy")), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responceStatus == ResponseStatus.OK)
                {
                    String l_strResponce = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    // Write paths pass true to GetReaderErrorMessage and read paths pass false.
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
        /// Writes a date given as text rather than the picker's value, and leaves the picker
        /// unchanged.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responceStatus;
                // Empty input or the placeholder itself writes DDMMYYYY, matching the blank state
                // that ShowData recognises. Any other text goes through DateTime.Parse with the
                // current culture, so 03/04/2020 names different days on month-first and day-first
                // machines, and unparseable text ends in the catch with the parser's message.
                if ((paramValue == "") || (paramValue=="DDMMYYYY") )
                    responceStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes("DDMMYYYY"), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                else
                    responceStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(DateTime.Parse(paramValue).ToString(@"ddMMyyyy")), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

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
        /// Builds a two-column CSV fragment: the raw register bytes after 0x, a comma, then the
        /// text the picker shows once ShowData has run.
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

                    // Replies to 1, 2 or 4 byte reads carry the value from offset 4 of the message
                    // body, and longer reads from offset 6. This column is built before the status
                    // is checked, from whatever Port.tcpMessage holds.
                    if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                        CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                    else
                        CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";

                    if (responseStatus == ResponseStatus.OK)
                    {
                        ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));

                        // ShowData's result is not checked, so an unparseable date still returns
                        // true, with errorMessage set by ShowData.
                        ShowData(Helper.BytesToASCII(response.RegValue), noOfBytes, out errorMessage);
                        CSV = CSV + Text;
                        return true;
                    }
                    else
                    {
                        // On a failed status the error text becomes the second column.
                        errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                        CSV = CSV + errorMessage;
                        return false;
                    }
             }
            catch (Exception ex)
            {
                // An exception leaves CSV holding only what was appended before it, which may be
                // nothing.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
