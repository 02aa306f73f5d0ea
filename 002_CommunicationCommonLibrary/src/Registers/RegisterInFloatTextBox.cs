/*
 * Presents a register as a single-precision float in a text box. Reads go through
 * QuickCommands.ReadFlashRegisterMemory. The shared reply in
 * Connection.Transmitter.Port.tcpMessage is then parsed as a
 * ReadFourByteSerialFlashRegisterResponse, and the bits of its RegValue are reinterpreted as a
 * float with BitConverter. Writes go the other way: the text is parsed with Convert.ToSingle and
 * the four bytes from BitConverter.GetBytes are sent. ValidateData rewrites the user's entry into
 * the form float formatting produces, and the public methods return false plus errorMessage rather
 * than throwing.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using System.Diagnostics;

namespace CommunicationCommonLibrary.Registers
{

	public class RegisterInFloatTextBox : TextBox, IRegisterControl
	{

		/// <summary>
		/// paramArg is not used; the box is left-aligned and fills its parent cell.
		/// </summary>
		public RegisterInFloatTextBox(object paramArg)
		{
            TextAlign = HorizontalAlignment.Left;
            this.Dock = DockStyle.Fill;
		}

        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
		{
			errorMessage = "";
            float t_Result;
            // float.TryParse uses the current culture, so the decimal separator follows the
            // machine's settings. On success the parsed value is written back, which turns "1.50"
            // into "1.5" and "1e2" into "100".
            bool t_bResult = float.TryParse(this.Text, out t_Result);

            if (!t_bResult)
            {
                errorMessage = "Please Enter Single-precision floating-point Number only";
                return false;
            }
            else
            {
                this.Text = Convert.ToString(t_Result);                
                return true;
            }
		}

	

		

		/// <summary>
		/// Copies paramValue into Text as it is; noOfBytes and bConversionRequired do not affect
		/// the result. ReadData and GetCSVLine pass text already formatted from the float.
		/// </summary>
		public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool bConversionRequired = true)
		{
			try
			{
                Debug.WriteLine("paramValue:" + paramValue);
				errorMessage = "";
				this.Text = paramValue;
				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return false;
			}
		}
      
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
		{
			errorMessage = "";
			try
			{
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (status == ResponseStatus.OK)
                {
                    // The reply is decoded as a four-byte register response whatever noOfBytes is,
                    // since noOfBytes is not passed to it.
                    ReadFourByteSerialFlashRegisterResponse tempResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Connection.Transmitter.Port.tcpMessage));
                    // BitConverter reinterprets the bits instead of converting the number. On a
                    // little-endian machine a RegValue of 0x3F800000 yields 1.0, not 1065353216.
                    byte[] regValueBytes = BitConverter.GetBytes(tempResponse.RegValue);
                    Debug.WriteLine("regValueBytes:" + Helper.FormatBytesToString(regValueBytes));
                    float regValue = BitConverter.ToSingle(regValueBytes, 0);
                    Debug.WriteLine("regValue:" + regValue);
                    if (!ShowData(Convert.ToString(regValue), noOfBytes, out errorMessage))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, false);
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
		/// Convert.ToSingle parses with the current culture and throws FormatException on
		/// non-numeric text, while a null string gives 0. Both callers run it inside their try
		/// blocks, so the exception becomes errorMessage.
		/// </summary>
		private float getFloatFromString(string stringIn)
		{
			return Convert.ToSingle(stringIn);
		}

        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status;
                float floatValue = getFloatFromString(this.Text);
                // BitConverter.GetBytes(float) yields four bytes in machine byte order; for
                // example 1.0 gives 00 00 80 3F on little-endian hardware. noOfBytes goes to the
                // command separately and does not change the array.
                status = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(floatValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                Debug.WriteLine("this.text:" + this.Text + "|floatValue:" + floatValue + "|bytes:" + Helper.FormatBytesToString(BitConverter.GetBytes(floatValue)));
                if (status == ResponseStatus.OK)
                {
                    string rawRegValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status;
                // Same path as the other overload, but the value comes from paramValue and Text is
                // not changed; Text only appears in the debug output.
                float floatValue = getFloatFromString(paramValue);
                status = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(floatValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                Debug.WriteLine("this.text:" + this.Text + "|floatValue:" + floatValue + "|bytes:" + Helper.FormatBytesToString(BitConverter.GetBytes(floatValue)));
                if (status == ResponseStatus.OK)
                {
                    string rawRegValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, true);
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
        /// Produces "0x", the raw reply bytes and a comma, then either the decoded float on success
        /// or the read error text on failure. The raw slice is taken before the status check, at
        /// offset 4 for 1, 2 or 4 byte registers and 6 otherwise; for a 4-byte register that is
        /// messageBody[4..7].
        /// </summary>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";
            object responseTCPMessage = "";
            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                {
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                }
                else
                {
                    CSV += "0x" + Helper.BytesToString(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                }
                if (status == ResponseStatus.OK)
                {
                    ReadFourByteSerialFlashRegisterResponse tempResponse = new ReadFourByteSerialFlashRegisterResponse(new TCPMessage(Connection.Transmitter.Port.tcpMessage));
                    byte[] regValueBytes = BitConverter.GetBytes(tempResponse.RegValue);
                    Debug.WriteLine("regValueBytes:" + Helper.FormatBytesToString(regValueBytes));
                    float regValue = BitConverter.ToSingle(regValueBytes, 0);
                    Debug.WriteLine("regValue:" + regValue);
                    // ShowData overwrites Text, so exporting a CSV line also refreshes what the
                    // box displays.
                    this.ShowData(Convert.ToString(regValue), noOfBytes, out errorMessage, true);
                    CSV = CSV + this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, false);
                    CSV = CSV + errorMessage;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // CSV keeps the part built before the exception, without the value column.
                errorMessage = ex.Message;
                return false;
            }
        }

	
	}
}
