/*
 * Shows a register's bytes in a text box as text from Helper.BytesToString, and writes the box's
 * text back to the device as bytes. ReadData and GetCSVLine send a flash register read through
 * QuickCommands. They then take the reply from the shared Connection.Transmitter.Port.tcpMessage,
 * so they rely on that field holding the reply to the command just sent. WriteData converts the
 * box text with Helper.StringToByteArray, while the paramValue overload sends ASCII text padded
 * with NUL characters. Each public method that can fail catches exceptions and reports failure as
 * false plus errorMessage instead of throwing.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{

	public class RegisterHexData : TextBox, IRegisterControl
	{
	

		/// <summary>
		/// paramArg is not used; the box is left-aligned and fills its parent cell.
		/// </summary>
		public RegisterHexData(object paramArg)
		{
            TextAlign = HorizontalAlignment.Left;
            this.Dock = DockStyle.Fill;
		}



        /// <summary>
        /// Accepts any text and reports success. Checking the content is left to the conversion in
        /// WriteData, whose exceptions become errorMessage.
        /// </summary>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
		{
			errorMessage = "";
			
			return true;
		}



        /// <summary>
        /// Leaves Text untouched and reports success, whatever paramValue holds; only the byte
        /// overload below changes the display.
        /// </summary>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
		{
			errorMessage = "";

			return true;
		}

        /// <summary>
        /// Replaces Text with Helper.BytesToString of the whole array. noOfBytes is not used, so
        /// the caller must pass an array already cut to the register size, as ReadData does.
        /// </summary>
        public virtual bool ShowData(byte[] paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
		{
			try
			{
				errorMessage = "";
				this.Text = Helper.BytesToString(paramValue);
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
			ResponseStatus status;

			try
			{
				// noOfBytes is the register length, and it also selects the offset of the value
				// inside the reply in the slice below.
				status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);
				if (status == ResponseStatus.OK)
				{
                    // Only the register bytes are shown, at the offsets GetCSVLine uses: 4 for 1, 2, 4
                    // byte registers, 6 otherwise.
                    if(!ShowData(Connection.Transmitter.Port.tcpMessage.messageBody.GetRange((noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4) ? 4 : 6, noOfBytes).ToArray(), noOfBytes, out errorMessage))
                        return false;
					return true;
				}
				else
				{
					// The false argument marks this as a read error; the write methods pass true.
					errorMessage = Helper.GetReaderErrorMessage(status, false);
					return false;
				}
			}
			catch (Exception ex)
			{
				errorMessage =ex.Message;
				return false;
			}
		}

        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				ResponseStatus status;
                // The whole box text is converted, and noOfBytes is passed separately to the write
                // command.
                byte[] writeData = Helper.StringToByteArray(this.Text);

				status = QuickCommands.WriteFlashRegisterMemory(writeData, regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
				// PadRight extends paramValue with '\0' up to noOfBytes characters before the
				// ASCII conversion, so "AB" for a 4-byte register is sent as 'A','B',0,0. Text
				// already noOfBytes characters or longer is passed unchanged.
				ResponseStatus status = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
        /// Builds one CSV fragment: "0x", the raw reply bytes and a comma, then the box text on
        /// success or the read error text on failure. The raw bytes are sliced from the shared
        /// reply before the status is checked; a 2-byte register uses messageBody[4..5], a 3-byte
        /// one messageBody[6..8]. If anything throws, CSV keeps whatever was built so far and
        /// errorMessage carries the exception text.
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
                    string rawRegValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    // This calls the string overload, which leaves Text as it is, so the value
                    // column carries the box's current text.
                    this.ShowData(rawRegValue.Trim(), noOfBytes, out errorMessage, true);
                    CSV = CSV + this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, false); 
                    CSV = CSV +errorMessage;
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

	

	}
}
