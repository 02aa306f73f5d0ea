/*
 * Text register control whose validation reads the patient identifier length register from the
 * device and requires the text to have exactly that many characters.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using static CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PSRPatientIdentifierText : RegisterAscii
    {
        public PSRPatientIdentifierText(Object paramArg)
            : base(paramArg)
        {
        }
        /// <summary>
        /// Looks up the address of PSRPatientIdentifierLength, strips its 0x prefix and reads two
        /// bytes from it; for example, a stored length of 8 rejects AB12, which has 4 characters. A
        /// non-OK status returns false with errorMessage left empty, and any exception returns its
        /// own message.
        /// </summary>
        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            
            try
            {
                ResponseStatus responseStatus;
                string register = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRPatientIdentifierLength", "");
                register = register.Replace("0x", "");
                responseStatus = QuickCommands.ReadFlashRegisterMemory(register, 2, CommandTimeout.CMD_ALL);
                if (responseStatus == ResponseStatus.OK)
                {
                    ReadTwoByteSerialFlashRegisterResponse response = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));
                    ushort count = Convert.ToUInt16(response.RegValue);

                    if (Text.Length != count)
                    {
                        errorMessage = "The Patient Text should be equal to the Patient Identifier Length";
                        return false;
                    }
                    return true;
                }
                else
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
