using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// This class is used to create a numeric up/down control for the generic register interface
    /// </summary>
    public class RegisterNumericUpDown : NumericUpDown, IRegisterControl
    {
        /// <summary>
        /// Creates a NumericUpDown instance
        /// </summary>
        /// <param name="paramArg">Instance argument</param>
        public RegisterNumericUpDown(object paramArg)
        {
            //
            // Set default properties
            //
            this.Anchor = (System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom);
            this.Tag = paramArg;
            // Tag holds paramArg but is not read by any code in this class.
            this.Dock = DockStyle.Fill;
        }

        #region IRegisterControl Members

        /// <summary>
        /// Validates that the user entered a correct value for the component
        /// </summary>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            decimal enteredValue;
            if (!decimal.TryParse(Text, out enteredValue))
            {
                errorMessage = "Value of field is not a valid number";
                return false;
            }

            //
            // Check that the value is with the valid range
            //
            switch (noOfBytes)
            {
                case 1:
                    if (Convert.ToUInt64(Text) > 0xFF)
                    {
                        errorMessage = "Value of field cannot be greater than 255";
                        return false;
                    }
                    break;
                case 2:
                    if (Convert.ToUInt64(Text) > 0xFFFF)
                    {
                        errorMessage = "Value of field cannot be greater than 65535";
                        return false;
                    }
                    break;
                case 3:
                    if (Convert.ToUInt64(Text) > 0xFFFFFF)
                    {
                        errorMessage = "Value of field cannot be greater than 16777215";
                        return false;
                    }
                    break;
                case 4:
                    if (Convert.ToUInt64(Text) > 0xFFFFFFFF)
                    {
                        errorMessage = "Value of field cannot be greater than 4294967295";
                        return false;
                    }
                    break;
            }

            //
            // Check that the value is with the permitted max/min value range
            //
            if (Convert.ToDecimal(Text) > Maximum ||
                Convert.ToDecimal(Text) < Minimum)
            {
                errorMessage = "Value of field is outside the allowed range";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Displays a value onto the component
        /// </summary>
        /// <param name="paramValue">value returned from the reader which needs to be displayed onto the component</param>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        /// <param name="IsRawTransmitterData">Specifies whether the value being passed (paramValue) is raw data
        /// from the transmitter or is it already formatted.
        /// e.g when called from ReadData it is raw data because it extracts the value from the readers response
        /// whereas when called form CsvLoader the value is formatted to enable it to be compared with other CSV files
        /// </param>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";

                if ((paramValue == "255" && noOfBytes == 1) ||
                    (paramValue == "65535" && noOfBytes == 2) ||
                    (paramValue == "4294967295" && noOfBytes == 4))
                {
                    // Text is set to "N/A", but NumericUpDown may not keep non-numeric text once
                    // it validates, so Value itself is not changed by this.
                    Text = "N/A";
                }
                else
                {
                        Text = paramValue;
                }

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the register from the device
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                
                //Return if the operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    //
                    // If not accepted value from reader return in n_a
                    //
                    if ((paramValue == "255" && noOfBytes == 1) ||
                        (paramValue == "65535" && noOfBytes == 2) ||
                        (paramValue == "4294967295" && noOfBytes == 4))
                    {
                        // An unset register counts as a successful read; the control is given an
                        // empty value instead of an error.
                        ShowData("", noOfBytes, out errorMessage);
                        return true;
                    }
                    //
                    // Check that the value is with the permitted max/min value range
                    //
                    if (Convert.ToDecimal(paramValue) > Maximum ||
                        Convert.ToDecimal(paramValue) < Minimum)
                    {
                        ShowData("", noOfBytes, out errorMessage);
                        errorMessage = "Value of the field returned is outside the allowable range";
                        return false;
                    }

                    if (!ShowData(paramValue, noOfBytes, out errorMessage, true))
                    {
                       
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, false);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
        
        /// <summary>
        /// Writes the value of the component to the device register
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                //
                // Convert to bytes in little endian
                //
                byte[] val = Helper.ToByteArray(Value.ToString(), noOfBytes);

                ResponseStatus responseStatus = QuickCommands.WriteFlashRegisterMemory(val, regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                //Return if the write operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, true);
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes the value to the device register
        /// </summary>
        /// <param name="paramValue">Value to write</param>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                //
                // Convert to bytes in little endian
                //
                byte[] val = Helper.ToByteArray(paramValue, noOfBytes);

                ResponseStatus responseStatus = QuickCommands.WriteFlashRegisterMemory(val, regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                //Return if the write operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramReadValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, true);
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a CSV (Comman seperated values) string that contains required values needed to create a CSV file of the device configuration.
        /// This is used to generate a CSV of the port configuration.
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">no of bytes</param>
        /// <param name="CSV">The CSV line that is built by the read operation</param>
        /// <param name="errorMessage">An error message returned if an error occurs</param>
        /// <returns>Returns true if the operation succeeded otherwise it returns false</returns>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = ""; //Clear the error message
            CSV = ""; //Set it empty intially
            object Val="";
            try
            {
                // Read the register to get the set bit
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // The raw bytes go to the line before the status is checked, using the same
                // offsets as RegisterComboBox, offset 4 for 1, 2 or 4 bytes and offset 6
                // otherwise.
                switch (noOfBytes)
                {
                    case 1:
                    case 2:
                    case 4:
                        CSV += ("0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",");
                        break;
                    default:
                        CSV += ("0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ","); //Append register address and value to the CSV line
                        break;
                }

                //Return if the read operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);

                    //
                    // If not accepted value from reader return in n_a
                    //
                    if ((paramValue == "255" && noOfBytes == 1) ||
                        (paramValue == "65535" && noOfBytes == 2) ||
                        (paramValue == "4294967295" && noOfBytes == 4))
                    {
                        ShowData("", noOfBytes, out errorMessage);
                        // An unset register leaves the line as just the hex column and a trailing
                        // comma.
                        return true;
                    }
                    //
                    // Check that the value is with the permitted max/min value range
                    //
                    if (Convert.ToDecimal(paramValue) > Maximum ||
                        Convert.ToDecimal(paramValue) < Minimum)
                    {
                        ShowData("", noOfBytes, out errorMessage);
                        errorMessage = "Value of the field returned is outside the allowable range";
                        CSV += errorMessage;
                        // Range and display problems go into the line as text but still return
                        // true; only a failed read returns false.
                        return true;
                    }

                    if (!ShowData(paramValue, noOfBytes, out errorMessage, true))
                    {
                        CSV += errorMessage;
                        return true;
                    }

                    // Value is appended, not the read string. After "N/A" or a failed display this
                    // could be an earlier value.
                    CSV += Value; //Append actual value to the CSV line


                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, false);
                    //
                    // Add error message to CSV
                    //
                    CSV += errorMessage; //Returns only error message and no value for the register
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        #endregion

    }
}
