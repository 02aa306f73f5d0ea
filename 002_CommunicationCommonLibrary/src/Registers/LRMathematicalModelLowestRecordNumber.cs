/*
 * Shows a record-number register as text and displays the value 0xFFFF as 0. ReadData and
 * GetCSVLine both start with the base class read and then apply that mapping to Text. GetCSVLine
 * also prefixes the raw register bytes in hex.
 */
using System;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class LRMathematicalModelLowestRecordNumber : RegisterTextBox
    {
        public LRMathematicalModelLowestRecordNumber(Object paramArg)
            : base(paramArg)
        {
        }

        /// <summary>
        /// A failed base read returns false; a text that does not parse as a number throws and
        /// returns false.
        /// </summary>
        public override bool ReadData(String regAddress, Int32 noOfBytes, out string errorMessage)
        {
            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    return false;
                }
                if (Convert.ToUInt32(Text) == 0xFFFF)
                {
                    Text = ("0");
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
        /// Produces 0x, the raw bytes, a comma, then the displayed value. It calls base.ReadData
        /// directly and repeats the mapping itself instead of using this class's ReadData.
        /// </summary>
        public override bool GetCSVLine(String regAddress, Int32 noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";
            object rtnVal = "";
            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    return false;
                }

                // Raw bytes are copied from the port's last message body, starting at index 4 for
                // 1-, 2- or 4-byte registers and at index 6 otherwise. A body too short for the
                // range throws, and the method returns false.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, (int)noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, (int)noOfBytes).ToArray()) + ",";
                }

                if (Convert.ToUInt32(Text) == 0xFFFF)
                {
                    Text = ("0");
                }

                // Text is already mapped, so a raw 0xFFFF register gives a line ending in ,0.
                CSV += this.Text;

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
