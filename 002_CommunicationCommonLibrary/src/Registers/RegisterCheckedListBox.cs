/*
 * Shows a flash register as a list of bit options with check boxes, and reads and writes that
 * register on the reader. The constructor stores a List<KeyValuePair<BitSetting, string>> in Tag,
 * and DisplayList binds it with keys as values and names as display text. ReadData decodes the
 * register into a byte, and ShowData(byte) checks each entry whose bit is set, keeping entry 0 for
 * the zero value. WriteData ORs the keys of the checked entries back into one byte. FormatData
 * maps a byte to the single entry whose key equals it, and GetCSVLine uses that for its text.
 * Replies are read from the shared Connection.Transmitter.Port.tcpMessage right after each
 * command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterCheckedListBox : CheckedListBox, IRegisterControl
    {

        #region Constructor

        public RegisterCheckedListBox(object paramArg)
        {
            // DisplayList casts Tag to List<KeyValuePair<BitSetting, string>>, so any other
            // non-null argument makes the constructor throw.
            Tag = paramArg;

            Dock = DockStyle.Fill;
            BorderStyle = BorderStyle.None;
            this.SetAutoSizeMode(AutoSizeMode.GrowAndShrink);
            DisplayList();
        }
        #endregion

        #region IRegisterControl Members

        /// <summary>
        /// Any combination of check states is accepted.
        /// </summary>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Selects the entry whose Key equals paramValue through ValueMember; the check states are
        /// not touched.
        /// </summary>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                SelectedValue = paramValue;
                return true;
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the check states from a register byte. All boxes are cleared first. Then either
        /// entry 0 alone is checked for zero, or each later entry whose key's bit is set in flags
        /// is checked. Returns false with an error when flags is non-zero but matches no entry.
        /// </summary>
        public virtual bool ShowData(byte flags, int noOfBytes, out string errorMessage)
        {
            try
            {
                System.Boolean flag = false;
                errorMessage = "";

                for (int i = 0; i < Items.Count; i++)
                    SetItemChecked(i, false);

                // Zero is shown by checking entry 0, so the list must start with the entry for the
                // zero value. With an empty list SetItemChecked throws, and the catch reports it.
                if (flags == 0)
                {
                    SetItemChecked(0, true);
                    flag = true;

                    return true;
                }
                for (int i = 1; i < Items.Count; i++)
                {
                    KeyValuePair<BitSetting, string> bitrule = (KeyValuePair<BitSetting, string>)Items[i];

                    // Dividing by the key and testing for an odd result checks the key's bit when
                    // the key is a single power of two. For flags 5 (binary 101), key 4 gives 5/4
                    // = 1, which is odd, so the entry is checked; key 2 gives 5/2 = 2, which is
                    // even, so it stays unchecked.
                    if ((flags / (byte)bitrule.Key) % 2 == 1)
                    {
                        SetItemChecked(i, true);
                        flag = true;
                    }
                }
                // flag stays false when no bit of a non-zero byte matches any entry; for example,
                // flags 8 against keys 1, 2 and 4 gives the even quotients 8, 4 and 2.
                if (!flag)
                {
                    errorMessage = "Reader returned an invalid value";
                    return false;
                }
                return true;
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Binds the list held in Tag to the control; does nothing when no list was given.
        /// </summary>
        private void DisplayList()
        {
            if (Tag == null)
                return;

            // DataSource is cleared before Items.Clear because WinForms does not allow Items to be
            // changed while a data source is bound.
            this.DataSource = null;
            this.Items.Clear();

            this.DataSource = new BindingSource(Tag, null);
            this.DisplayMember = "Value";
            this.ValueMember = "Key";
            // The height grows with the entry count, adding PreferredHeight plus 2 pixels for each
            // entry.
            this.Height = ((List<KeyValuePair<BitSetting, string>>)Tag).Count * (PreferredHeight + 2);
            this.Refresh();
        }

        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus cmdStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    System.Diagnostics.Debug.WriteLine("--RegisterCheckedListBox: regValue->" + regValue);
                    // Convert.ToByte needs the decoded value as a decimal from 0 to 255; anything
                    // else throws and is reported through errorMessage.
                    if (!this.ShowData(Convert.ToByte(regValue), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, false);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Sends the combined bits of the checked items, converted to noOfBytes
                // bytes.
                byte flags = 0;
                // For example, checked entries with keys 1 and 4 give flags 5, which is sent as
                // the string "5". With nothing checked, 0 is written, and ShowData shows that by
                // checking entry 0.
                foreach (KeyValuePair<BitSetting, string> item in CheckedItems)
                    flags |= (byte)item.Key;
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(flags.ToString(), noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, true);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes paramValue, a decimal string, without reading or changing the check states.
        /// </summary>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, true);
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Produces "0x" plus the raw bytes as hex, a comma, then the FormatData text for the byte,
        /// or the reader error when the read fails. The raw bytes come from offset 4 of the reply
        /// body for 1-, 2- and 4-byte registers, and from offset 6 otherwise.
        /// </summary>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus cmdStatus = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";
            string regHex;
            try
            {
                cmdStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (cmdStatus == ResponseStatus.OK)
                {
                    string regValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);

                    // FormatData looks for an entry whose key equals the whole byte, so a
                    // combination such as 5 that has no entry of its own adds no text to the cell.
                    FormatData(Convert.ToByte(regValue), noOfBytes, out regHex, out errorMessage);
                    CSV += regHex;

                    System.Diagnostics.Debug.WriteLine("RegisterCheckListBox: this:" + this);
                    // The check states are refreshed only when the list has entries, because
                    // ShowData on an empty list would fail on entry 0.
                    if (Items.Count != 0)
                        ShowData(Convert.ToByte(regValue), noOfBytes, out errorMessage);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(cmdStatus, false);
                    CSV += errorMessage;
                    return false;
                }
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Maps a register byte to the display name of the entry whose key equals it exactly,
        /// reading the list back through the BindingSource that DisplayList created. Returns false
        /// with an error when no entry matches. There is no try block here, so calling it before a
        /// list is bound throws on the null BindingSource.
        /// </summary>
        public virtual bool FormatData(byte flags, int noOfBytes, out string formattedText, out string errorMessage)
        {
            System.Boolean flag = false;

            errorMessage = "";
            formattedText = "";

            BindingSource bs;
            bs = (BindingSource)this.DataSource;
          
            List<KeyValuePair<BitSetting, string>> bitrules;
            bitrules = (List<KeyValuePair<BitSetting, string>>)bs.DataSource;

            int iStartIndex = 0;

            for (int i = 0; i < bitrules.Count; i++)
            {
                if ((byte)bitrules[i].Key == flags)
                {
                    iStartIndex = i;
                    flag = true;
                    formattedText = bitrules[i].Value;
                    break;
                }
            }

            if (!flag)
            {
                errorMessage = "Reader returned an invalid value";
                return false;
            }
            return true;
        }

    }
}
