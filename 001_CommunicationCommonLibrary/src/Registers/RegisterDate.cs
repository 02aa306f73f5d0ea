/*
 * A DateTimePicker that reads, shows, writes and exports a two-byte date register on the
 * transmitter. ReadData and GetCSVLine read it through QuickCommands, parse the reply left in
 * Port.tcpMessage, and pass the raw value as text to ShowData, which uses FormatData to get either
 * a DateTime or a blank. A raw 65535 or 0 means no date, and a blank is drawn by switching to a
 * custom format of a single space. The two WriteData overloads send either the 65535 value or a
 * DateField built from a UTC time.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Provides a UI class for a DateField Register.
    /// </summary>
    public class RegisterDate : DateTimePicker, IRegisterControl
    {

        /// <summary>
        /// paramArg is accepted but never used.
        /// </summary>
        public RegisterDate(object paramArg)
        {
            Format = DateTimePickerFormat.Short;
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

            // Clicking puts the Short format back, so a field blanked with the single-space custom
            // format shows a date again once the user picks it.
            this.MouseDown += new MouseEventHandler(Mouse_Click);
        }

        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            Format = DateTimePickerFormat.Short;
        }


        /// <summary> Returns true if Data is valid
        /// </summary>			
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            // Every value passes; errorMessage is always empty.
            errorMessage = "";
            return true;
        }

        /// <summary>Shows formatted data.</summary>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData=true)
        {
            
            object FormattedData="";
            
            try
            {
                errorMessage = "";
                // The result of FormatData is not checked. FormatData sets its output to "" before
                // it can fail, so an unparsable value is shown as a blank, ShowData still returns
                // true, and errorMessage keeps FormatData's text.
                FormatData( paramValue, noOfBytes, out FormattedData,out errorMessage );
                if (FormattedData.ToString() == "")
                {
                    // A Custom format of one space draws an empty box, because the picker always
                    // holds some Value.
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                    Text="";
                }
                else
                {
                    Format = DateTimePickerFormat.Short;
                    // Setting Value throws when the date lies outside MinDate or MaxDate, and the
                    // catch then reports an invalid date.
                    this.Value = (DateTime)FormattedData;
                }
                return true;
            }
            catch (Exception)
            {
                CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }
        }

        /// <summary>
        /// Formats and returns data.
        /// </summary>
        public virtual bool FormatData(string paramValue, int noOfBytes, out object FormatttedData, out string errorMessage)
        {
            FormatttedData = "";
            
            try
            {
                errorMessage = "";
                // Both 65535 and 0 mean no date. For example, "0" gives a blank, while "1234" goes
                // through Convert.ToUInt16 and DateUtil.
                if (paramValue == "65535" || paramValue == "0")
                {
                    // FormatData changes the control's Format itself, so calling it to get a value
                    // also changes what the picker shows.
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                    FormatttedData = "";

                }
                else
                {
                    Format = DateTimePickerFormat.Short;
                    // Text that is not a number, or that is above 65535, makes Convert.ToUInt16
                    // throw, and the catch returns false.
                    FormatttedData = DateUtil.SensorDateToDisplayDateValue(Convert.ToUInt16(paramValue), false);// Relative Time
                }
                return true;
            }
            catch (Exception)
            {
                CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }
        }

        ///<summary>Performs a register read and sets text to the result value, maintaining formatting.</summary>
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The reply of this read is left in Port.tcpMessage, which the response object
                // below parses.
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.COMPLETE)
                {
                    ReadTwoByteSerialFlashRegisterResponse ReadSerialRegResponse = new ReadTwoByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));
                    // Convert.ToString gives the text that FormatData compares with "65535" and
                    // "0".
                    if (!ShowData(Convert.ToString(ReadSerialRegResponse.RegValue), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, false);

                return false;
            }
            catch (Exception ex)
            {
                // Any exception blanks the field before the message is returned.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>Performs a register write.</summary>
        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status;
                // Empty or blank text writes 65535, the erased value, so a cleared field reads back as
                // blank.
                if (this.Text.Trim() == "")
                {
                    // The erased value 65535 is converted to noOfBytes bytes, so a blank field
                    // reads back as a blank.
                    status = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), regAddress,noOfBytes, CommandTimeout.CMD_ALL);

                }
                else
                {
                    // The picker value is shifted from local time to UTC before it is encoded, so
                    // the stored date can differ from the shown date near midnight.
                    DateField FCDateField = new DateField(this.Value.ToUniversalTime(), CommandFieldType.DateField);
                    status = QuickCommands.WriteFlashRegisterMemory(FCDateField.GetBytes(), regAddress,noOfBytes, CommandTimeout.CMD_ALL);

                }
                if (status == ResponseStatus.COMPLETE)
                {
                    // The return value of ProcessFlashRegisterResponse is ignored; success depends
                    // only on status.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, true);

                return false;
            }
            catch (Exception ex)
            {
                // Exceptions are not turned into an error message here; they reach the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Performs a register write.
        /// </summary>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status;
                // Only "" and "65535" take the blank path. Any other text goes to DateTime.Parse
                // under the current culture, which throws to the caller when it cannot parse the
                // text.
                if (paramValue == "" || paramValue == "65535")
                {
                    status = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                }
                else
                {
                    DateField FCDateField = new DateField(DateTime.Parse(paramValue).ToUniversalTime(), CommandFieldType.DateField);
                    status = QuickCommands.WriteFlashRegisterMemory(FCDateField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                }
                if (status == ResponseStatus.COMPLETE)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, true);

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds "raw hex,date" for export. The date is written as MM/dd/yyyy, and the date column
        /// is left empty when the register holds no date.
        /// </summary>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            object FormattedData="";

            try
            {

                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL); 

                // Lengths 1, 2 and 4 take reply bytes from offset 4 and other lengths from offset
                // 6. The column is written before the status check, so it is present even when the
                // read fails.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (status == ResponseStatus.COMPLETE)
                {
                    ReadTwoByteSerialFlashRegisterResponse ReadSerialRegResponse = new ReadTwoByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));
                    // The result is ignored; this call only refreshes the picker to match the
                    // exported value.
                    ShowData(Convert.ToString(ReadSerialRegResponse.RegValue), noOfBytes, out errorMessage);
                    
                    // FormatData runs a second time to get the DateTime itself, and it overwrites
                    // any message from ShowData.
                    FormatData(Convert.ToString(ReadSerialRegResponse.RegValue), noOfBytes, out FormattedData, out errorMessage);
                    if (Convert.ToString(FormattedData) != string.Empty)
                    {
                        // In a custom format "/" is replaced by the current culture's date
                        // separator, so the output is not always slash-separated.
                        CSV += ((DateTime)FormattedData).ToString("MM/dd/yyyy");
                    }
                    
                    // This returns true even when ShowData or FormatData failed; errorMessage may
                    // still hold text.
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, false);
                // Appending the reader's error keeps the line at two columns when the read fails.
                CSV += errorMessage;
                return false;
            }
            catch (Exception ex)
            {
                // An exception blanks the picker, and CSV keeps whatever had been built before the
                // throw.
                Format = DateTimePickerFormat.Custom;
                CustomFormat = " ";
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
