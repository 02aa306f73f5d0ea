using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Date picker bound to a two-byte date register. The values 65535 and 0 mean "no date" and are
    /// shown as a blank field using a single-space custom format.
    /// </summary>
    public class RegisterDate : DateTimePicker, IRegisterControl
    {
        /// <summary>
        /// The argument is accepted to match the other register controls' constructor and is not
        /// used here.
        /// </summary>
        public RegisterDate(object paramArg)
        {
            this.Format = DateTimePickerFormat.Short;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // A click restores the short date format, so a field shown blank becomes editable
            // again.
            this.MouseDown += new MouseEventHandler(Mouse_Click);
        }

        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            this.Format = DateTimePickerFormat.Short;
        }
        /// <summary>
        /// Validate if the data entered by the user
        /// 
        /// </summary>
        /// <param name="noOfBytes">Number of bytes of data</param>
        /// <param name="errorMessage">Error Message as returned by the Validate</param>
        /// <returns>true is validation succeeds, else false</returns>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            bool returnValue = true;
            errorMessage = "";

            return returnValue;
        }

        /// <summary>
        /// Show/display the given value 
        /// 
        /// </summary>
        /// <param name="paramValue"></param>
        /// <param name="noOfBytes"></param>
        /// <param name="errorMessage"></param>
        /// <param name="IsRawTransmitterData"></param>
        /// <returns></returns>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            bool returnValue = true;
            // Set to an empty string by FormatData for a blank date and to a DateTime otherwise;
            // the empty-string check below depends on this.
            object formattedData = "";

            try
            {
                // Set a default value for msg
                errorMessage = "";
                FormatData(paramValue, noOfBytes, out formattedData, out errorMessage);
                // A blank date is shown with a single-space custom format because a DateTimePicker
                // always holds some Value and has no empty state of its own.
                if(formattedData.ToString() == "")
                {
                    this.Format = DateTimePickerFormat.Custom;
                    this.CustomFormat = " ";
                    this.Text = "";
                }
                else
                {
                    this.Format = DateTimePickerFormat.Short;
                    // The cast throws if FormatData did not produce a DateTime, and the catch
                    // below turns that into the "invalid date" error.
                    this.Value = (DateTime)formattedData;
                }
            }
            catch (Exception)
            {
                // The error path sets the blank format string but does not switch Format to
                // Custom, so the field may keep showing a date.
                this.CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }
            return returnValue;
        }

        public virtual bool FormatData(string paramValue, int noOfBytes, out object FormatttedData, out string errorMessage)
        {
            bool returnValue = true;
            FormatttedData = "";

            try
            {
                // Set a default value for msg
                errorMessage = "";

                // 65535 (all ones) and 0 both mean "no date" and become an empty string. This
                // method also changes the control's format as a side effect.
                if (paramValue == "65535" || paramValue == "0")
                {
                    this.Format = DateTimePickerFormat.Custom;
                    this.CustomFormat = " ";
                    FormatttedData = "";
                }
                else
                {
                    this.Format = DateTimePickerFormat.Short;
                    // Convert.ToUInt16 throws for anything above 65535 or non-numeric, which is
                    // reported as an invalid reader date.
                    FormatttedData = DateUtil.SensorDateToDisplayDateValue(Convert.ToUInt16(paramValue), false);
                }
            }
            catch (Exception)
            {
                this.CustomFormat = " ";
                errorMessage = "Reader returned an invalid date";
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Read the registers from reader and display the returned value
        /// </summary>
        /// <param name="regAddress">Start register address</param>
        /// <param name="noOfBytes">Number of bytes in the data portion</param>
        /// <param name="errorMessage">Error Message</param>
        /// <returns>True is the method is successful, false otherwise</returns>
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            // Set a default value for msg
            errorMessage = "";

            try
            {
                ResponseStatus readsFlashRegisterResponseStatus =
                         QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (readsFlashRegisterResponseStatus == ResponseStatus.OK)
                {
                    Debug.WriteLine("Read Date");
                    // The register value is parsed from a copy of the connection's last message.
                    ReadTwoByteSerialFlashRegisterResponse resonseField = new ReadTwoByteSerialFlashRegisterResponse(
                                                               new TCPMessage(Transmitter.Port.tcpMessage));

                    //This call will format the data as required (eg. Date)
                    if (!ShowData(Convert.ToString(resonseField.RegValue), noOfBytes, out errorMessage))
                    {
                        return false;
                    }

                    else return true;                    
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(readsFlashRegisterResponseStatus, false); 
                    return false;
                }
            }
            catch (Exception exception)
            {
                this.Format = DateTimePickerFormat.Custom;
                this.CustomFormat = " ";
                errorMessage = exception.Message;
                return false;
            }
        }


        /// <summary>
        /// Write the register value to reader
        /// Get the value to be written from the control
        /// </summary>
        /// <param name="regAddress">Start register address</param>
        /// <param name="noOfBytes">Number of bytes in the data portion</param>
        /// <param name="errorMessage">Error Message</param>
        /// <returns>True is the method is successful, false otherwise</returns>
        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            // Set a default value for msg
            errorMessage = "";

            try
            {
                ResponseStatus writesFlashRegisterResponseStatus;
                // An empty or whitespace-only Text means the field is blank, and blank is written
                // back as the 65535 sentinel.
                if (this.Text.Trim() == "")
                {
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), 
                        regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    // The picked date is converted to UTC before encoding, so the stored date can
                    // differ from the one shown near midnight.
                    DateField dateField = new DateField(this.Value.ToUniversalTime(), CommandFieldType.DateField);
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(dateField.GetBytes(),
                        regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }

                if (writesFlashRegisterResponseStatus == ResponseStatus.OK)
                {
                    String value = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(writesFlashRegisterResponseStatus, true);
                    return false;
                }
            }
            catch (Exception exception)
            {
                // Unlike the text box, a failure here propagates to the caller instead of
                // returning false. Rethrowing this way also resets the stack trace.
                throw exception;
            }
        }

        /// <summary>
        /// Write the register value to reader
        /// parameter will be passed to the method
        /// </summary>
        /// <param name="paramValue">REgister value to be written</param>
        /// <param name="regAddress">Start register address</param>
        /// <param name="noOfBytes">Number of bytes in the data portion</param>
        /// <param name="errorMessage">Error Message</param>
        /// <returns>True is the method is successful, false otherwise</returns>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            // Set a default value for msg
            errorMessage = "";

            try
            {
                ResponseStatus writesFlashRegisterResponseStatus;
                // Both "" and "65535" store the no-date sentinel; any other value must parse with
                // DateTime.Parse under the current culture or it throws.
                if (paramValue == "" || paramValue == "65535")
                {
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    DateField dateField = new DateField(DateTime.Parse(paramValue).ToUniversalTime(), CommandFieldType.DateField);
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(dateField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                

                if (writesFlashRegisterResponseStatus == ResponseStatus.OK)
                {
                    String value = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(writesFlashRegisterResponseStatus, true);
                    return false;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }


        /// <summary>
        /// This method can be used to export the data to a file
        /// </summary>
        /// <param name="regAddress">Start register address</param>
        /// <param name="noOfBytes">Number of bytes in the data portion</param>
        /// <param name="CSV">the comma separated string which can be used to save to a file</param>
        /// <param name="errorMessage">Error Message</param>
        /// <returns>True is the method is successful, false otherwise</returns>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus returnStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            Object formattedData = "";

            try
            {
                returnStatus =
                         QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // The raw bytes are taken before the status check, which is the same layout used
                // by the text box export.
                switch (noOfBytes)
                {
                    case 1:
                    case 2:
                    case 4:
                        CSV = CSV + "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                        break;

                    default:
                        CSV = CSV + "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                        break;
                }

                if (returnStatus == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse resonseField = new ReadTwoByteSerialFlashRegisterResponse(
                                                               new TCPMessage(Transmitter.Port.tcpMessage));

                    //This call will format the data as required (eg. Date)
                    ShowData(Convert.ToString(resonseField.RegValue), noOfBytes, out errorMessage);

                    // This second FormatData call produces the value for the export, so a blank
                    // date leaves the CSV line ending in its comma.
                    FormatData(Convert.ToString(resonseField.RegValue), noOfBytes, out formattedData, out errorMessage);

                    if (Convert.ToString(formattedData) != string.Empty)
                    {
                        // A fixed MM/dd/yyyy format keeps the export independent of the current
                        // culture.
                        CSV = CSV + ((DateTime)formattedData).ToString("MM/dd/yyyy");
                    }
                    return true;                   
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnStatus, false);
                    CSV = CSV + errorMessage;
                    return false;
                }
            }
            catch (Exception exception)
            {
                this.Format = DateTimePickerFormat.Custom;
                this.CustomFormat = " ";
                errorMessage = exception.Message;
                return false;
            }
        }
    }
}
