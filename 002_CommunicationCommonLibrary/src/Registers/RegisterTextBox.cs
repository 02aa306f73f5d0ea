using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Text field bound to a numeric register of 1 to 4 bytes. All-ones values read back from the
    /// reader are shown as "N/A", and entered values are checked against the largest unsigned value
    /// that fits in the register's byte count.
    /// </summary>
    public class RegisterTextBox : TextBox, IRegisterControl
    {
        /// <summary>
        /// The argument is accepted to match the other register controls' constructor and is not
        /// used here.
        /// </summary>
        public RegisterTextBox(object paramArg)
        {
            this.TextAlign = HorizontalAlignment.Left;
            this.Dock = DockStyle.Fill;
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
            // Set your validation variables
            bool returnValue = true;
            errorMessage = "";

            // Write your validation logic
            switch (noOfBytes)
            { 
                // Each limit is 2^(8*n) - 1 for n bytes, e.g. 2 bytes give 65535. Any other byte
                // count passes without a check.
                case 1:
                    // Convert.ToUInt64 throws on empty, negative or non-numeric text and on values
                    // above UInt64.MaxValue, so those cases surface as exceptions rather than a
                    // false return.
                    if (Convert.ToUInt64(this.Text) > 255UL)
                    {
                        errorMessage = "Value of field cannot be greater than 255";
                        // The message box is shown here as well as being returned in errorMessage,
                        // so callers should not show it a second time.
                        MessageBox.Show( errorMessage, "Error");
                        return false;
                    }
                    break;
                case 2:
                    if (Convert.ToUInt64(this.Text) > 65535UL)
                    {
                        errorMessage = "Value of field cannot be greater than 65535";
                        MessageBox.Show(errorMessage, "Error");
                        return false;
                    }
                    break;
                case 3:
                    if (Convert.ToUInt64(this.Text) > 16777215UL)
                    {
                        errorMessage = "Value of field cannot be greater than 16777215";
                        MessageBox.Show(errorMessage, "Error");
                        return false;
                    }
                    break;
                case 4:
                    if (Convert.ToUInt64(this.Text) > 4294967295UL)
                    {
                        errorMessage = "Value of field cannot be greater than 4294967295";
                        MessageBox.Show(errorMessage, "Error");
                        return false;
                    }
                    break;
            }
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
            string formattedData = "";
            

            try
            {
                // Set a default value for msg
                errorMessage = "";
                // FormatData's own success flag is ignored. Only an exception from it or from
                // setting Text makes this method return false.
                FormatData(paramValue, noOfBytes, out formattedData, out errorMessage);

                // Set the received value in the control
                this.Text = formattedData;
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
                returnValue = false;
            }

            return returnValue;
        }



        /// <summary>
        /// Replaces the all-ones value for 1, 2 and 4 byte registers with "N/A"; every other value
        /// passes through unchanged. No all-ones check exists for 3 bytes, so 16777215 is shown as
        /// the number itself.
        /// </summary>
        public virtual bool FormatData(string paramValue, int noOfBytes, out string FormatttedData, out string errorMessage)
        {
            bool returnValue = true;
            FormatttedData = "";
            
            try
            {
                // Set a default value for msg
                errorMessage = "";

                // Set the received value in the control
                if (paramValue == "255" && noOfBytes == 1 ||
                    paramValue == "65535" && noOfBytes == 2 ||
                     paramValue == "4294967295" && noOfBytes == 4 )
                {
                    // The comparison is on exact strings, so a value with leading zeros or padding
                    // is not treated as the sentinel.
                    FormatttedData = "N/A";
                }
                else
                {
                    FormatttedData = paramValue;
                }


            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
                returnValue = false;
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
                    // The response is parsed from the connection's shared last message, so nothing
                    // else may use the port between the read command and this line.
                    String value = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    
                    if (!ShowData(value, noOfBytes, out errorMessage))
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
                // The control's text is converted to noOfBytes bytes for the write. The text is
                // not validated here, so callers are expected to run ValidateData first.
                ResponseStatus writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(this.Text, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
               
                if (writesFlashRegisterResponseStatus == ResponseStatus.OK)
                {
                    String value = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    // The response is parsed only for its side effects; its value is not returned.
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
                errorMessage = exception.Message;
                return false;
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
                // Writes the given value directly, without touching the control or running
                // ValidateData.
                ResponseStatus writesFlashRegisterResponseStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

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
                errorMessage = exception.Message;
                return false;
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
            // Produces "0x<raw bytes>,<display text>" on success, or "0x<raw bytes>,<reader
            // error>" on a failed read.
            ResponseStatus returnStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {
                returnStatus =
                         QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // The raw bytes are taken before the status is checked, so on a failed read they
                // come from whatever message the port holds last. If that message is shorter than
                // offset plus noOfBytes, GetRange throws and CSV stays empty.
                switch (noOfBytes)
                { 
                    // For 1, 2 and 4 byte reads the data starts at offset 4 of the message body;
                    // any other size starts at offset 6.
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
                    String value = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    // The display text is refreshed first because the second CSV column is read
                    // back from this.Text, so it shows "N/A" for sentinel values.
                    ShowData(value, noOfBytes, out errorMessage);
                    CSV = CSV + this.Text;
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
                errorMessage = exception.Message;
                return false;
            }
        }
    
    }
}
