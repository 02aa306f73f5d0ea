using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time picker with an up-down spinner bound to a two-byte time register. The value 65535 means
    /// "no time" and is shown as a blank field using a single-space custom format.
    /// </summary>
    public class RegisterTime : DateTimePicker, IRegisterControl
    {
        /// <summary>
        /// The argument is accepted to match the other register controls' constructor and is not
        /// used here.
        /// </summary>
        public RegisterTime(object paramArg)
        {
            this.Format = DateTimePickerFormat.Custom;
            this.CustomFormat = "hh:mm:ss tt";
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.ShowUpDown = true;
            this.Checked = true;
            // A click restores the time format so a blank field can be edited again.
            this.MouseDown += new MouseEventHandler(Mouse_Click);
        }

        private void Mouse_Click(object sender, MouseEventArgs e)
        {
            this.CustomFormat = "hh:mm:ss tt";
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
            
            try
            {
                // Set a default value for msg
                errorMessage = "";

                // Set the received value in the control

                if (paramValue == "65535")
                {
                    this.CustomFormat = " ";
                    // Setting Text on a DateTimePicker parses it as a date and time. Text that
                    // cannot be parsed throws, which ends in the "invalid time" error.
                    this.Text = "";
                }
                else
                {
                    this.CustomFormat = "hh:mm:ss tt";
                    this.Value = DateTime.Parse(paramValue);
                }
            }
            catch (Exception)
            {
                this.CustomFormat = " ";
                errorMessage = "Reader returned an invalid time";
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
                    ReadTwoByteSerialFlashRegisterResponse resonseField = new ReadTwoByteSerialFlashRegisterResponse(
                                                               new TCPMessage(Transmitter.Port.tcpMessage));
                    string sensorTime = string.Empty;

                    // The 65535 sentinel is passed on as a string so that ShowData blanks the
                    // field.
                    if (resonseField.RegValue == 65535)
                    {
                        sensorTime = "65535";
                    }
                    else
                    {
                        sensorTime = DateUtil.SensorTimeToDisplayTime(resonseField.RegValue, false);
                    }
                    // A midnight result is shown directly, skipping ShowData.
                    if (sensorTime == "00:00:00")
                    {
                        this.CustomFormat = "hh:mm:ss tt";
                        this.Value = DateTime.Parse(sensorTime);
                        return true;
                    }

                    //This call will format the data as required (eg. Date)
                    if (!ShowData(sensorTime, noOfBytes, out errorMessage))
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
                // Value is always set on a picker, so a blanked field (single-space format) is
                // detected by its format and stores the no-time sentinel.
                if (this.CustomFormat == " ")
                {
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                DateTime uniDateTime = this.Value;
                // Only the UTC time of day is kept, so the stored time differs from the shown one
                // by the local UTC offset.
                uniDateTime = uniDateTime.ToUniversalTime();
                TimeField timeField = new TimeField(uniDateTime.ToString("HH:mm:ss"), CommandFieldType.TimeField);
                writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
                // Failures propagate to the caller instead of returning false. Rethrowing this way
                // also resets the stack trace.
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
                // Both "" and "65535" store the no-time sentinel. Other text is passed to
                // TimeField as given, with no UTC conversion, unlike the overload that reads from
                // the control.
                if (paramValue == "" || paramValue == "65535")
                {
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray("65535", noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    TimeField timeField = new TimeField(paramValue, CommandFieldType.TimeField);
                    writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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

                // The raw bytes are taken before the status check; 1, 2 and 4 byte reads start at
                // offset 4 and other sizes at offset 6.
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

                    string sensorTime = string.Empty;

                    if (resonseField.RegValue == 65535)
                    {
                        sensorTime = "65535";
                        // A sentinel leaves the line ending in its comma, so the time column is
                        // empty.
                        CSV = CSV ?? "";
                    }
                    else
                    {
                        sensorTime = DateUtil.SensorTimeToDisplayTime(resonseField.RegValue, false);
                        CSV = CSV + sensorTime;
                    }
                   
                    Debug.WriteLine("RegisterTime: CSV:" + CSV);
                    Debug.WriteLine("RegisterTime: this:" + this);
                    //This call will format the data as required (eg. Date)
                    ShowData(sensorTime, noOfBytes, out  errorMessage);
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
                Debug.WriteLine(exception.Message);
                this.Format = DateTimePickerFormat.Custom;
                this.CustomFormat = " ";
                errorMessage = exception.Message;
                return false;
            }
        }
    }
}
