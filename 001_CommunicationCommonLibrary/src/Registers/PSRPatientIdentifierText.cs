/*
 * Adds a check to an ASCII register control: its text must be exactly as long as the number stored
 * in the patient identifier length register. ValidateData looks up that register's address, reads
 * two bytes from the reader, and compares the value with this.Text.Length.
 */
using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Patient identifier text.
    /// </summary>
    public class PSRPatientIdentifierText : RegisterAscii
    {
        /// <summary>
        /// Initializes a new instance of the PSRPatientIdentifierText class.
        /// </summary>
        /// <param name="paramArg">Items</param>
        public PSRPatientIdentifierText(object paramArg) : base (paramArg)
        { }

        /// <summary>
        /// validate data.
        /// </summary>
        /// <param name="noOfBytes">bytes</param>
        /// <param name="errorMessage">error</param>
        /// <returns>validate result</returns>
        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";

            string regAddress;
            ResponseStatus responseStatus;

            try
            {
                // The address is looked up by the register's name, and its "0x" prefix is stripped
                // before it is passed to ReadFlashRegisterMemory.
                regAddress = QuickCommands.GetRegisterAddress(CommandID.CMD_CSR_PATIENT_SETTINGS_REGISTERS, "PSRPatientIdentifierLength", "").Replace("0x", "");              
                responseStatus = QuickCommands.ReadFlashRegisterMemory(regAddress, 2, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.SUCCESS)
                {
                    ReadTwoByteSerialFlashRegisterResponse readSensorFlashResponse = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));

                    // For example, a stored length of 8 rejects the text "AB12" (length 4) and
                    // accepts "AB123456".
                    UInt16 bufferLength= Convert.ToUInt16(readSensorFlashResponse.RegValue);

                    if (this.Text.Length != bufferLength)
                    {
                        errorMessage = "The Patient Text should be equal to the Patient Identifier Length";
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }

            // This is reached only when the read status is not SUCCESS. The result is false with
            // an empty error message.
            return false;
        }
    }
}
