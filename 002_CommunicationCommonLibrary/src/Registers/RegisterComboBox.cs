using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Drop-down register control that maps a register byte to a named BitSetting. Tag holds a List
    /// of KeyValuePair&lt;BitSetting, string&gt; bound through a BindingSource, and FormatData and
    /// ShowData cast to that exact type.
    /// </summary>
    public class RegisterComboBox : ComboBox, IRegisterControl
    {
        /// <summary>
        /// Creates a ComboBox instance
        /// </summary>
        /// <param name="paramArg">Instance argument (data source = List of KeyValuePairs)</param>
        public RegisterComboBox(object paramArg)
        {
            //
            // Set default properties
            //
            this.Anchor = (System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom);
            // Tag stores the list so DisplayList can rebind it later; with a null Tag the list
            // stays empty.
            this.Tag = paramArg;
            // DropDownList lets the user pick only listed settings, so SelectedValue is always one
            // of the BitSetting keys.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FlatStyle = FlatStyle.Flat;
            this.Dock = DockStyle.Fill;

            //
            // Bind data to combo box
            //
            DisplayList();
        }

        #region IRegisterControl Members

        /// <summary>
        /// Validates that the user entered a correct value for the component
        /// </summary>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return  true;
        }

        /// <summary>
        /// Displays a value onto the component
        /// </summary>
        /// <param name="paramValue">value returned from the reader which needs to be displayed onto the component</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        /// <param name="IsRawTransmitterData">Specifies whether the value being passed (paramValue) is raw data
        /// from the transmitter or is it already formatted.
        /// e.g when called from ReadData it is raw data because it extracts the value from the readers response
        /// whereas when called from CsvLoaded the value is formatted to enable it to be compared with other CSV files
        /// </param>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";

                // If value is read from register, it is a numeric string and we need to convert it to the setting
                if (IsRawTransmitterData)
                {
                    // Register values arrive as decimal or "0x"-prefixed strings. Only the low
                    // byte is kept before it is cast to BitSetting; for example "0x102" parses as
                    // 258 and truncates to 2.
                    this.SelectedValue = (BitSetting)(Byte)(paramValue.StartsWith("0x") ? Convert.ToUInt32(paramValue.Substring(2), 16) : uint.Parse(paramValue));
                }
                else
                {
                    // Read value from CSV files for comparison, so it is already an int and we don't need to convert it.
                    // If value is read from file, it is a decimal number and we need to convert it to Int
                    try
                    {
                        BindingSource binding = (BindingSource)this.DataSource;
                        List<KeyValuePair<BitSetting, string>> data = (List<KeyValuePair<BitSetting, string>>)binding.DataSource;
                        int defaultIndex = 0;

                        for (int i = 0; i < data.Count; ++i)
                        {
                            // If several entries match, the last one wins; if none match, index 0,
                            // the first entry, is used.
                            if ((Byte)data[i].Key == Convert.ToByte(paramValue))
                                defaultIndex = i;
                        }

                        if (this.Visible)
                        {
                            this.SelectedIndex = defaultIndex;
                            return true;
                        }

                        EventHandler visibleChangedHandler = null;
                        // Setting SelectedIndex before the control is shown would not hold, so the
                        // selection is deferred to the first visibility change, and the handler
                        // removes itself so it runs only once.
                        visibleChangedHandler = (sender, e) =>
                        {
                            this.SelectedIndex = defaultIndex;
                            this.VisibleChanged -= visibleChangedHandler;
                        };
                        this.VisibleChanged += visibleChangedHandler;
                    }
                    catch (Exception) //Whenever an error occurs use the baseline value provided always as this indicated we are reading a new transmitter
                    { }
                }
                // An empty Text means SelectedValue matched no entry in the list, so the read
                // value is reported as invalid.
                if (this.Text == "")
                {
                    errorMessage = "Reader returned an invalid value";
                    return false;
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
        /// DataSource is cleared before Items, because Items cannot be changed while it is
        /// data-bound. The member names match the Key and Value properties of KeyValuePair.
        /// </summary>
        public virtual void DisplayList()
        {
            if (this.Tag == null) return;
            this.DataSource = null;
            this.Items.Clear();
            this.DisplayMember = "Value";
            this.ValueMember = "Key";
            this.DataSource = new BindingSource(this.Tag, null);
            this.RefreshItems();
        }

        /// <summary>
        /// Reads the register from the device
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // Return if the operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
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
        /// Writes the selected value of the component to the device register
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus;
                // A 1-byte register is written as a single byte; any other size is written as a
                // 2-byte little-endian UInt16, even if noOfBytes is larger.
                if (noOfBytes == 1)
                {
                    byte[] val = new byte[1];
                    val[0] = Convert.ToByte(this.SelectedValue);
                    responseStatus = QuickCommands.WriteFlashRegisterMemory(val, regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    responseStatus = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(Convert.ToUInt16(this.SelectedValue)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }

                // Return if the operation was successful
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
                ResponseStatus responseStatus;
                if (noOfBytes == 1)
                {
                    byte[] val = new byte[1];
                    // paramValue must be a decimal string. Convert throws on a "0x" prefix or an
                    // out-of-range value, and that exception is rethrown.
                    val[0] = Convert.ToByte(paramValue);
                    responseStatus = QuickCommands.WriteFlashRegisterMemory(val, regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    responseStatus = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(Convert.ToUInt16(paramValue)), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }

                // Return if the operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    string responseParamValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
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
        /// Returns the formatted text to go into a CSV. This is used to ensure that the list of properties are displayed consistently.
        /// </summary>
        /// <param name="paramValue">Read value</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="formattedText">Formatted text wanting to be displayed</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool FormatData(string paramValue, int noOfBytes, out string formattedText, out string errorMessage)
        {
            // Looks up the display name of a setting for the CSV line. It always returns true, and
            // leaves formattedText empty when nothing matches.
            errorMessage = "";
            formattedText = "";
            try
            {
                BindingSource binding = (BindingSource)this.DataSource;
                List<KeyValuePair<BitSetting, string>> data = (List<KeyValuePair<BitSetting, string>>)binding.DataSource;
                for (int i = 0; i < data.Count; ++i)
                {
                    // Only the first matching entry is used, whereas ShowData picks the last
                    // match.
                    if ((Byte)data[i].Key == Convert.ToByte(paramValue))
                    {
                        formattedText = data[i].Value;
                        break;
                    }
                }
            }
            catch (Exception) //When the transmitter gets re-programmed eventhough its the same type the reader gives back different values
            { }

            return true;
        }

        /// <summary>
        /// Builds a CSV (Comman seperated values) string that contains required values needed to create a CSV file of the device configuration.
        /// This is used to generate a CSV of the port configuration.
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="CSV">The CSV line that is built by the read operation</param>
        /// <param name="errorMessage">An error message returned if an error occurs</param>
        /// <returns>Returns true if the operation succeeded otherwise it returns false</returns>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = ""; //Clear the error message
            CSV = ""; //Set it empty intially
            String formattedText = "";

            try
            {
                // Read the register to get the set bit
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // In the response body, the register value starts at offset 4 for 1-, 2- and
                // 4-byte reads and at offset 6 for other sizes. The hex is appended before the
                // status is checked, so an error line still starts with the raw bytes.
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

                //
                // Return if the operation was successful
                //
                if (responseStatus == ResponseStatus.OK)
                {
                    string paramValue = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    FormatData(paramValue, noOfBytes, out formattedText, out errorMessage);
                    CSV += formattedText;

                    //Display Current Value Read
                    ShowData(paramValue, noOfBytes, out errorMessage, true); //Display Current Baseline Value. Raw Transmitter Data so True to get Decimal Value
                    return true; //Do Not Add Error Messages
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
