/*
 * Builds the reader's format-version header line from a firmware number, erases a mapped reader
 * memory range, and sizes log downloads. EraseBlockMemory turns a command ID into an address span
 * and sends a block-erase command with the start and end addresses. It then waits for the reply
 * while the serial DataReceived handler is detached. GetDownloadBlockSize works out how many
 * records of one log type fit in a 4096-byte packet after the response overhead.
 * GetTotalBlocksToDownload passes its firmware number to both that method and
 * GetFirstLastRecordNumber, since event sizes depend on it, and sums the rounded-up block counts
 * for nine log types.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using CommunicationCommonLibrary.Attributes;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System.Windows;
using CommunicationCommonLibrary.Misc;
using System.Diagnostics;

namespace CommunicationCommonLibrary.Command
{
    public partial class DownloadCommands
    {
        /// <summary>
        /// Each member's numeric value equals the byte count its name gives, so a cast to int
        /// yields the width directly.
        /// </summary>
        public enum NO_OF_BYTES { TWO_BYTES = 2, THREE_BYTES = 3,
                        FOUR_BYTES = 4 }

        /// <summary>
        /// Maps a firmware number to the text after "FORMATVERSION,", always ending in CRLF. Branch
        /// order matters because the later tests are open-ended lower bounds. For example, 60305
        /// falls in the 60300–60399 range and yields "4.0", while 60208 passes 60207 but not 60209
        /// and yields "2.2". 60205 is tested before the &gt;= 60209 chain, so it gets "3.1" rather
        /// than "2.1".
        /// </summary>
        private static string GetFormatVersion(int fwFullVersion, string memoryMapVer = "")
        {
            string fmtVersion = "";
            string reqVersion = "";

            // For versions 60401 and above other than 70003, the memory-map version chooses the result. Any value
            // other than "5.02" or "5.01", including the default empty string, leaves reqVersion
            // empty and yields "FORMATVERSION,\r\n". 70003 is kept out of the ">= 60401" branch
            // so that it reaches the "3.1" match.
            if (fwFullVersion == 70001) // Phoenix 3.0
                reqVersion = "3.0";
            else if (fwFullVersion >= 60401 && fwFullVersion != 70003)
            {
                // Only exact string matches count here, so memory-map text with surrounding
                // whitespace falls through like any other unmatched value.
                if (memoryMapVer == "5.02") // Phoenix 5.1 or later
                    reqVersion = "5.1";
                else if (memoryMapVer == "5.01") // Phoenix 5.0
                    reqVersion = "5.0";
            }
            else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                reqVersion = "4.0"; // match version 4.0
            else if (fwFullVersion == 60205 || fwFullVersion == 70003)
                reqVersion = "3.1"; // match version 3.1
            else if (fwFullVersion >= 60209) reqVersion = "2.3"; // 2.5.3, 6.2.9 or later
            else if (fwFullVersion >= 60207) reqVersion = "2.2"; // 2.5.2, 6.2.7 or later
            else if (fwFullVersion >= 60204) reqVersion = "2.1"; // 2.5.1, 6.2.4 or later
            else reqVersion = "2"; // original reader spec

            fmtVersion = "FORMATVERSION," + reqVersion + "\r\n";
            return fmtVersion;
        }

        /// <summary>
        /// Erases the address range mapped to cmdID and returns the status of the reply, read
        /// within CommandTimeout.CMD_ERASE. A closed port gives PORT_NOT_OPEN, any exception is
        /// logged and gives ERROR, and other statuses from ReadTCPMessage pass through unchanged.
        /// </summary>
        public static ResponseStatus EraseBlockMemory(CommandID cmdID)
        {
            ResponseStatus ret = ResponseStatus.NO_DATA;
            #region ReaderBlockErase_Command_Format
            /*
             * Message Command Format
                FIELD
                    Message Packet Header
                    Message Command
                    Starting Address
                    Ending Address
                    Checksum
            */
            /*
             * Message Response Format
                FIELD
                    Message Packet Header
                    Message Command
                    Status
                    Checksum
            */
            #endregion
            try
            {
                // The handler is detached for the whole exchange so the reply is collected by
                // ReadTCPMessage. The finally block re-attaches it on every exit, including the
                // early PORT_NOT_OPEN return and exceptions. Dropping either half would leave the
                // handler missing or subscribed twice.
                Transmitter.Port.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
                // The map lookup is keyed by the caller's command ID, but the command actually
                // sent is always CMD_BLOCK_ERASE_MEMORY, so cmdID only selects the address range.
                MemoryAddressSpan addrSpan = (MemoryAddressSpan)MemoryAddressMap.memoryAddressMapping[cmdID];

                // Each address is converted to bytes, rendered by Helper.BytesToString, and
                // stripped of its first two characters before being added as a three-byte address
                // field.
                string startAddress = Helper.BytesToString(BitConverter.GetBytes(addrSpan.StartAddress)).Substring(2);
                string endAddress = Helper.BytesToString(BitConverter.GetBytes(addrSpan.EndAddress)).Substring(2);

                //Build Command

                if (!Transmitter.Port.IsOpen)
                {
                    return ResponseStatus.PORT_NOT_OPEN;
                }
                ICommand cmd = CommandFactory.GetCommand(CommandID.CMD_BLOCK_ERASE_MEMORY);
                cmd.AddField(startAddress, CommandFieldType.ThreeByteAddressField);
                cmd.AddField(endAddress, CommandFieldType.ThreeByteAddressField);
                byte[] blockEraseCmd = cmd.GetCommandBytes();
                // The whole command byte array is sent in one call, starting at offset 0.
                Transmitter.SendTCPMessage(blockEraseCmd, 0, blockEraseCmd.Count());

                System.Diagnostics.Debug.WriteLine("'''EraseBlockMemory send command: " + Helper.FormatBytesToString(blockEraseCmd,' ')
                            + " CMD_ERASE:" + CommandTimeout.CMD_ERASE);

                // Blocks for up to CMD_ERASE waiting for the response, and this status alone
                // decides the return value.
                ret = Transmitter.ReadTCPMessage(CommandTimeout.CMD_ERASE);

                System.Diagnostics.Debug.WriteLine("'''EraseBlockMemory Status: " + ret);

                    ResponseStatus status = ret;
                    if (status == ResponseStatus.OK)
                    {
                        #region Process Response

                        // Only an OK status leads to wrapping the buffered reply in
                        // Transmitter.Port.tcpMessage as an erase response.
                        EraseDateLogResponse retObj = new EraseDateLogResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                        #endregion
                    }
                
                return ret;
            }
            catch (Exception ex)
            {
                // Failures in the lookup, send or read are logged and reported as ERROR rather
                // than rethrown.
                CommLibraryLogger.ErrorDump(ex,"");
                return ResponseStatus.ERROR;
            }
            finally
            {
                Transmitter.Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(Transmitter.Port.ReaderSerialPort_DataReceived);
            }
        }

        /// <summary>
        /// Estimates the total download blocks for nine log types by dividing each log's record
        /// span (to - from) by its block size and rounding up. For example, a span of 1000 records
        /// with a block size of 99 gives about 10.1, counted as 11. SENSORSHORT and BOOTLOADER are
        /// not included, and the long sum is returned widened to double.
        /// </summary>
        public static double GetTotalBlocksToDownload(int fwFullVersion)
        {
            uint from, to;
            ushort downloadBlockSize;
            long totalBlocks = 0;

            downloadBlockSize = GetDownloadBlockSize(LogType.MATH, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.MATH, fwFullVersion, out from, out to);
            // The decimal cast keeps the division fractional so that Math.Ceiling can round a
            // partial block up, which integer division would drop.
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.ALARM, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.ALARM, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.ERROR, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.ERROR, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.BLOODGLUCOSE, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.BLOODGLUCOSE, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.PATIENT, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.PATIENT, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.BATTERYAVGVOLT, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.BATTERYAVGVOLT, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);
            
            downloadBlockSize = GetDownloadBlockSize(LogType.MISC, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.MISC, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize);

            downloadBlockSize = GetDownloadBlockSize(LogType.SENSORLONG, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.SENSORLONG, fwFullVersion, out from, out to);
            // The sensor-long and glucose-algorithm counts are also divided by 3 before rounding.
            // For example, a span of 990 records with a block size of 10 gives 99 / 3 = 33 blocks.
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize / 3);

            downloadBlockSize = GetDownloadBlockSize(LogType.GLUCOSEALGO, fwFullVersion);
            DownloadCommands.GetFirstLastRecordNumber(LogType.GLUCOSEALGO, fwFullVersion, out from, out to);
            totalBlocks += (long)Math.Ceiling((decimal)(to - from) / downloadBlockSize / 3);

            return totalBlocks;
        }

        /// <summary>
        /// Returns how many records of logType fit in one packet: (4096 - protocolLen) / event
        /// size, minus one, where protocolLen is the response's fixed size plus one. For example, a
        /// response size of 10 and an event size of 40 give (4096 - 11) / 40 = 102 by integer
        /// division, which is returned as 101.
        /// </summary>
        public static ushort GetDownloadBlockSize(LogType logType, int fwFullVersion = 0)
        {
            ushort blockSize = 0;
            // protocolLen and logEventSize start at 8 and 1, but every listed case overwrites
            // both.
            int protocolLen = 8, maxPacketSize = 4096, logEventSize = 1;
            
            // A zero firmware number, the default, means the current one is read from
            // Helper.GetFullFirmwareVersion, because the event sizes returned by the factory
            // depend on it.
            if (fwFullVersion == 0) 
                fwFullVersion = Helper.GetFullFirmwareVersion();
                    
            switch (logType)
            {
                case LogType.SENSORLONG:
                    protocolLen = ReadLogSensorGlucoseInRecordNumberRangeLongResponse.GetSize() + 1;
                    ILogEvent logEventSensorLong = LogEventFactory.GetEvent(LogType.SENSORLONG, null, false, fwFullVersion);
                    logEventSize = logEventSensorLong.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.SENSORSHORT:
                    protocolLen = ReadLogSensorGlucoseInRecordNumberRangeShortResponse.GetSize() + 1;
                    ILogEvent logEventSensorShort = LogEventFactory.GetEvent(LogType.SENSORSHORT, null, false, fwFullVersion);
                    logEventSize = logEventSensorShort.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.ALARM:
                    protocolLen = ReadLogAlarmAlertInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventAlarm = LogEventFactory.GetEvent(LogType.ALARM, null, false, fwFullVersion);
                    logEventSize = logEventAlarm.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.BLOODGLUCOSE:
                    protocolLen = ReadLogBloodGlucoseRecordRangeResponse.GetSize() + 1;
                    ILogEvent logEventBGM = LogEventFactory.GetEvent(LogType.BLOODGLUCOSE, null, false, fwFullVersion);
                    logEventSize = logEventBGM.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.PATIENT:
                    protocolLen = ReadLogPatientEventsResponse.GetSize() + 1;
                    // Patient events are sized by PatientEvent.GetMaxRecordSize rather than
                    // through the event factory, so the count assumes every record has the largest
                    // size.
                    logEventSize = PatientEvent.GetMaxRecordSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.MATH:
                    protocolLen = ReadLogMathModelParamInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventMath = LogEventFactory.GetEvent(LogType.MATH, null, false, fwFullVersion);
                    logEventSize = logEventMath.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.BATTERYAVGVOLT:
                    protocolLen = ReadLogReaderBatteryEventsInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventBattery = LogEventFactory.GetEvent(LogType.BATTERYAVGVOLT, null, false, fwFullVersion);
                    logEventSize = logEventBattery.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.MISC:
                    protocolLen = ReadLogMiscEventInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventMisc = LogEventFactory.GetEvent(LogType.MISC, null, false, fwFullVersion);
                    logEventSize = logEventMisc.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.ERROR:
                    protocolLen = ReadLogErrorInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventError = LogEventFactory.GetEvent(LogType.ERROR, null, false, fwFullVersion);
                    logEventSize = logEventError.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.BOOTLOADER:
                    // Bootloader logs reuse the error log's response size and event layout.
                    protocolLen = ReadLogErrorInRecordNumberRangeResponse.GetSize() + 1;
                    ILogEvent logEventBoot = LogEventFactory.GetEvent(LogType.ERROR, null, false, fwFullVersion);
                    logEventSize = logEventBoot.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
                case LogType.GLUCOSEALGO:
                    protocolLen = ReadLogGlucoseAlgoLogResponse.GetSize() + 1;
                    ILogEvent logEventGa = LogEventFactory.GetEvent(LogType.GLUCOSEALGO, null, false, fwFullVersion);
                    logEventSize = logEventGa.GetSize();
                    blockSize = (ushort)((maxPacketSize - protocolLen) / logEventSize);
                    break;
            }
            // The result is one less than the computed fit. A log type with no case leaves
            // blockSize at 0, and (ushort)(0 - 1) wraps to 65535.
            return (ushort)(blockSize - 1);
        }
    }
}
