/*
 * Reads a log record register as raw bytes and shows or exports it as an unsigned number, without
 * calling the RegisterTextBox read. Both ReadData and GetCSVLine send
 * QuickCommands.ReadFlashRegisterMemory and parse the reply in Port.tcpMessage with
 * ReadNByteSerialFlashRegisterResponse. The bytes are read as hex, 0xFFFFFF is turned into 0, and
 * the result is handed to the inherited ShowData as decimal text. For export, GetCSVLine puts the
 * raw reply bytes as a hex column in front of that text.
 */
using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;

namespace CommunicationCommonLibrary.Registers
{
    public class LRSensorGlucoseDataLogLowestRecord : RegisterTextBox
    {

        public LRSensorGlucoseDataLogLowestRecord(object paramArg)
            : base(paramArg)
        {
        }

        ///<summary>Performs a register read and sets text to the result value, maintaining formatting.</summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // The response is parsed from Port.tcpMessage right after this call, so the read
                // and the parse must stay together.
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.COMPLETE)
                {
                    uint receivedValue;
                    ReadNByteSerialFlashRegisterResponse ReadSerialRegResponse = new ReadNByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));
                    // The "0x" text is removed before a HexNumber parse, which rejects that
                    // prefix. Hex text of 0000FF yields 255. A failed parse, including a value too
                    // large for uint, leaves receivedValue at 0, which is then shown as 0.
                    uint.TryParse(Helper.BytesToString(ReadSerialRegResponse.RegValue).Replace("0x",""),System.Globalization.NumberStyles.HexNumber,null,out receivedValue);

                        
                    // Only the three-byte pattern FF FF FF is mapped to 0; every other value is
                    // shown as parsed.
                    if (receivedValue == 0xFFFFFF)
                    {
                        receivedValue = 0;
                    }
                    // A false result from ShowData is returned with the message ShowData produced.
                    if (!ShowData(receivedValue.ToString(), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, false);

                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {

                // The raw column below depends on the reply this read leaves in Port.tcpMessage.
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // Lengths 1, 2 and 4 copy reply bytes from offset 4, and other lengths copy from
                // offset 6. An 8-byte read takes bytes 6 to 13. A body too short for the range
                // makes GetRange throw, and the catch returns false.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                // The hex column is written before this check, so a failed status returns false
                // with a CSV that has only that column.
                if (status == ResponseStatus.COMPLETE)
                {
                    uint receivedValue;
                    ReadNByteSerialFlashRegisterResponse ReadSerialRegResponse = new ReadNByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));
                    uint.TryParse(Helper.BytesToString(ReadSerialRegResponse.RegValue).Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out receivedValue);


                    if (receivedValue == 0xFFFFFF)
                    {
                        receivedValue = 0;
                    }

                    
                    if (!ShowData(receivedValue.ToString(), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    // The appended text comes from the control after ShowData has run, so it
                    // matches what the field shows.
                    CSV += this.Text;
                    return true;
                }

                // display error message
                errorMessage = Helper.GetReaderErrorMessage(status, false);
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
