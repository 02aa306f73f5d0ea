/*
 * Shows a 32-bit flash register as a sensor ID on the inherited ucSensorID fields, split into a
 * version byte and a serial number, and reads and writes that register on the reader. The top 8
 * bits go to txtVersionNumber as two hex digits, and the low 24 bits go to txtSerialNumber in
 * decimal. WriteData joins the two fields back into one value. The value 0xFFFFFFFF is handled
 * separately in both directions and shown as version 00 with serial N/A. Reads decode the reply
 * from the shared Connection.Transmitter.Port.tcpMessage right after the command.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterSensorIDTextBox : ucSensorID, IRegisterControl
    {
        #region Constructor

        public RegisterSensorIDTextBox(object paramArg)
        {
            Dock = DockStyle.Fill;
        }
        #endregion

        #region IRegisterControl Members
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// paramValue must be a decimal UInt32 string; for example, 167772283 (0x0A00007B) shows
        /// version 0A and serial 123.
        /// </summary>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                if (Convert.ToUInt32(paramValue) == UInt32.MaxValue)
                {
                    //  Display serial # as 0x00 with a space with N/A when the value read is 0xFFFFFFFF
                    this.txtVersionNumber.Text = "00";
                    this.txtSerialNumber.Text = "N/A";
                }
                else
                {
                    // Masking with 0xFF000000 and shifting right by 24 keeps only the top byte,
                    // and ToString("X") with PadLeft turns it into two uppercase hex digits.
                    byte myVer = Convert.ToByte((Convert.ToUInt32(paramValue) & Convert.ToUInt32("FF000000", 16)) >> 24);
                    string Ver = string.Format("{0:D2}", myVer.ToString("X").PadLeft(2, '0'));

                    this.txtVersionNumber.Text = Ver;
                    // The low 24 bits are shown in decimal, so the serial ranges from 0 to
                    // 16777215.
                    this.txtSerialNumber.Text = (Convert.ToUInt32(paramValue) & Convert.ToUInt32("FFFFFF", 16)).ToString();
                }
                return true;
            }
            catch (System.Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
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
                    if (!this.ShowData(regValue, noOfBytes, out errorMessage))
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
            ResponseStatus cmdStatus = ResponseStatus.ERROR;
            errorMessage = "";
            UInt32 n32ConValue = 0;
            try
            {
                // The N/A marker that ShowData sets for 0xFFFFFFFF turns back into 0xFFFFFFFF
                // here, so writing back an unedited read sends the same value.
                if (this.txtSerialNumber.Text == "N/A")
                {
                    //  Writing 0xFFFFFFFF when N/A are inputs for Serial #
                    n32ConValue = Convert.ToUInt32(UInt32.MaxValue);
                }
                else
                {
                    // The version field is parsed as hex and moved into the top byte: version 0A
                    // and serial 123 give (10 << 24) + 123 = 167772283. The serial is added, not
                    // masked, so it must stay below 16777216 to leave the version byte unchanged.
                    byte myVer = System.Byte.Parse(this.txtVersionNumber.Text, NumberStyles.HexNumber);
                    n32ConValue = (UInt32)myVer << 24;
                    n32ConValue += Convert.ToUInt32(this.txtSerialNumber.Text.Trim());
                }

                // Helper.ToByteArray receives the combined value as a decimal string, together
                // with the register size.
                cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(n32ConValue.ToString(), noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
        /// Writes paramValue, a decimal UInt32 string, without touching the fields. It also builds
        /// the "(0xVV) serial" text, or "(0x00) N/A" for 0xFFFFFFFF. A value that does not convert
        /// to UInt32 throws and is returned in errorMessage.
        /// </summary>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            ResponseStatus cmdStatus = ResponseStatus.ERROR;
            errorMessage = "";
            try
            {
                string Vnum, Ver, Snum;
                if (Convert.ToUInt32(paramValue) == UInt32.MaxValue)
                {
                    Vnum = "(0x00) N/A";
                }
                else
                {
                    byte myVer = Convert.ToByte((Convert.ToUInt32(paramValue) & Convert.ToUInt32("FF000000", 16)) >> 24);
                    Ver = string.Format("{0:D2}", myVer.ToString("X").PadLeft(2, '0'));
                    Snum = (Convert.ToUInt32(paramValue) & Convert.ToUInt32("FFFFFF", 16)).ToString();

                    Vnum = "(0x" + string.Format("{0:D2}", Ver.ToUpper()) + ") " + Snum;
                }

                cmdStatus = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
        /// The cell is "0x" plus the raw bytes as hex and a comma, then "(0xVV) serial" from the
        /// fields, such as "(0x0A) 123", or the reader error. The raw bytes start at offset 4 of
        /// the reply body for 1-, 2- and 4-byte registers, and at offset 6 otherwise.
        /// </summary>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus cmdStatus = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";
            string regHex = "";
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
                    // ShowData fills the fields first; for 0xFFFFFFFF the text becomes "(0x00)
                    // N/A".
                    ShowData(regValue, noOfBytes, out errorMessage);
                    CSV += "(0x" + this.txtVersionNumber.Text + ") " + this.txtSerialNumber.Text;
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

    }
}
