/*
 * Text-box register control that shows a flash register as a single-precision float. ReadData and
 * GetCSVLine read the register, take the raw value from the four-byte response parser and
 * reinterpret its bits as a Single before handing the text to ShowData. The write overloads parse
 * text with the current culture and send the float's four bytes. ValidateData checks and
 * normalises typed input, and every method reports errors through its return value and
 * errorMessage. The PMR float register classes derive from it without overriding anything.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterInFloatTextBox : TextBox, IRegisterControl
    {

        /// <summary>
        /// paramArg is not used; the box is only left-aligned and docked to fill its parent.
        /// </summary>
        public RegisterInFloatTextBox(object paramArg)
        {
            TextAlign = HorizontalAlignment.Left;
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public virtual Boolean ValidateData(Int32 noOfBytes, out String errorMessage)
        {
           
            Single fV;
            // TryParse uses the current culture, so the accepted decimal separator depends on the
            // machine's settings.
            Boolean bResult = Single.TryParse(Text, out fV);
            if (!bResult)
            {
                errorMessage = "Please Enter Single-precision floating-point Number only";
                return false;
            }

            // Rewrites the input in the form Convert.ToString produces, e.g. "1.50" becomes "1.5",
            // so the box shows the value that will be written.
            Text = Convert.ToString(fV);
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// noOfBytes and bConversionRequired are ignored; the value is shown exactly as given.
        /// </summary>
        public virtual Boolean ShowData(String paramValue, Int32 noOfBytes, out String errorMessage, Boolean bConversionRequired = true)
        {
            try
            {
                errorMessage = "";
                Text = paramValue;
               return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public virtual Boolean ReadData(String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus readstatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (readstatus == ResponseStatus.SUCCESS)
                {
                    //Cmd Object handle response parsing
                    ReadFourByteSerialFlashRegisterResponse obj = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    // GetBytes followed by ToSingle reinterprets the register's bit pattern
                    // instead of converting the number: a 32-bit raw value of 0x3FC00000 reads as
                    // 1.5.
                    Byte[] data = BitConverter.GetBytes(obj.RegValue);
                    Single fVal = BitConverter.ToSingle(data, 0);

                    if (!ShowData(Convert.ToString(fVal), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(readstatus, false);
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
        /// Convert.ToSingle uses the current culture and throws FormatException for text that is
        /// not a number, such as an empty box; the write methods catch it and return its message.
        /// </summary>
        private Single getFloatFromString(String stringIn)
        {
            Single fVal = Convert.ToSingle(stringIn);
            return fVal;
        }

        public virtual Boolean WriteData(String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus retVal;
                //get the value from cache 
                Single fV = getFloatFromString(Text);

                // BitConverter.GetBytes always gives 4 bytes in host byte order, whatever
                // noOfBytes says.
                retVal = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(fV), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                if (retVal == ResponseStatus.SUCCESS)
                {
                    // The parsed reply is not used; the write status alone decides the result.
                    ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else                
                {                    
                    errorMessage = Helper.GetReaderErrorMessage(retVal, true);          
                }              
            } // try
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Same steps as the other overload, but writes paramValue and does not touch Text.
        /// </summary>
        public virtual Boolean WriteData(String paramValue, String regAddress, Int32 noOfBytes, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus retVal;

                Single fV = getFloatFromString(paramValue);

                retVal = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(fV), regAddress, noOfBytes, CommandTimeout.CMD_ALL);


                if (retVal == ResponseStatus.SUCCESS)
                {
                    ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(retVal, true);
                }                
            } // try
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return false;
        }

        public virtual Boolean GetCSVLine(String regAddress, Int32 noOfBytes, out String CSV, out String errorMessage)
        {
            errorMessage = "";
            CSV = "";
            ResponseStatus readStatus = ResponseStatus.ERROR;

            try
            {
                readStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // Raw bytes start at offset 4 of the message body for 1, 2 or 4 byte registers and
                // at offset 6 otherwise; a body that is too short makes GetRange throw, and the
                // catch returns false.
                if ((noOfBytes == 1) || (noOfBytes == 2) || (noOfBytes == 4))
                {
                    CSV = CSV + "0x"+Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray())+",";
                }
                else
                {                   
                    CSV = CSV + "0x"+Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }

                if (readStatus == ResponseStatus.SUCCESS)
                {
                    //Cmd Object handle response parsing
                    ReadFourByteSerialFlashRegisterResponse obj = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    Byte[] data = BitConverter.GetBytes(obj.RegValue);
                    Single fVal = BitConverter.ToSingle(data, 0);
                    // ShowData's result is ignored; Text then holds the float, so the line reads
                    // "0x<hex>,<value>".
                    ShowData(Convert.ToString(fVal), noOfBytes, out errorMessage);
                    CSV = CSV + Text;
                    return true;
                }
                else
                {
                    // On a failed read the line reads "0x<hex>,<error message>" and false is
                    // returned.
                    errorMessage = Helper.GetReaderErrorMessage(readStatus, false);
                    CSV = CSV + errorMessage;
                }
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
