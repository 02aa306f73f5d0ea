/*
 * Converts a four-byte register to and from "major.minor.build" text in a RegisterTextBox. On
 * read, the processed reply is parsed as a number, split into its four bytes and formatted by
 * getAppVersionString. On write, getAppVersionBytes parses the text back into four bytes, refusing
 * anything that is not three parts within byte, byte and UInt16 range. Device replies come from
 * the shared Transmitter.Port.tcpMessage after each command, and failures return false, sometimes
 * with an empty errorMessage. ValidateData and FormatData accept any input, so malformed text is
 * caught only when a write is attempted.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRAppVersion : RegisterTextBox
    {
        /// <summary>
        /// Count of dot-separated parts getAppVersionBytes requires; exactly three are accepted.
        /// </summary>
        private const int APPVERSIONNUMOFCOMPONENTS = 3;   // The number of components (periods).
        /// <summary>
        /// Size of the byte array built for writing and expected from the number read.
        /// </summary>
        private const int APPVERSIONNUMOFBYTES = 4;        // The number of bytes.


        public PSRAppVersion(Object paramArg)
            : base(paramArg)
        {
        }
        /// <summary>
        /// Puts the already formatted version text into the control without checking it.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            errorMessage = "";
            this.Text = paramValue;
            return true;
        }
        private void printAppVersionBytes(byte[] AppVersionBytes)
        {
        }

        /// <summary>
        /// Byte 3 is the major number, byte 2 the minor, and bytes 1 and 0 the build, high then
        /// low. E.g. "16909060" is 0x01020304, bytes 4, 3, 2, 1 on a little-endian host, giving
        /// build 3 * 256 + 4 = 772 and "1.2.772". A non-numeric or out-of-range regValue throws to
        /// the caller.
        /// </summary>
        private String getAppVersionString(String regValue)
        {
            byte[] AppVersionBytes = BitConverter.GetBytes(Convert.ToUInt32(regValue));

            if (AppVersionBytes.Length != APPVERSIONNUMOFBYTES)
            {  // appVersionBytes length is not set correctly.
                return "";
            }

            printAppVersionBytes(AppVersionBytes);

            UInt16 buildNum = (UInt16)Convert.ToUInt16((AppVersionBytes[1] << 8) + AppVersionBytes[0]);
            byte minorNum = (byte)Convert.ToByte(AppVersionBytes[2]);
            byte majorNum = (byte)Convert.ToByte(AppVersionBytes[3]);

            regValue = majorNum + "." + minorNum + "." + buildNum;
            return regValue;
        }

        /// <summary>
        /// Inverse of getAppVersionString: "1.2.300" puts major 1 in byte 3, minor 2 in byte 2, and
        /// build 300 (0x012C) as 0x01 in byte 1 and 0x2C in byte 0, i.e. { 44, 1, 2, 1 }. Returns
        /// null instead of throwing when there are not three parts or a part fails to parse, e.g.
        /// "1.2", "1.256.0" or "1.2.70000".
        /// </summary>
        private byte[] getAppVersionBytes(String appVersionString)
        {
            byte[] ret = new byte[APPVERSIONNUMOFBYTES];

            String[] appVersionPartString = appVersionString.Split('.');

            int n = appVersionPartString.Length;

            if (n != APPVERSIONNUMOFCOMPONENTS)
            {
                return null;
            }

            for (int i = 0; i < n; i++)
            {
                String appVerPart = appVersionPartString[i];

                bool isByteParsed = false;
                // The first two parts must fit a byte and are stored from the top: part 0 at index
                // 3, part 1 at index 2.
                if (i == 0 || i == 1)
                {
                    byte b = 0;

                    isByteParsed = byte.TryParse(appVerPart, out b);

                    if (isByteParsed)
                    {
                        ret[3 - i] = b;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (i == 2)
                {
                    UInt16 us = 0;

                    isByteParsed = UInt16.TryParse(appVerPart, out us);

                    if (isByteParsed)
                    {
                        ret[1] = (byte)(us >> 8);
                        // Subtracting the high byte shifted back up leaves the low byte: 300 - (1
                        // << 8) = 44.
                        ret[0] = (byte)(us - ((int)ret[1] << 8));
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            printAppVersionBytes(ret);

            return ret;
        }

        /// <summary>
        /// A reply that getAppVersionString cannot turn into text fails with an empty errorMessage;
        /// otherwise the outcome is that of ShowData.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;

                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (returnCode == ResponseStatus.SUCCESS)
                {
                    string value = (ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes));
                    value = getAppVersionString(value);

                    if (value == "")
                        return false;

                    if (!ShowData(value.Trim(), noOfBytes, out errorMessage))
                        return false;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, false);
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
        /// The text is converted before anything is sent, so malformed text sends no command and
        /// returns false with errorMessage still empty. Only the four converted bytes are passed,
        /// with noOfBytes as given.
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                ResponseStatus returnCode;

                byte[] appVersionBytes = getAppVersionBytes(this.Text);

                if (appVersionBytes == null)
                {
                    return false;
                }

                returnCode = QuickCommands.WriteFlashRegisterMemory(appVersionBytes, regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (returnCode == ResponseStatus.SUCCESS)
                {
                    // The processed reply is discarded; the status alone decides success.
                    ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, true);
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
        /// Same as the Text-based WriteData but for paramValue, which is converted once for the
        /// check and again for the command.
        /// </summary>
        public override bool WriteData(String paramValue, String regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus returnCode;

                byte[] appVersionBytes = getAppVersionBytes(paramValue);

                if (appVersionBytes == null)
                {
                    return false;
                }

                returnCode = QuickCommands.WriteFlashRegisterMemory(getAppVersionBytes(paramValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (returnCode == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, true);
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
        /// Builds "0x&lt;raw bytes&gt;,&lt;version text&gt;" in CSV, taking the raw bytes from
        /// offset 4 of messageBody for 1-, 2- or 4-byte sizes and offset 6 otherwise. A failed
        /// status appends the reader message; an empty conversion returns false with only the raw
        /// column present.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out String CSV, out string errorMessage)
        {
            ResponseStatus returnCode = ResponseStatus.ERROR;

            errorMessage = "";
            CSV = "";

            try
            {
                returnCode = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (returnCode == ResponseStatus.SUCCESS)
                {
                    string value = (ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes));
                    value = getAppVersionString(value);

                    if (value == "")
                        return false;

                    // ShowData's result is not checked; the version column is read back from Text.
                    ShowData(value.Trim(), noOfBytes, out errorMessage);
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(returnCode, false);
                    CSV += errorMessage;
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
        /// Always succeeds; the format is checked only by getAppVersionBytes when writing.
        /// </summary>
        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Passes the value through unchanged and never fails.
        /// </summary>
        public override bool FormatData(String paramValue, int noOfBytes, out string FormatttedData, out string errorMessage)
        {
            errorMessage = "";
            FormatttedData = paramValue;
            return true;
        }
    }
}
