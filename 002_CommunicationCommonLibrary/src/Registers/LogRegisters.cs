/*
 * Reads log registers from flash and shows them in register controls, either on screen or as one
 * CSV line. Three classes override ReadData and GetCSVLine with the same steps.
 * QuickCommands.ReadFlashRegisterMemory issues the read, and the reply is then taken from the
 * shared Transmitter.Port.tcpMessage. Its register bytes are parsed as one hex number, and the
 * base ShowData writes the decimal result into Text. GetCSVLine also puts the raw reply bytes in
 * front, so each row is raw hex, a comma, then the displayed value. The two buffer classes add
 * nothing and rely fully on RegisterHexTextBox.
 */
using System;

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;  // For TCPMessage

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Functional Classes of Log Register
    /// Refere RS1094 RS1085 Revision E
    /// </summary>
    #region LRSensorGlucoseDataLogHighestRecord
    public class LRSensorGlucoseDataLogHighestRecord : RegisterTextBox
    {
        /// <summary>
        /// The argument goes unchanged to RegisterTextBox; this class adds only its own ReadData
        /// and GetCSVLine.
        /// </summary>
        public LRSensorGlucoseDataLogHighestRecord(Object paramArg) : base(paramArg) { }

        /// <summary>
        /// Returns true only when the read status is OK and ShowData accepts the value. Every other
        /// outcome, thrown exceptions included, returns false with the reason in errorMessage. The
        /// read value reaches the caller through Text, not through a return value.
        /// </summary>
        public override bool ReadData(string regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                // The lines below take the reply from Transmitter.Port.tcpMessage, so they rely on
                // that message holding this read's answer when the call returns.
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    // The register bytes become a hex string, any "0x" is removed, and the rest is
                    // parsed in base 16, so text "00012C" gives 300. If parsing fails, TryParse
                    // leaves currentValue at 0, so 0 is displayed.
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out currentValue);
                    // Only exactly 0xFFFFFF (16777215) is turned into 0. A four-byte FFFFFFFF does
                    // not match and displays as 4294967295.
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    // ShowData gets the decimal string, so the control shows 300 rather than the
                    // hex text.
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    return true;
                }
                else
                {
                    // A non-OK status is turned into reader error text; nothing is parsed or
                    // shown, so Text keeps its earlier value.
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the read, the response parse or ShowData end here, with the
                // exception message as the only error detail.
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds one CSV row: "0x" plus the raw reply bytes, a comma, then the value shown in
        /// Text. CSV starts empty and, on failure, holds only what was added before the failure.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                // Unlike ReadData, the status is checked only after the raw column is built, so
                // that column comes from whatever Transmitter.Port.tcpMessage holds even when the
                // read failed.
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Sizes 1, 2 and 4 take their bytes from messageBody offset 4, and every other
                // size from offset 6. So noOfBytes 2 copies bytes 4 and 5, and noOfBytes 3 copies
                // bytes 6 to 8. A body too short for the range makes GetRange throw, and the catch
                // turns that into a false return.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""),
                                                        System.Globalization.NumberStyles.HexNumber,
                                                        null, out currentValue);
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    // Text was just set by ShowData, so the second column is the same decimal the
                    // control shows, placed after the raw hex of the first column.
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    // On a failed status the row keeps only the raw column and its trailing comma;
                    // the error text goes to errorMessage alone.
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception Ex)
            {
                // Exceptions, including a GetRange that runs past the message body, return false
                // with CSV holding whatever was appended before the throw.
                errorMessage = Ex.Message;
                return false;
            }
            
        }
    }
    #endregion

    #region LRGlucoseAlgoLogBufferStart
    /// <summary>
    /// No overrides: reading, display and CSV output all come from RegisterHexTextBox.
    /// </summary>
    public class LRGlucoseAlgoLogBufferStart : RegisterHexTextBox
    {
        public LRGlucoseAlgoLogBufferStart(Object paramArg) : base(paramArg) { }
    }
    #endregion

    #region LRGlucoseAlgoLogBufferEnd
    /// <summary>
    /// Like the buffer start class, this one has no overrides and behaves exactly as
    /// RegisterHexTextBox does.
    /// </summary>
    public class LRGlucoseAlgoLogBufferEnd : RegisterHexTextBox
    {
        public LRGlucoseAlgoLogBufferEnd(Object paramArg) : base(paramArg) { }
    }
    #endregion

    #region LRGlucoseAlgoLogLowestRecord
    /// <summary>
    /// Repeats the read, parse and 0xFFFFFF-to-0 steps of LRSensorGlucoseDataLogHighestRecord step
    /// for step, so a change to that rule has to be made in each of the three classes.
    /// </summary>
    public class LRGlucoseAlgoLogLowestRecord : RegisterTextBox
    {
        public LRGlucoseAlgoLogLowestRecord(Object paramArg) : base(paramArg) { }

        public override bool ReadData(string regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    // Same parse as the other log registers: bytes to hex text, "0x" removed, base
                    // 16, and 0 when parsing fails.
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out currentValue);
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Row layout and failure handling match LRSensorGlucoseDataLogHighestRecord.GetCSVLine:
        /// the raw column first, then the shown value only when the status is OK.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Offset 4 for 1-, 2- and 4-byte reads, otherwise offset 6, taken from the message
                // body before the status is checked.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""),
                                                        System.Globalization.NumberStyles.HexNumber,
                                                        null, out currentValue);
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception Ex)
            {
                errorMessage = Ex.Message;
                return false;
            }
        }
    }
    #endregion

    #region LRGlucoseAlgoLogHighestRecord
    /// <summary>
    /// Third class with the same ReadData and GetCSVLine logic; only the register address and size
    /// passed in by the caller differ.
    /// </summary>
    public class LRGlucoseAlgoLogHighestRecord : RegisterTextBox
    {
        public LRGlucoseAlgoLogHighestRecord(Object paramArg) : base(paramArg) { }

        public override bool ReadData(string regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    // A failed parse leaves 0, and 0xFFFFFF is also turned into 0, so the control
                    // cannot tell these cases apart from a stored zero.
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out currentValue);
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            try
            {
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                // Raw bytes for the first CSV column, with the same offset choice as in the other
                // two classes.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                if (responseStatus == ResponseStatus.OK)
                {
                    // Show Transmitters Data
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    UInt32 currentValue;
                    bool isSucc = UInt32.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""),
                                                        System.Globalization.NumberStyles.HexNumber,
                                                        null, out currentValue);
                    if (currentValue == 0xFFFFFF)
                    {
                        currentValue = 0;
                    }
                    if (!ShowData(currentValue.ToString(), noOfBytes, out errorMessage))
                        return false;
                    
                    CSV += this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(responseStatus);
                    return false;
                }
            }
            catch (Exception Ex)
            {
                errorMessage = Ex.Message;
                return false;
            }
        }
    }
    #endregion
}
