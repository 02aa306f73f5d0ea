using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Byte, text and version conversions used throughout the library.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Hex text of a little-endian value, most significant byte first, e.g. {0x34, 0x12} gives
        /// "1234".
        /// </summary>
        public static string BytesToString(byte[] bytes)
        {
            return string.Concat(bytes.Reverse().Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Hex dump in array order, e.g. "55 01 00"; (char)0 means no separator.
        /// </summary>
        public static string FormatBytesToString(byte[] bytes, char separator = ' ')
        {
            return FormatBytesToString(bytes, separator == (char)0 ? string.Empty : separator.ToString());
        }

        public static string FormatBytesToString(byte[] bytes, string separator)
        {
            return string.Join(separator, bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Hex text in written order, with or without "0x", e.g. "0x3F80" gives {0x3F, 0x80}.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            hex = hex.Trim();
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = hex.Substring(2);
            hex = hex.Replace(" ", string.Empty);
            if (hex.Length % 2 != 0)
                hex = "0" + hex;

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        /// <summary>
        /// Decimal text to noOfBytes bytes, least significant first.
        /// </summary>
        public static byte[] ToByteArray(this string value, int noOfBytes)
        {
            long number = long.Parse(value.Trim(), CultureInfo.InvariantCulture);
            return BitConverter.GetBytes(number).Take(noOfBytes).ToArray();
        }

        /// <summary>
        /// Hex text to decimal text, e.g. "0000FF" gives "255".
        /// </summary>
        public static string ToDecimal(string hex)
        {
            return Convert.ToUInt32(hex, 16).ToString();
        }

        public static byte[] ASCIIToBytes(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// ASCII text of the bytes without the NUL padding of register values.
        /// </summary>
        public static string BytesToASCII(byte[] bytes)
        {
            return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
        }

        public static bool ByteArraysEqual(byte[] first, byte[] second)
        {
            return first.SequenceEqual(second);
        }

        /// <summary>
        /// The frame length field: two bytes, low first, in USB mode, else one byte.
        /// </summary>
        public static byte[] GetMessageLengthBytes(ushort messageLength)
        {
            if (LibrayGlobals.MODE == "USB")
                return BitConverter.GetBytes(messageLength);
            return new byte[] { (byte)messageLength };
        }

        /// <summary>
        /// Rebuilds a received frame: sync byte, length, body, CRC (low byte first).
        /// </summary>
        public static byte[] GetTCPBytes(TCPMessage tcpMessage)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(tcpMessage.syncByte);
            bytes.AddRange(GetMessageLengthBytes(tcpMessage.messageLength));
            bytes.AddRange(tcpMessage.messageBody);
            bytes.AddRange(BitConverter.GetBytes(tcpMessage.CRC));
            return bytes.ToArray();
        }

        /// <summary>
        /// 0x00 is mg/dL and 0x01 is mmol/L.
        /// </summary>
        public static string GetGlucoseUnits(byte units)
        {
            switch (units)
            {
                case 0x00:
                    return "mg/dL";
                case 0x01:
                    return "mmol/L";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// Firmware version as major * 10000 + minor * 100 + build, e.g. "6.04.01" gives 60401.
        /// An empty fw reads the version of the connected transmitter; 0 when it cannot be read.
        /// </summary>
        public static int GetFullFirmwareVersion(string fw = "")
        {
            if (string.IsNullOrEmpty(fw))
                fw = QuickCommands.GetReaderSoftwareVersion();

            string[] parts = fw.Trim().Split('.');
            int[] multipliers = { 10000, 100, 1 };
            int version = 0;
            for (int i = 0; i < parts.Length && i < multipliers.Length; i++)
            {
                int number;
                if (!int.TryParse(parts[i].Trim(), out number))
                    return 0;
                version += number * multipliers[i];
            }
            return version;
        }

        /// <summary>
        /// Records per download block of the log a download command reads.
        /// </summary>
        public static ushort GetDownloadBlockSize(CommandID commandID, int fwFullVersion)
        {
            switch (commandID)
            {
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_SHORT_FORMAT:
                    return DownloadCommands.GetDownloadBlockSize(LogType.SENSORSHORT, fwFullVersion);
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_MEASUREMENTS_IN_RECORD_NO_RANGE_LONG_FORMAT:
                case CommandID.CMD_DOWNLOAD_SENSOR_GLUCOSE_DATA_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.SENSORLONG, fwFullVersion);
                case CommandID.CMD_READ_LOG_SENSOR_GLUCOSE_ALERT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ALERT_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.ALARM, fwFullVersion);
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_ONE_DATETIME:
                case CommandID.CMD_READ_LOG_OF_BLOOD_GLUCOSE_DATA_IN_RECORD_NO_RANGE_TWO_DATETIME:
                case CommandID.CMD_DOWNLOAD_BLOOD_GLUCOSE_DATA_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.BLOODGLUCOSE, fwFullVersion);
                case CommandID.CMD_READ_LOG_OF_PATIENT_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_PATIENT_EVENT_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.PATIENT, fwFullVersion);
                case CommandID.CMD_READ_LOG_OF_MATHEMATICAL_MODEL_PARAMETER_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MATHEMATICAL_PARAMETER_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.MATH, fwFullVersion);
                case CommandID.CMD_READ_LOG_OF_READER_BATTERY_EVENTS_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_BATTERY_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.BATTERYAVGVOLT, fwFullVersion);
                case CommandID.CMD_READ_LOG_MISCELLANEOUS_EVENT_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_MISCELLANEOUS_EVENT_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.MISC, fwFullVersion);
                case CommandID.CMD_READ_LOG_ERROR_IN_RECORD_NO_RANGE:
                case CommandID.CMD_DOWNLOAD_ERROR_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.ERROR, fwFullVersion);
                case CommandID.CMD_DOWNLOAD_BOOTLOADER_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.BOOTLOADER, fwFullVersion);
                case CommandID.CMD_DOWNLOAD_GLUCOSE_ALGO_DATA_LOG:
                    return DownloadCommands.GetDownloadBlockSize(LogType.GLUCOSEALGO, fwFullVersion);
                default:
                    // No log: the LogType overload's answer for a type it has no case for.
                    return DownloadCommands.GetDownloadBlockSize((LogType)0, fwFullVersion);
            }
        }

        /// <summary>
        /// Text for a failed exchange; afterWrite tells a failed register write from a read.
        /// </summary>
        public static string GetReaderErrorMessage(ResponseStatus status, bool afterWrite = false)
        {
            string action = afterWrite ? "Write" : "Read";
            switch (status)
            {
                case ResponseStatus.OK:
                    return string.Empty;
                case ResponseStatus.NO_DATA:
                    return action + " failed: no data received from the transmitter.";
                case ResponseStatus.INVALID_RESPONSE:
                    return action + " failed: invalid response from the transmitter.";
                case ResponseStatus.TIMEOUT:
                    return action + " failed: the transmitter did not respond in time.";
                case ResponseStatus.USER_CANCELLED:
                    return action + " cancelled by the user.";
                case ResponseStatus.NAK:
                    return action + " failed: the transmitter refused the command.";
                case ResponseStatus.CRC_ERROR:
                    return action + " failed: CRC error in the response.";
                case ResponseStatus.PORT_NOT_OPEN:
                    return action + " failed: the transmitter port is not open.";
                case ResponseStatus.UNKNOWN_COMMAND:
                    return action + " failed: the transmitter does not know the command.";
                case ResponseStatus.READER_RETURNED_ERROR:
                    return action + " failed: the transmitter returned an error.";
                case ResponseStatus.FIELD_CURRENT_FAIL:
                    return action + " failed: sensor field current too low.";
                default:
                    return action + " failed: error communicating with the transmitter.";
            }
        }
    }
}
