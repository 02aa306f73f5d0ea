/*
 * Displays an integer register in tenths. The raw value read from the device is divided by 10 for
 * display, and the entered number is multiplied by 10 and truncated to an int before writing. The
 * all-ones value of a 1, 2 or 4 byte register is shown as "N/A" instead of being scaled, and the
 * paramValue WriteData sends those values unscaled. Reads get the raw value as a string from
 * ResponseFactory.ProcessFlashRegisterResponse on the shared
 * Connection.Transmitter.Port.tcpMessage. Running ValidateData first rounds the entry to one
 * decimal, which changes what the Text-based WriteData sends.
 */
using System;

using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
	public class RegisterInTenthsTextBox : TextBox, IRegisterControl
	{
	

		/// <summary>
		/// paramArg is not used; the box is left-aligned and fills its parent cell.
		/// </summary>
		public RegisterInTenthsTextBox(object paramArg)
		{
            TextAlign = HorizontalAlignment.Left;
            this.Dock = DockStyle.Fill;
		}

	

		public virtual bool ValidateData(int noOfBytes, out string errorMessage)
		{
			errorMessage = "";

            decimal t_Result;
            // decimal.TryParse uses the current culture. The "N/A" shown for an all-ones register
            // does not parse, so such a box fails validation until a number is entered.
            bool t_bResult = decimal.TryParse(Text, out t_Result);
            if (!t_bResult)
            {
                errorMessage = "Please Enter Number or Decimal with 1 digit precision (e.g. 2.5) only";
                return false;
            }
            else
            {
                // Rounds the entry to one decimal place and writes it back, so 2.56 becomes "2.6"
                // and 7 becomes "7".
                Text = Convert.ToString(decimal.Round(t_Result, 1, MidpointRounding.AwayFromZero));
                return true;
            }
		}

		

		


		public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool bConversionRequired = true)
		{
			try
			{
				errorMessage = "";
                // The all-ones test compares exact strings together with the size. "255" only
                // counts for 1 byte, so "255" in a 2-byte register is shown as 25.5. With
                // bConversionRequired false the value is shown unscaled, and text
                // Convert.ToDecimal cannot parse throws and returns false with the exception text.
                if ((paramValue == "255" && noOfBytes == 1) || (paramValue == "65535" && noOfBytes == 2) || (paramValue == "4294967295" && noOfBytes == 4))
                {
                    this.Text = "N/A";
                }
                else
                {
                    if (bConversionRequired)
                    {
                        // Decimal division keeps the result exact: "125" becomes "12.5" and "120"
                        // becomes "12".
                        this.Text = Convert.ToString(Convert.ToDecimal(paramValue) / 10);
                    }
                    else
                    {
                        this.Text = Convert.ToString(Convert.ToDecimal(paramValue));
                    }
                }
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
                    string rawRegValue = ResponseFactory.ProcessFlashRegisterResponse(Connection.Transmitter.Port.tcpMessage, noOfBytes);
                    // ReadData always shows the value scaled, since it relies on ShowData's
                    // default of true.
                    if (!ShowData(rawRegValue, noOfBytes, out errorMessage))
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

        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status;
                string registerValue = Text;                
                // The cast truncates toward zero. "2.56" gives 25.6 and sends 25, while after
                // ValidateData the text is "2.6" and 26 is sent. "N/A" or other non-numeric text
                // throws FormatException, which becomes the returned errorMessage.
                string registerData = Convert.ToString((int)(Convert.ToDecimal(Text) * 10));             
                status = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(registerData, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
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
				
                // Only these exact size and value pairs bypass scaling, so the all-ones value can
                // be written back as it is. The text "N/A" is not recognised here and fails in
                // Convert.ToDecimal.
                if ((paramValue == "255" && noOfBytes == 1) || (paramValue == "65535" && noOfBytes == 2) || (paramValue == "4294967295" && noOfBytes == 4))                
                {
                    status = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    // For example "12.5" becomes "125" and "-0.35" becomes "-3", because the int
                    // cast truncates -3.5 toward zero.
                    paramValue = Convert.ToString((int)(Convert.ToDecimal(paramValue) * 10));
                    status = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(paramValue, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }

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
        /// Builds "0x" and the raw reply bytes, sliced before the status check at offset 4 for 1, 2
        /// or 4 byte registers and 6 otherwise. A comma follows, then the scaled value, "N/A", or
        /// the read error text. ShowData refreshes Text as a side effect.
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
                    this.ShowData(rawRegValue, noOfBytes, out errorMessage, true);
                    CSV = CSV + this.Text;
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(status, false); ;
                    CSV = CSV + errorMessage;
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
