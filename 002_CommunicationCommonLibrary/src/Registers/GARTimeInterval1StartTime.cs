/*
 * Writes a start-time register with the flash register write command, as either a time of day or
 * the 65535 no-value marker. The overload without a value decides from the control's own text:
 * blank text writes the marker, otherwise the picker's Value is formatted HH:mm:ss and encoded as
 * a TimeField. The overload taking paramValue makes the same choice from the given string. In
 * both, a non-OK status becomes a reader error message, and on OK the reply in
 * Transmitter.Port.tcpMessage is parsed before returning true. Reading is inherited from
 * RegisterTime.
 */
using System;
using System.Text;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// GAR Time Interval 1 Start Time
    /// </summary>
    public class GARTimeInterval1StartTime : RegisterTime
    {
        #region Constructor
        public GARTimeInterval1StartTime(Object paramArg)
            : base(paramArg)
        {

        }

        #endregion

        /// <summary>
        /// Text form of the no-value marker. Helper.ToByteArray converts it to the caller's
        /// noOfBytes width before it is written.
        /// </summary>
        private String NoGlucose = "65535";

        #region ReadWriteRegisterHelper Methods

        /// <summary>
        /// Writes the picker value, or the NoGlucose marker when the control text is blank.
        /// </summary>
        public  override bool WriteData(String regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;
                // Text that is empty or only whitespace counts as no value, so the picker's Value
                // is ignored in that case.
                if (this.Text.Trim() == "")
                {
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(NoGlucose, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {                    
                    TimeField timeField = new TimeField(Value.ToString("HH:mm:ss"), CommandFieldType.TimeField);
                    resp = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                
                if (resp == ResponseStatus.OK)
                {
                    String respMessage = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes a value supplied by the caller instead of the control's state, and returns true
        /// only on an OK status.
        /// </summary>
        public override bool WriteData(String paramValue, String regAddress, Int32 noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus resp;
                // Both an empty string and the literal 65535 write the marker, so a value read
                // back as 65535 can be written again unchanged.
                if (paramValue == "" || paramValue == NoGlucose)
                {
                    resp = QuickCommands.WriteFlashRegisterMemory(Helper.ToByteArray(NoGlucose, noOfBytes), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }
                else
                {
                    // The string goes to TimeField unchanged, so it must already be in a form
                    // TimeField accepts, such as the HH:mm:ss text the other overload builds.
                    TimeField timeField = new TimeField(paramValue, CommandFieldType.TimeField);
                    resp = QuickCommands.WriteFlashRegisterMemory(timeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
                }                
                if (resp == ResponseStatus.OK)
                {
                    String respMessage = ResponseFactory.ProcessFlashRegisterResponse(Transmitter.Port.tcpMessage, noOfBytes);
                    return true;
                }
                else
                {
                    errorMessage = Helper.GetReaderErrorMessage(resp, true);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
