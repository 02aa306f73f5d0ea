/*
 * Reads the record count for a log type from a flash register on the unit under test. The register
 * address and width are looked up for the log type and firmware version, and the register is read.
 * The reply is then taken from the shared Port.tcpMessage, so parsing must follow the read. Widths
 * of 2, 3 or 4 bytes are decoded, and an all-ones value reports NO_DATA with a count of 0.
 */
using System;
using System.Globalization;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using static CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Command
{
    public partial class DownloadCommands
    {
        /// <summary>
        /// Returns Number Of Records On UUT
        /// </summary>
        public static ResponseStatus GetRecordNumber(string logType, int fwFullVersion, out uint recordNo)
        {            
            // Assigned first so the out value is 0 on every early return and on any exception.
            recordNo = 0;

            try
            {
                ResponseStatus status = ResponseStatus.NO_DATA;
                // The "0x" prefix is stripped because the read call takes bare hex text.
                string flahRegisterAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, fwFullVersion).Replace("0x", "");
                int noOfBytes = QuickCommands.GetRegisterNoOfBytes(CommandID.CMD_CSR_DATE_LOG_BUFFER, logType, fwFullVersion);
                status = QuickCommands.ReadFlashRegisterMemory(flahRegisterAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    // The width chooses the decoding, and any width other than 2, 3 or 4 returns
                    // ERROR.
                    if (noOfBytes == 3)
                    {
                        ReadNByteSerialFlashRegisterResponse msg = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                        // The bytes are read as hex text, so "00012C" gives 300. If parsing fails,
                        // recordNo stays 0 and OK is returned.
                        bool converted = uint.TryParse(Helper.BytesToString(msg.RegValue).Replace("0x",""), NumberStyles.HexNumber, null, out recordNo);

                        // 0xFFFFFF is the largest 3-byte value.
                        if (recordNo == 0xFFFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (noOfBytes == 2)
                    {
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes));

                        if (recordNo == 0xFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else if (noOfBytes == 4)
                    {
                        recordNo = Convert.ToUInt32(ResponseFactory.ProcessFlashRegisterResponse(Port.tcpMessage, noOfBytes));

                        if (recordNo == 0xFFFFFFFF)
                        {
                            recordNo = 0;
                            return ResponseStatus.NO_DATA;
                        }
                    }
                    else
                    {
                        recordNo = 0;
                        return ResponseStatus.ERROR;
                    }
                }

                // A failed read returns its own status with recordNo still 0.
                return status;
            }
            catch (Exception ex)
            {
                // Any exception is logged and becomes ERROR.
                CommLibraryLogger.ErrorDump(ex, "");
                return ResponseStatus.ERROR;
            }        
        }
    }
}
