using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using System.Diagnostics;
using CommunicationCommonLibrary.Connection;
using System.Globalization;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Date/time register control. The register holds a 2-byte date followed by a 2-byte time, kept
    /// on the device in GMT and shown here in local time; an all-FF or zero date means "not set"
    /// and is shown as a blank picker.
    /// </summary>
    public class RegisterDateTime : DateTimePicker, IRegisterControl
    {
        /// <summary>
        /// paramArg is accepted to match the other register controls but is not stored. The display
        /// pattern is the OS short date plus a 12-hour time, so the date order follows the user's
        /// regional settings.
        /// </summary>
        public RegisterDateTime(object paramArg)
        {
            CultureInfo mCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

            System.Globalization.DateTimeFormatInfo myDTFI;

            myDTFI = mCurrentCulture.DateTimeFormat;

            String shortDatePattern = myDTFI.ShortDatePattern;

            Format = DateTimePickerFormat.Custom;

            // A Custom format is needed before CustomFormat takes effect; "hh" with "tt" gives a
            // 12-hour clock with an AM/PM marker.
            this.CustomFormat = shortDatePattern + (string.IsNullOrEmpty(myDTFI.AMDesignator) || string.IsNullOrEmpty(myDTFI.PMDesignator) ? " HH:mm:ss" : " hh:mm:ss tt");
            this.ShowUpDown = true;
            Anchor = (System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left;

            // A blank value is shown by setting CustomFormat to a single space, so a click has to
            // put the real pattern back before the user can see or edit a date.
            this.MouseDown += new MouseEventHandler(this.Mouse_Click);
        }

        /// <summary>
        /// Restores the date pattern that ShowData, ReadData or GetCSVLine may have replaced with a
        /// blank one.
        /// </summary>
        private void Mouse_Click(object sender, MouseEventArgs e)
        {
                CultureInfo mCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

                System.Globalization.DateTimeFormatInfo myDTFI;

                myDTFI = mCurrentCulture.DateTimeFormat;

                String shortDatePattern = myDTFI.ShortDatePattern;

                Format = DateTimePickerFormat.Custom;

                this.CustomFormat = shortDatePattern + (string.IsNullOrEmpty(myDTFI.AMDesignator) || string.IsNullOrEmpty(myDTFI.PMDesignator) ? " HH:mm:ss" : " hh:mm:ss tt");
        }

        #region IRegisterControl Members

        /// <summary>
        /// Validates that the user entered a correct value for the component
        /// </summary>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        public virtual bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            // The comparison uses local time, matching Value, which holds local time once a
            // register has been read.
            if (Value > DateTime.Now)
            {
                errorMessage = "Selected date and time cannot be more than the current date and time.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Displays a value onto the component
        /// </summary>
        /// <param name="paramValue">value returned from the reader which needs to be displayed onto the component</param>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        /// <param name="IsRawTransmitterData">Specifies whether the value being passed (paramValue) is raw data
        /// from the transmitter or is it already formatted.
        /// e.g when called from ReadData it is raw data because it extracts the value from the readers response
        /// whereas when called form CsvLoader the value is formatted to enable it to be compared with other CSV files
        /// </param>
        public virtual bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                //If not accepted value (Date/Time) then clear the display
                if (paramValue == "4294967295" || paramValue == "" )
                {
                    // A single space is used because an empty CustomFormat would fall back to the
                    // default display and show a date; the space makes the picker look blank.
                    CustomFormat = " ";
                    Text = "";
                }
                else
                {
                    CultureInfo mCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

                    System.Globalization.DateTimeFormatInfo myDTFI;

                    myDTFI = mCurrentCulture.DateTimeFormat;

                    String shortDatePattern = myDTFI.ShortDatePattern;

                    Format = DateTimePickerFormat.Custom;

                    CustomFormat = shortDatePattern + (string.IsNullOrEmpty(myDTFI.AMDesignator) || string.IsNullOrEmpty(myDTFI.PMDesignator) ? " HH:mm:ss" : " hh:mm:ss tt");

                    // paramValue must parse under the current culture's date format; if it does
                    // not, the exception is caught and false is returned.
                    Text = paramValue;
                }

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the register from the device
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">no of bytes used by register</param>
        /// <param name="errorMessage">Contains the error messsage in case of error</param>
        public virtual bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus = QuickCommands.ReadNByteFlashRegisterMemory(regAddress, noOfBytes);

                //Return if the read operation was successful
                if (responseStatus == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nByteResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));
                    
                    //Compare To Accepted Value e.g 4294967295 (all FF's)
                    ushort date = BitConverter.ToUInt16(nByteResponse.RegValue, 0);
                    ushort time = BitConverter.ToUInt16(nByteResponse.RegValue, 2);
                  

                    // A date of 0x0000 is treated as unset like 0xFFFF, but a zero time is a valid
                    // midnight and is displayed.
                    if (date == 0xFFFF || time == 0xFFFF || date == 0x0000 )
                    {
                        CustomFormat = " ";
                        Text = "";
                    }
                  
                    else
                    {
                        string sensorDate = DateUtil.SensorDateToDisplayDate(date, false, null);
                        string sensorTime = DateUtil.SensorTimeToDisplayTime(time, false, null);
                       
                        // The device fields are converted to display strings first and then from
                        // GMT to local time, so Value always holds local time.
                        DateTime localDateTime = DateUtil.GMTToDisplayDateTime(sensorDate, sensorTime, true, null);

                        //Change Format Dynamically To OS Date Format
                        CultureInfo mCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

                        System.Globalization.DateTimeFormatInfo myDTFI;


                        myDTFI = mCurrentCulture.DateTimeFormat;


                        String shortDatePattern = myDTFI.ShortDatePattern;

                        Format = DateTimePickerFormat.Custom;

                        this.CustomFormat = shortDatePattern + (string.IsNullOrEmpty(myDTFI.AMDesignator) || string.IsNullOrEmpty(myDTFI.PMDesignator) ? " HH:mm:ss" : " hh:mm:ss tt");

                        Value = localDateTime;

                    }
                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, false);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Blanks the picker on any failure so a value from an earlier read is not left on
                // screen as if it were current.
                CustomFormat = " ";
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes the value of the component to the device register
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus;

                List<byte> timeReg = new List<byte>();
                // The blank CustomFormat makes Text a single space, so a blank Text here means the
                // field is unset and all-FF bytes are written back.
                if (Text.Trim() == "")
                {
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);

                }
                else
                {
                    Debug.WriteLine(Value.ToUniversalTime().ToString("MM/dd/yyyy"));
                    Debug.WriteLine(Value.ToUniversalTime().ToString("HH:mm:ss"));

                    // Local time is converted to UTC before encoding, reversing the GMT-to-local
                    // conversion done on read. Date is formatted as MM/dd/yyyy and time as 24-hour
                    // HH:mm:ss, whatever the display culture.
                    DateField dateField = new DateField(Value.ToUniversalTime().ToString("MM/dd/yyyy"), CommandFieldType.DateField);
                    TimeField timeField = new TimeField(Value.ToUniversalTime().ToString("HH:mm:ss"), CommandFieldType.TimeField);

                    timeReg.AddRange(dateField.GetBytes());
                    timeReg.AddRange(timeField.GetBytes());
                }
                //
                // Write Date
                //
                responseStatus = QuickCommands.WriteFlashRegisterMemory(timeReg.GetRange(0, 2).ToArray(), regAddress, 2, CommandTimeout.CMD_ALL);
                //
                // Write Time
                //
                string regAddressNextString = (Convert.ToUInt32(regAddress, 16) + 2).ToString("x").PadLeft(4, '0');
                // A failed date write is reported before the time write is attempted.
                if (responseStatus != ResponseStatus.OK)
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, true);
                    return false;
                }
                responseStatus = QuickCommands.WriteFlashRegisterMemory(timeReg.GetRange(2, 2).ToArray(), regAddressNextString, 2, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.OK)
                {
                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, true);
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Writes the value to the device register
        /// </summary>
        /// <param name="paramValue">Value to write</param>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">Register size in bytes</param>
        /// <param name="errorMessage">Error message</param>
        public virtual bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = ""; //Clear the error message
            try
            {
                ResponseStatus responseStatus;

                List<byte> timeReg = new List<byte>();
                // paramValue only decides whether the register is written as unset; the bytes that
                // are written come from the control's Value, not from paramValue.
                if (paramValue == "" || paramValue == "4294967295")
                {
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);
                    timeReg.Add(0xFF);

                }
                else
                {
                    DateField dateField = new DateField(Value.ToUniversalTime().ToString("MM/dd/yyyy"), CommandFieldType.DateField);
                    TimeField timeField = new TimeField(Value.ToUniversalTime().ToString("HH:mm:ss"), CommandFieldType.TimeField);

                    timeReg.AddRange(dateField.GetBytes());
                    timeReg.AddRange(timeField.GetBytes());
                }
                //
                // Write Date
                //
                responseStatus = QuickCommands.WriteFlashRegisterMemory(timeReg.GetRange(0, 2).ToArray(), regAddress, 2, CommandTimeout.CMD_ALL);
                //
                // Write Time
                //
                string regAddressNextString = (Convert.ToUInt32(regAddress, 16) + 2).ToString("x").PadLeft(4, '0');
                responseStatus = QuickCommands.WriteFlashRegisterMemory(timeReg.GetRange(2, 2).ToArray(), regAddressNextString, 2, CommandTimeout.CMD_ALL);

                if (responseStatus == ResponseStatus.OK)
                {
                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, true);
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a CSV (Comman seperated values) string that contains required values needed to create a CSV file of the device configuration.
        /// This is used to generate a CSV of the port configuration.
        /// </summary>
        /// <param name="regAddress">Register address</param>
        /// <param name="noOfBytes">no of bytes</param>
        /// <param name="CSV">The CSV line that is built by the read operation</param>
        /// <param name="errorMessage">An error message returned if an error occurs</param>
        /// <returns>Returns true if the operation succeeded otherwise it returns false</returns>
        public virtual bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            ResponseStatus responseStatus = ResponseStatus.ERROR;
            errorMessage = ""; //Clear the error message
            CSV = ""; //Set it empty intially
            object Val = "";
            try
            {
                // Read the register to get the set bit
                responseStatus = QuickCommands.ReadNByteFlashRegisterMemory(regAddress, noOfBytes);

                // For registers wider than 2 bytes, the raw bytes starting at offset 6 of the
                // response body go first in the line as a hex column.
                if (noOfBytes > 2)
                {
                    CSV += ("0x" + Helper.BytesToString(Transmitter.Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ","); //Append register address and value to the CSV line
                }
                //
                // Return if the read operation was successful
                //
                if (responseStatus == ResponseStatus.OK)
                {
                    ReadNByteSerialFlashRegisterResponse nByteResponse = new ReadNByteSerialFlashRegisterResponse(new TCPMessage(Transmitter.Port.tcpMessage));

                    //Compare To Accepted Value e.g 4294967295 (all FF's)
                    ushort date = BitConverter.ToUInt16(nByteResponse.RegValue, 0);
                    ushort time = BitConverter.ToUInt16(nByteResponse.RegValue, 2);

                    // An unset register adds no value after the raw hex column, so the line ends
                    // with a trailing comma.
                    if (date == 0xFFFF || time == 0xFFFF || date == 0x0000)
                    {
                        CustomFormat = " ";
                        Text = "";
                    }

                    else
                    {
                        string sensorDate = DateUtil.SensorDateToDisplayDate(date, false, null);
                        string sensorTime = DateUtil.SensorTimeToDisplayTime(time, false, null);

                        DateTime localDateTime = DateUtil.GMTToDisplayDateTime(sensorDate, sensorTime, true, null);

                        //Change Format Dynamically To OS Date Format
                        CultureInfo mCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;

                        System.Globalization.DateTimeFormatInfo myDTFI;


                        myDTFI = mCurrentCulture.DateTimeFormat;


                        String shortDatePattern = myDTFI.ShortDatePattern;

                        Format = DateTimePickerFormat.Custom;

                        this.CustomFormat = shortDatePattern + (string.IsNullOrEmpty(myDTFI.AMDesignator) || string.IsNullOrEmpty(myDTFI.PMDesignator) ? " HH:mm:ss" : " hh:mm:ss tt");

                        Value = localDateTime;

                        Debug.WriteLine("RegisterDateTime: GetCSVLine: " + localDateTime);

                        // The value is formatted with the current culture's pattern, so lines
                        // built under different regional settings can differ for the same
                        // register.
                        CSV = CSV + localDateTime.ToString(CustomFormat);
                    }
                    return true;
                }
                else
                {
                    errorMessage = Util.Helper.GetReaderErrorMessage(responseStatus, false);
                    CSV += errorMessage; //Returns only error message and no value for the register
                    return false;
                }
            }
            catch (Exception e)
            {
                CustomFormat = " ";
                errorMessage = e.Message;
                return false;
            }
        }

        #endregion
    }
}
