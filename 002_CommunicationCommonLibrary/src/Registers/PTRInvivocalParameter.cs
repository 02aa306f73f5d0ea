/*
 * Shows and edits, in a text box, a four-byte register whose bits form a single-precision float.
 * ReadData and GetCSVLine take the processed reply as a decimal UInt32 and reinterpret its bits as
 * a float. They pass the float's text, or N/A for NaN, to ShowData, which reformats it. WriteData
 * turns the text back into the float's bytes, while the overload taking paramValue hands the
 * string to Helper.ToByteArray instead. ValidateData only checks that the text parses as a
 * decimal.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Event;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Registers;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRInvivocalParameter :RegisterTextBox
    {        
        /// <summary>
        /// Overlays a float and a UInt32 on the same four bytes, so writing one field and reading
        /// the other reinterprets the bits without any numeric conversion.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct UIntFloat
        {
            [FieldOffset(0)]
            public float FloatValue;
            [FieldOffset(0)]
            public UInt32 IntValue;
        }

        /// <summary>
        /// Assembles four bytes from index onward in little-endian order, the first byte lowest:
        /// bytes 01 02 03 04 give 0x04030201. An array shorter than index + 4 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static UInt32 ToUInt32(byte[] value, int index)
        {

            return (UInt32)(value[0 + index] | value[1 + index] << 8 |
              value[2 + index] << 16 | value[3 + index] << 24);
        }

        /// <summary>
        /// Passes for any text that decimal.Parse accepts in the current culture. N/A, the text
        /// shown for NaN, fails with the parser's message.
        /// </summary>
        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                decimal sensorTimePrameterValue = decimal.Parse(Text);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        public PTRInvivocalParameter(Object paramArg)
            : base(paramArg)
        {
        }

        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            ResponseStatus responseStatus;
            string finalResponse = string.Empty;
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    string l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    // The bits are reinterpreted, not converted; GetBytes and ToSingle use the
                    // same byte order, so 1065353216 (0x3F800000) yields 1.0. A non-numeric or
                    // out-of-range reply makes Convert.ToUInt32 throw into the catch.
                    float sensorTimeParam = BitConverter.ToSingle(BitConverter.GetBytes(Convert.ToUInt32(l_strResponse)), 0);
                    if (sensorTimeParam.ToString() == "NaN")
                    {
                        finalResponse = "N/A";
                    }
                    else
                    {
                        // Shows up to 13 decimals with trailing zeros dropped, so 0.25 stays 0.25
                        // and 1.0 shows as 1.
                        finalResponse = sensorTimeParam.ToString(@"0.#############");
                    }
                    if (!ShowData(finalResponse, noOfBytes, out errorMessage))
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
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Normalises the display text: empty or 4294967295 shows N/A, text that parses as a float
        /// is reformatted to at most 13 decimals, and anything else, such as N/A, is shown as
        /// given. Always returns true.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            float floatValue = 0.0f;
            errorMessage = "";

            Text = paramValue;
            if (paramValue == "" || paramValue == "4294967295")
            {
                this.Text = "N/A";
            }
            else if (float.TryParse(this.Text, out floatValue))
            {
                this.Text = floatValue.ToString(@"0.#############");

            }
            else
            {
                this.Text = paramValue;
            }
            return true;
        }

        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Text is converted with the current culture, and BitConverter gives the float's
                // four bytes in machine order. N/A or other non-numeric text throws
                // FormatException into the catch. The array is four bytes whatever noOfBytes is.
                float sensorTimePrameterValue = Convert.ToSingle(this.Text);
                byte[] sensorTimePrameter = BitConverter.GetBytes(sensorTimePrameterValue);
                ResponseStatus responceStatus = QuickCommands.WriteFlashRegisterMemory(sensorTimePrameter, regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responceStatus == ResponseStatus.OK)
                {
                    string l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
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
        /// Sends paramValue through Helper.ToByteArray with noOfBytes rather than through the float
        /// encoding of the other overload, and leaves the text box unchanged.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus responceStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responceStatus == ResponseStatus.OK)
                {
                    string l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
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
        /// Two CSV columns: the raw register bytes after 0x, taken from offset 4 of the message
        /// body for 1, 2 or 4 byte reads and from offset 6 otherwise, then the decoded float text
        /// as ReadData would produce it.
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
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV = CSV + "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";

                if (responseStatus == ResponseStatus.OK)
                {
                    string displayValue;
                    string l_strResponse = ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes);
                    float sensorTimeParam = BitConverter.ToSingle(BitConverter.GetBytes(Convert.ToUInt32(l_strResponse)), 0);
                    if (sensorTimeParam.ToString() == "NaN")
                    {
                        displayValue = "N/A";
                    }
                    else
                    {
                        displayValue = sensorTimeParam.ToString(@"0.#############");
                    }
                    // ShowData always returns true, so an OK status always ends with true and the
                    // normalised Text in the second column.
                    ShowData(displayValue, noOfBytes, out errorMessage);
                    CSV = CSV + Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus, false);
                    CSV = CSV + errorMessage;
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
