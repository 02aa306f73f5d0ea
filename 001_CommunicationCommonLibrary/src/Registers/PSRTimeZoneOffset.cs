/*
 * Binds a combo box to a two-byte time-zone offset register through the key/value list held in
 * Tag. The keys are time strings of the kind DateUtil produces from a stored value, and the values
 * are the texts shown. DisplayList binds that list. ShowData and FormatData map a stored value or
 * a key to an item, and the two WriteData overloads parse a key's hour, minute and second digits
 * and write DateUtil.ToSensorTime of them as two bytes. ShowData and FormatData cast DataSource
 * back to a BindingSource over a List<KeyValuePair<string, string>>, so DisplayList has to bind
 * that list before they are used.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Registers;
using CommunicationCommonLibrary.Response;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Connection.Transmitter;


namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// TimeZone offset.
    /// </summary>
    public class PSRTimeZoneOffset : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRTimeZoneOffset class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRTimeZoneOffset(object paramArg) : base(paramArg)
        {
            // Refresh redraws the control once the base constructor has run.
            Refresh();
        }

        /// <summary>
        /// Display list.
        /// </summary>        
        public override void DisplayList()
        {
            // With no list in Tag there is nothing to bind, so the current binding is left
            // unchanged.
            if (this.Tag == null)
            {
                return;
            }
            
            // DataSource is cleared before Items.Clear because WinForms does not allow Items to be
            // changed while a data source is set.
            this.DataSource = null;
            this.Items.Clear();
            // The members are set before the new data source, so binding uses Key as the stored
            // value and Value as the shown text.
            this.DisplayMember = "Value";
            this.ValueMember = "Key";
            // The BindingSource wraps Tag directly, and ShowData and FormatData read the list back
            // from it.
            this.DataSource = new BindingSource(this.Tag, null);
        }

        /// <summary>
        /// show data.
        /// </summary>
        /// <param name="paramValue">para</param>
        /// <param name="noOfBytes">number of bytes</param>
        /// <param name="errorMessage">show error message</param>
        /// <param name="IsRawTransmitterData">whether raw data</param>
        /// <returns>show state</returns>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            string displayText;

            try
            {
                errorMessage = "";
                // Raw data is the stored two-byte value as decimal text. It is converted to a time
                // string and selected as a key.
                if (IsRawTransmitterData)
                {
                    // Non-numeric text, or a value outside 0 to 65535, makes Convert.ToUInt16
                    // throw, and the outer catch returns that as errorMessage.
                    displayText = DateUtil.SensorTimeToDisplayTime(Convert.ToUInt16(paramValue), false);
                    this.SelectedValue = displayText;
                }
                else
                {
                    // Non-raw data is already a key. Failures in this branch, such as a DataSource
                    // that is not the expected list, are swallowed, and the method still returns
                    // true.
                    try
                    {
                        BindingSource TimeZone = (BindingSource)this.DataSource;
                        List<KeyValuePair<string, string>> listData = (List<KeyValuePair<string, string>>)TimeZone.DataSource;

                        int defaultIndex = 0;

                        // The loop keeps the last matching index. With no match, index 0 is
                        // selected.
                        for (int i = 0; i < listData.Count; i++)
                        {
                            if (listData[i].Key == paramValue)
                            {
                                defaultIndex = i;
                            }
                        }

                        if (this.Visible)
                        {
                            this.SelectedIndex = defaultIndex;
                            return true;
                        }

                        // While hidden, the selection is put off until the next VisibleChanged event, because
                        // selecting on a hidden bound combo may not hold. The handler removes
                        // itself so it runs only once.
                        EventHandler visibleChangedHandler = null;
                        visibleChangedHandler = (param0, param1) =>
                        {
                            this.SelectedIndex = defaultIndex;
                            this.VisibleChanged -= visibleChangedHandler;
                        };

                        this.VisibleChanged += visibleChangedHandler;

                    }
                    catch (Exception) { }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// format data.
        /// </summary>
        /// <param name="paramValue">para</param>
        /// <param name="noOfBytes">bytes</param>
        /// <param name="formattedText">formatted text</param>
        /// <param name="errorMessage">format report</param>
        /// <returns>format store</returns>
        public override bool FormatData(string paramValue, int noOfBytes, out string formattedText, out string errorMessage)
        {
            errorMessage = "";
            formattedText = "";
            try
            {
                BindingSource TimeZone = (BindingSource)this.DataSource;
                List<KeyValuePair<string, string>> listData = (List<KeyValuePair<string, string>>)TimeZone.DataSource;

                for (int i = 0; i < listData.Count; i++)
                {
                    // The stored value is converted again on each pass, and the first item whose
                    // key equals it supplies formattedText. No match leaves an empty string. Any
                    // failure is swallowed, so the method always returns true.
                    if (listData[i].Key == DateUtil.SensorTimeToDisplayTime(Convert.ToUInt16(paramValue), false))
                    {
                        formattedText = listData[i].Value;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// write data.
        /// </summary>
        /// <param name="regAddress">address</param>
        /// <param name="noOfBytes">bytes</param>
        /// <param name="errorMessage">write report</param>
        /// <returns>write state</returns>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The selected key is read as three two-digit numbers at positions 0, 3 and 6, so
                // "05:30:00" gives ToSensorTime(5, 30, 0). A shorter key or non-digit text throws
                // and ends up as errorMessage.
                ushort data = DateUtil.ToSensorTime(Convert.ToInt16(((string)this.SelectedValue).Substring
                    (0, 2)), Convert.ToInt16(((string)this.SelectedValue).Substring(3, 2)), Convert.ToInt16(((string)this.SelectedValue).Substring(6, 2)));

                // BitConverter.GetBytes on a ushort gives two bytes in the machine's byte order.
                ResponseStatus responseStatus = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(data),
                regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    // The reply to the write is processed, but its text is not used.
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, true);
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
        /// write data
        /// </summary>
        /// <param name="paramValue">parameter</param>
        /// <param name="regAddress">address</param>
        /// <param name="noOfBytes">number of bytes</param>
        /// <param name="errorMessage">write error</param>
        /// <returns>write state</returns>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            ResponseStatus responseStatus;

            UInt16 data = 0;
            try
            {
                // "65535" is written unchanged as the two-byte marker instead of being parsed as a
                // time.
                if (paramValue == "65535")
                {
                    data = 65535;
                }
                else
                {
                    // Other text is parsed like a selected key, as two digits at positions 0, 3
                    // and 6.
                    data = DateUtil.ToSensorTime(Convert.ToInt16(paramValue.Substring(0, 2)), Convert.ToInt16(paramValue.Substring
                        (3, 2)), Convert.ToInt16(paramValue.Substring(6, 2)));
                }

                responseStatus = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(data),
                regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, true);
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
