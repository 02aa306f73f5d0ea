/*
 * Shows this register in a RegisterComboBox, overriding ShowData to pick the entry either by value
 * from raw device data or by list position from a matching key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRProductionModeEnabled : RegisterComboBox
    {
        public PMRProductionModeEnabled(Object paramArg)
            : base(paramArg)
        {
        }

        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            BindingSource sourceList;
            List<KeyValuePair<ushort, string>> list;

            try
            {
                errorMessage = "";
                // Raw data: "0x" is stripped and the rest parsed by uint.Parse as decimal, so
                // "0x1" gives 1; the result is cast to ushort and set as SelectedValue.
                if (IsRawTransmitterData)
                {
                    this.SelectedValue = (ushort)uint.Parse(paramValue.Replace("0x", ""));
                }
                else
                {
                    int index;
                    try
                    {
                        // Assumes DataSource is a BindingSource over a List<KeyValuePair<ushort,
                        // string>>; any other shape, or a paramValue that Convert.ToByte rejects,
                        // is swallowed by the inner catch and the method still returns true with
                        // an empty errorMessage.
                        sourceList = (BindingSource)this.DataSource;
                        list = (List<KeyValuePair<ushort, string>>)sourceList.DataSource;
                        int defaultIndex = 0;
                        // The loop does not stop at a match, so with duplicate keys the last one
                        // wins, and with no match index 0 is chosen; e.g. keys 0 and 1 with
                        // paramValue "1" select index 1.
                        for (index = 0; index < list.Count; index++)
                        {
                            if (list.ElementAt(index).Key == Convert.ToByte(paramValue))
                            {
                                defaultIndex = index;
                            }
                        }

                        if (this.Visible)
                        {
                            this.SelectedIndex = defaultIndex;
                            return true;
                        }

                        // While hidden, the selection is deferred until the control's visibility changes,
                        // because the index may not take effect while the control is hidden. The
                        // handler removes itself, so it runs only once.
                        EventHandler visibleChangedHandler = null;

                        visibleChangedHandler = (s, eargs) =>
                        {
                            this.SelectedIndex = defaultIndex;
                            this.VisibleChanged -= visibleChangedHandler;
                        };

                        this.VisibleChanged += visibleChangedHandler;
                    }
                    catch (Exception)
                    {

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
