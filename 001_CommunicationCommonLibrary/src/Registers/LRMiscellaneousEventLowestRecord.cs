using System;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Record-counter field that shows an erased two-byte register as 0 instead of 65535.
    /// </summary>
    public class LRMiscellaneousEventLowestRecord : RegisterTextBox
    {

        public LRMiscellaneousEventLowestRecord(object paramArg)
            : base(paramArg)
        {
        }

        ///<summary>Performs a register read and sets text to the result value, maintaining formatting.</summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base .ReadData(regAddress,noOfBytes,out errorMessage))
                {
                    // An erased two-byte register reads 0xFFFF (65535), and it is shown as 0.
                    // Non-numeric text throws in Convert.ToUInt32, and the catch returns false
                    // with the message.
                    if (Convert.ToUInt32(this.Text) == 0xFFFF)
                    {
                        this.Text = "0";
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds "raw hex,shown value" for export. It returns false when the read reports
        /// failure or anything throws.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";
            try
            {

                // This read must come first, because the hex column is copied from the reply it
                // leaves in Port.tcpMessage. A failed read returns false with its message.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    return false;
                }

                // Replies for 1, 2 or 4 bytes hold the value from body offset 4, and other lengths
                // from offset 6. A body that is too short makes GetRange throw, which returns
                // false.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                // Same erased-value rule as ReadData, so the raw 0xFFFF bytes are paired with a
                // shown value of 0.
                if (Convert.ToUInt32(this.Text) == 0xFFFF)
                {
                    this.Text = "0";
                }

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
