/*
 * Defines the Windows Forms controls that edit individual transmitter settings registers: most
 * classes only pass their constructor argument to a base control type (combo box, numeric up-down,
 * time picker, text box, ASCII box), and a few override how a register is read, shown, formatted
 * or written. Reading calls QuickCommands.ReadFlashRegisterMemory, then takes the reply from the
 * shared Transmitter.Port.tcpMessage, converts it to text and hands it to ShowData. Writing turns
 * the control's selection or text, or a caller-supplied string, into bytes for
 * QuickCommands.WriteFlashRegisterMemory, then processes the reply from the same Port.tcpMessage.
 * Each override reads that field right after issuing its own command, so it parses whatever reply
 * the field holds at that moment. Most failures come back as a false return with text in
 * errorMessage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using static CommunicationCommonLibrary.Connection.Transmitter;
using System.Windows.Forms;
using System.Diagnostics;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Combo box for a register that holds a 16-bit sensor time; its list keys are the strings
    /// DateUtil.SensorTimeToDisplayTime produces, and WriteData reads them back as three two-digit
    /// numbers at character positions 0, 3 and 6.
    /// </summary>
    public class PSRTimeZoneOffset : RegisterComboBox
    {
        public PSRTimeZoneOffset(object paramArg)
            : base(paramArg)
        {
            Refresh();
        }
        /// <summary>
        /// Binds the list stored in Tag to the combo box; nothing changes while Tag is null, so the
        /// previous list and selection stay in place.
        /// </summary>
        public override void DisplayList()
        {
            if (Tag == null) return;

            // DataSource is cleared before Items.Clear because WinForms throws when Items is
            // modified while a DataSource is set.
            DataSource = null;
            Items.Clear();

            // Each list entry shows its Value and yields its Key through SelectedValue, which
            // matches the Key/Value properties of KeyValuePair entries; ShowData and FormatData
            // cast the bound list to List<KeyValuePair<string, string>>, so Tag needs to be that
            // type for them to find entries.
            DisplayMember = "Value";
            ValueMember = "Key";

            // Set the the Data Source
            DataSource = new BindingSource(Tag, null);
        }

        /// <summary>
        /// In raw mode paramValue is the decimal register value, converted to a display key and
        /// selected by value; otherwise paramValue is already a key and is selected by index.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";

                if (IsRawTransmitterData)
                {
                    // Convert.ToUInt16 throws on non-numeric text or values above 65535; the outer
                    // catch turns that into a false return with the exception text.
                    string timeStr = DateUtil.SensorTimeToDisplayTime(Convert.ToUInt16(paramValue));
                    this.SelectedValue = timeStr;
                }
                else
                {
                    try
                    {
                        BindingSource dataSource = (BindingSource)this.DataSource;
                        List<KeyValuePair<string, string>> dataSourceList = (List<KeyValuePair<string, string>>)dataSource.DataSource;
                        // Index 0 is the fallback when no key matches; if several keys match, the
                        // last one wins because the loop does not stop early.
                        int defaultIndex = 0;
                        for (int i = 0; i < dataSourceList.Count; i++)
                        {
                            if (dataSourceList[i].Key == paramValue)
                            {
                                defaultIndex = i;
                            }
                        }
                        // A visible control gets the selection at once; a hidden one gets it
                        // through the VisibleChanged handler below, so the selection is set once
                        // the control is shown.
                        if (this.Visible)
                        {
                            this.SelectedIndex = defaultIndex;
                            return true;
                        }

                        // Create an EventHandler that will be used for the event handling 
                        EventHandler visibleChangedHandler = null;
                        // The handler removes itself after running, so it fires only on the first
                        // VisibleChanged event, whichever way visibility changes, and repeated
                        // ShowData calls each attach their own one-shot handler.
                        visibleChangedHandler = delegate
                        {
                            this.SelectedIndex = defaultIndex;
                            this.VisibleChanged -= visibleChangedHandler;
                        }; 
                        // Bind the method that will be invoked when the control's VisibleChanged event occurs 
                        this.VisibleChanged += visibleChangedHandler;
                    }
                    catch (Exception ex)
                    {
                    }
                }
              // Errors in the non-raw path, such as a bound list of another type, are swallowed
              // above, so that path returns true even when nothing was selected.
              return true;
          }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Produces the display text for a raw register value: the value is converted to a key with
        /// SensorTimeToDisplayTime and the matching entry's Value is returned; with no match, or on
        /// a conversion or cast error swallowed by the inner catch, formattedText stays empty and
        /// the result is still true.
        /// </summary>
        public override bool FormatData(string paramValue, int noOfBytes, out string formattedText, out string errorMessage)
        {
            errorMessage = "";
            formattedText = "";
            try
            {
              try
              {
                BindingSource dataSource = (BindingSource)this.DataSource;
                List<KeyValuePair<string, string>> dataSourceList = (List<KeyValuePair<string, string>>)dataSource.DataSource;
                
                for (int i = 0; i < dataSourceList.Count; i++)
                {
                    // The raw value is converted again on every pass; the first matching key ends
                    // the search.
                    if (dataSourceList[i].Key == DateUtil.SensorTimeToDisplayTime(Convert.ToUInt16(paramValue)))
                    {
                        formattedText = dataSourceList[i].Value;
                        break;
                    }
                }
              }
              catch (Exception ex1)
              {
              }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the current selection: SelectedValue is split into three two-digit numbers,
        /// packed by DateUtil.ToSensorTime into a ushort, and sent as the two bytes BitConverter
        /// gives (low byte first on little-endian hardware).
        /// </summary>
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
          errorMessage = "";

          try
          {
            // A null selection or a key shorter than eight characters throws here and is reported
            // through the catch below, so nothing is sent.
            ushort regValue = DateUtil.ToSensorTime(Convert.ToInt16(((string)this.SelectedValue).Substring(0, 2)), Convert.ToInt16(((string)this.SelectedValue).Substring(3, 2)), Convert.ToInt16(((string)this.SelectedValue).Substring(6, 2)));
            ResponseStatus result = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(regValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

            // Only the status decides the result; the processed response string is not inspected.
            if (result == ResponseStatus.OK)
            {
              // Invoke the response processing 
              // ProcessResponse method returns the processed response
              System.String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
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
        /// Writes a caller-supplied value in the same key format as the selection path, so the
        /// combo box itself is not consulted.
        /// </summary>
        public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
          errorMessage = "";
          // Return true when when Response status is RESPONSE OK
          // Return false when Response status is not OK. Also set the errorMessage with relevant Error Text
          ResponseStatus result;
          ushort regValue = 0;

          try
          {
              // The literal "65535" bypasses parsing and is written as 0xFFFF; any other text must
              // hold two-digit numbers at positions 0, 3 and 6 or the conversion throws and false
              // is returned.
              if (paramValue == "65535")
              {
                  regValue = 65535;
              }
              else
              {
                  regValue = DateUtil.ToSensorTime(Convert.ToInt16(paramValue.Substring(0, 2)), Convert.ToInt16(paramValue.Substring(3, 2)), Convert.ToInt16(paramValue.Substring(6, 2)));
              }
              result = QuickCommands.WriteFlashRegisterMemory(BitConverter.GetBytes(regValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

              if (result == ResponseStatus.OK)
            {
              // Invoke the response processing 
              // ProcessResponse method returns the processed response
              System.String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);

              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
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
    /// <summary>
    /// These classes take all their behaviour from their base control types; only the constructor
    /// argument is passed on.
    /// </summary>
    public class PSRTimeZoneOffsetSign : RegisterComboBox
    {
        public PSRTimeZoneOffsetSign(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRSensorGlucoseDisplayUnits : RegisterComboBox
    {
        public PSRSensorGlucoseDisplayUnits(object paramArg)
            : base(paramArg)
        {
        }
    }
    /// <summary>
    /// Time picker for a 16-bit register in which 65535 marks an unset time; other values are
    /// sensor times converted to display text before ShowData.
    /// </summary>
    public class PSRPreferredMorningCalibrationTime : RegisterTime
    {
      public PSRPreferredMorningCalibrationTime(object paramArg)
            : base(paramArg)
        {
        }
      
      /// <summary>
      /// Reads the register, decodes the two-byte reply from Port.tcpMessage, and hands ShowData
      /// either the marker string "65535" or the converted display time.
      /// </summary>
      public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
      {
        errorMessage = "";

        try
        {
          ResponseStatus result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

          if (result == ResponseStatus.OK)
          {
            // Invoke the response processing 
            // Process the response
            CommunicationCommonLibrary.Response.ReadTwoByteSerialFlashRegisterResponse res = new CommunicationCommonLibrary.Response.ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));

            String valueToShow = String.Empty;
            // The marker is passed through as text and not converted, so ShowData receives it
            // unchanged.
            if (res.RegValue == 65535)
            {
                valueToShow = "65535";
            }
            else
            {
                valueToShow = DateUtil.SensorTimeToDisplayTime(res.RegValue);
            }
            // A false from ShowData is returned as is, with the errorMessage it set.
            if (!this.ShowData(valueToShow, noOfBytes, out errorMessage))
              return false;

            return true;
          }
          else
          {
            // Command Read failed
            // Set the errorMessage
            errorMessage = Helper.GetReaderErrorMessage(result);
            return false;
          }
        }
        catch (System.Exception ex)
        {
          // On any exception the picker is blanked with a single-space custom format, the same
          // state WriteData tests for to write the 65535 marker.
          Format = DateTimePickerFormat.Custom;
          CustomFormat = " ";
          errorMessage = ex.Message;
          return false;
        }
      }
      
      /// <summary>
      /// Writes the picker's time of day, or the unset marker when the picker is blank.
      /// </summary>
      public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
      {
        errorMessage = "";
        // A blank field keeps the 65535 marker, written by RegisterTime.
        if (CustomFormat == " ") return base.WriteData("65535", regAddress, noOfBytes, out errorMessage);

        try
        {
            System.String processedResponse = "";
          
            ResponseStatus result;

            // The picker's local value is sent as its GMT time of day (ReadData shows GMT as local)
            // in 24-hour "HH:mm:ss" form, and the date part is dropped.
            TimeField objTimeField = new TimeField(this.Value.ToUniversalTime().ToString("HH:mm:ss"), CommandFieldType.TimeField);

              // The bytes come from TimeField.GetBytes, while noOfBytes tells the command how many
              // bytes the register takes.
              result = QuickCommands.WriteFlashRegisterMemory(objTimeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
              
            if (result == ResponseStatus.OK)
            {

              // The processed response is stored but not used; success depends only on the status.
              processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);

              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
              return false;
            }
        }
        catch (Exception ex)
        {
          // Unlike ReadData, exceptions here are rethrown to the caller instead of being turned
          // into a false return with errorMessage.
          throw ex;
        }
      }
    }
    /// <summary>
    /// Same read and write logic as the morning calibration time class; the register address and
    /// size come from the caller.
    /// </summary>
    public class PSRPreferredEveningCalibrationTime : RegisterTime
    {
      public PSRPreferredEveningCalibrationTime(object paramArg)
            : base(paramArg)
        {
        }
      
      /// <summary>
      /// Returns the unset marker "65535" or a converted display time through ShowData, as in the
      /// morning class.
      /// </summary>
      public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
      {
        errorMessage = "";

        try
        {
          ResponseStatus result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

          if (result == ResponseStatus.OK)
          {
            // Invoke the response processing 
            // Process the response
            CommunicationCommonLibrary.Response.ReadTwoByteSerialFlashRegisterResponse res = new CommunicationCommonLibrary.Response.ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(Port.tcpMessage));

            String valueToShow = String.Empty;
            if (res.RegValue == 65535)
            {
                valueToShow = "65535";
            }
            else
            {
                valueToShow = DateUtil.SensorTimeToDisplayTime(res.RegValue);
            }
            if (!this.ShowData(valueToShow, noOfBytes, out errorMessage))
              return false;

            return true;
          }
          else
          {
            // Command Read failed
            // Set the errorMessage
            errorMessage = Helper.GetReaderErrorMessage(result);
            return false;
          }
        }
        catch (System.Exception ex)
        {
          // Blanks the picker on failure so a later WriteData writes the unset marker.
          Format = DateTimePickerFormat.Custom;
          CustomFormat = " ";
          errorMessage = ex.Message;
          return false;
        }
      }
      
      /// <summary>
      /// A blank picker writes "65535" through the base class; otherwise the picker's time is sent
      /// as a TimeField.
      /// </summary>
      public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
      {
        errorMessage = "";
        // A blank field keeps the 65535 marker, written by RegisterTime.
        if (CustomFormat == " ") return base.WriteData("65535", regAddress, noOfBytes, out errorMessage);

        try
        {
            System.String processedResponse = "";
          
            ResponseStatus result;

            // The picker's local value is sent as its GMT time of day (ReadData shows GMT as local)
            // in 24-hour "HH:mm:ss" form, and the date part is dropped.
            TimeField objTimeField = new TimeField(this.Value.ToUniversalTime().ToString("HH:mm:ss"), CommandFieldType.TimeField);

              result = QuickCommands.WriteFlashRegisterMemory(objTimeField.GetBytes(), regAddress, noOfBytes, CommandTimeout.CMD_ALL);
              
            if (result == ResponseStatus.OK)
            {

              processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);

              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
              return false;
            }
        }
        catch (Exception ex)
        {
          // Exceptions escape to the caller rather than becoming an errorMessage.
          throw ex;
        }
      }
    }
    public class PSRCurrentCalibrationPhase : RegisterComboBox
    {
        public PSRCurrentCalibrationPhase(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRStartDateCurrentCalibrationPhase : RegisterDateTime
    {
        public PSRStartDateCurrentCalibrationPhase(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRNumberCalibrationsCompleted : RegisterNumericUpDown
    {
        public PSRNumberCalibrationsCompleted(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRMostRecentCalibrationDate : RegisterDateTime
    {
        public PSRMostRecentCalibrationDate(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRTransmitterName : RegisterAscii
    {
        public PSRTransmitterName(object paramArg)
            : base(paramArg)
        {
        }
        
    }
    public class PSRSensorLife : RegisterTextBox
    {
        public PSRSensorLife(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRTimeBLEDisconnectAlarm : RegisterNumericUpDown
    {
        public PSRTimeBLEDisconnectAlarm(object paramArg)
            : base(paramArg)
        {
            // NumericUpDown's default limit of 100 is raised to 65535, the largest unsigned 16-bit
            // value.
            Maximum = 65535;
        }
    }
    public class PSRSensorRetiredFlags : RegisterCheckedListBox
    {
        public PSRSensorRetiredFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRBeeperEnable : RegisterComboBox
    {
        public PSRBeeperEnable(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRBeeperVolume : RegisterNumericUpDown
    {
        public PSRBeeperVolume(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRVibrateEnable : RegisterComboBox
    {
        public PSRVibrateEnable(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRVibrateAmplitude : RegisterNumericUpDown
    {
        public PSRVibrateAmplitude(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRBluetoothLEPushEnable : RegisterComboBox
    {
        public PSRBluetoothLEPushEnable(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRReaderBatteryLowAlertSnoozeInterval : RegisterNumericUpDown
    {
        public PSRReaderBatteryLowAlertSnoozeInterval(object paramArg) : base(paramArg)
        { 
            // The control limits entries to 2 through 240; Minimum is set first, while Maximum is
            // still at its previous value.
            Minimum = 2;
            Maximum = 240;
        }
    }
    public class PSRSensorCalibrationAlertRepeatInterval : RegisterNumericUpDown
    {
        public PSRSensorCalibrationAlertRepeatInterval(object paramArg) : base(paramArg)
        { 
        // Same 2 to 240 range as the battery alert snooze interval.
        Minimum = 2;
        Maximum = 240;
        }
    }
    public class PSRMinCalibrationThreshold : RegisterNumericUpDown
    {
        public PSRMinCalibrationThreshold(object paramArg)
            : base(paramArg)
        {
            // Both calibration thresholds accept 0 through 600.
            Minimum = 0;
            Maximum = 600;
        }
    }
    public class PSRMaxCalibrationThreshold : RegisterNumericUpDown
    {
        public PSRMaxCalibrationThreshold(object paramArg)
            : base(paramArg)
        {
            Minimum = 0;
            Maximum = 600;
        }
    }
    public class PSREEPROMBegin : RegisterTextBox
    {
        public PSREEPROMBegin(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSREEPROMOBegin : RegisterTextBox
    {
        public PSREEPROMOBegin(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSREEPROM : RegisterTextBox
    {
        public PSREEPROM(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRBlindedMode : RegisterComboBox
    {
        public PSRBlindedMode(object paramArg)
            : base(paramArg)
        {
        }
    }
    public class PSRSensorInsertionFlag : RegisterComboBox
    {
        public PSRSensorInsertionFlag(object paramArg)
            : base(paramArg)
        {
        }
    }
    /// <summary>
    /// Text box for a register holding up to four ASCII characters, decoded from the numeric
    /// register value and written back as padded text.
    /// </summary>
    public class PSRCGlucoseAlogorithmVersion : RegisterAscii
    {
        public PSRCGlucoseAlogorithmVersion(object paramArg)
            : base(paramArg)
        {
        }
        /// <summary>
        /// Puts paramValue into Text as given, ignoring noOfBytes and the raw-data flag.
        /// </summary>
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
          errorMessage = "";
          this.Text = paramValue;
          return true;
        }
        /// <summary>
        /// Reads the register, turns the decimal value string into four bytes and then into text;
        /// for example a value of 875770417 (0x34333231) yields bytes 0x31, 0x32, 0x33, 0x34 in
        /// that order on little-endian hardware, which BytesToASCII turns into text before
        /// trimming.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
          errorMessage = "";
          try
          {
            ResponseStatus result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

            if (result == ResponseStatus.OK)
            {
              String regValue = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
              // Convert.ToUInt32 throws on a value above uint range or non-numeric text, and the
              // catch reports it; only four bytes are decoded whatever noOfBytes is.
              regValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(regValue)));

              if (!this.ShowData(regValue.Trim(), noOfBytes, out errorMessage))
                return false;

              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result);
              return false;
            }
          }
          catch (Exception ex)
          {
            errorMessage = ex.Message;
            return false;
          }
        }
        
        public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";

          try
          {
            ResponseStatus result;

            // Text is padded with '\0' up to noOfBytes, so "AB" with 4 bytes becomes "AB\0\0";
            // PadRight never shortens, so longer text is passed on at full length.
            result = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(this.Text.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

            if (result == ResponseStatus.OK)
            {
              String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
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
		/// Same as the other WriteData but for a caller-supplied string; a null paramValue throws
		/// and is reported as false.
		/// </summary>
		public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
        {
          errorMessage = "";
          try
          {
            ResponseStatus result = QuickCommands.WriteFlashRegisterMemory(Helper.ASCIIToBytes(paramValue.PadRight(noOfBytes, '\0')), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

            if (result == ResponseStatus.OK)
            {
              String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, true);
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
        /// Builds a CSV fragment "0x&lt;raw bytes in hex&gt;,&lt;decoded text&gt;", or the reader
        /// error text in place of the decoded text when the read fails.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
          ResponseStatus result = ResponseStatus.ERROR;
          
          errorMessage = "";
          
          CSV = "";
          object valueToShow = "";

          try
          {
            result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

              // The raw bytes are copied from the reply body before the status is checked: from
              // offset 4 for 1-, 2- and 4-byte registers and from offset 6 for any other size.
              switch (noOfBytes)
              {
                  case 1:
                  case 2:
                  case 4:
                      CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                      break;
                  default:
                      // If the body is too short, GetRange throws and the catch returns false with
                      // CSV still empty, since the concatenation never completes.
                      CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                      break;
              }

            if (result == ResponseStatus.OK)
            {
              String regValue = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
              regValue = Helper.BytesToASCII(BitConverter.GetBytes(Convert.ToUInt32(regValue)));

              if (!this.ShowData(regValue.Trim(), noOfBytes, out errorMessage))
                return false;
              // The decoded text is appended from Text after ShowData has set it.
              CSV += this.Text;
              return true;
            }
            else
            {
              errorMessage = Helper.GetReaderErrorMessage(result, false);
              CSV += errorMessage;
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
    public class PSRDoNotDisturb : RegisterComboBox
    {
        public PSRDoNotDisturb(object paramArg)
            : base(paramArg)
        {
        }
    }
    /// <summary>
    /// Text box for a four-byte version register shown as "major.minor.test".
    /// </summary>
    public class PSRAppVersion : RegisterTextBox
    {
      /// <summary>
      /// A version string has three parts and is stored in four bytes: one byte each for major and
      /// minor, two for the test number.
      /// </summary>
      private const int APPVERSIONNUMOFCOMPONENTS = 3;
      private const int APPVERSIONNUMOFBYTES = 4;

      public PSRAppVersion(object paramArg)
            : base(paramArg)
        {
        }
      public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
      {
        errorMessage = "";
          this.Text = paramValue;
        return true;
      }

      /// <summary>
      /// Writes the first four bytes to the debug output; Debug.WriteLine calls are kept only in
      /// builds that define DEBUG.
      /// </summary>
      private void printAppVersionBytes(byte[] AppVersionBytes)
      {
          Debug.WriteLine(AppVersionBytes[0] + " " + AppVersionBytes[1] + " " + AppVersionBytes[2] + " " + AppVersionBytes[3]);
      }
      /// <summary>
      /// Converts the decimal register value to "major.minor.test": bytes 0 and 1 form the test
      /// number (low byte first), byte 2 the minor, byte 3 the major; for example 50462981 gives
      /// bytes 5, 1, 2, 3 on little-endian hardware, so test = (1 &lt;&lt; 8) + 5 = 261 and the
      /// result is "3.2.261".
      /// </summary>
      private string getAppVersionString(string regValue)
      {
          byte[] AppVersionBytes = BitConverter.GetBytes(Convert.ToUInt32(regValue));
          if (AppVersionBytes.Length != APPVERSIONNUMOFBYTES)
          {
              Debug.WriteLine("App Version Byte length <> " + APPVERSIONNUMOFBYTES + " : " + AppVersionBytes.Length);
              return "";
          }
          printAppVersionBytes(AppVersionBytes);
          // the byte array [TestVersion-Low][TestVersion-High][MinorVersion][MajorVersion]
          // to string [MajorVersion].[MinorVersion].[TestVersion]

          ushort testVersion = Convert.ToUInt16((AppVersionBytes[1] << 8) + (AppVersionBytes[0]));
          byte minorVersion = Convert.ToByte(AppVersionBytes[2]);
          byte majorVersion = Convert.ToByte(AppVersionBytes[3]);

          regValue = majorVersion + "." + minorVersion + "." + testVersion;

          return regValue;
      }

      // / /////////////////////////////
      /// inverse of getAppVersionString
      // /////////////////////////////
      private byte[] getAppVersionBytes(string appVersionString)
      {
          // Rebuilds the four bytes from a "major.minor.test" string, returning null for the wrong
          // number of parts or any part that does not fit its field, e.g. a major of 256 or a test
          // number above 65535.
          byte[] appVersionByte = new byte[APPVERSIONNUMOFBYTES];
          String[] AppVersionComponents = appVersionString.Split(new Char[] { '.' });

          int numOfComponents = AppVersionComponents.Length;

          if (numOfComponents != APPVERSIONNUMOFCOMPONENTS)
          {
              return null;
          }

          for (int i = 0; i < numOfComponents; i++)
          {
              string Value = AppVersionComponents[i];
              bool foundValue = false;

              if (i == 0 || i == 1)
              {
                  byte parasedValue = 0;
                  foundValue = Byte.TryParse(Value, out parasedValue);
                  if (foundValue)
                  {
                      // Part 0 goes to byte 3 and part 1 to byte 2, mirroring the layout
                      // getAppVersionString reads.
                      appVersionByte[APPVERSIONNUMOFBYTES - 1 - i] = parasedValue;
                  }
                  else
                  {
                      return null;
                  }
              }
              else if (i == 2)
              {
                  ushort parasedValue = 0;
                  foundValue = UInt16.TryParse(Value, out parasedValue);
                  if (foundValue)
                  {
                      // The test number is split into high and low bytes; 261 gives a high byte of
                      // 1 and a low byte of 261 - 256 = 5, so "3.2.261" becomes 5, 1, 2, 3.
                      appVersionByte[1] = Convert.ToByte((parasedValue & 0xFF00) >> 8);
                      appVersionByte[0] = Convert.ToByte(parasedValue - (appVersionByte[1] << 8));
                  }
                  else
                  {
                      return null;
                  }
              }
              else
              {
                  return null;
              }
          }
          printAppVersionBytes(appVersionByte);
          return appVersionByte;
      }

      /// <summary>
      /// Shows the decoded version; if decoding yields an empty string the method returns false
      /// with errorMessage left empty.
      /// </summary>
      public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
      {
        errorMessage = "";

        try
        {
          ResponseStatus result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

          if (result == ResponseStatus.OK)
          {
            String regValue = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
            regValue = getAppVersionString(regValue);
            if (regValue == "")
            {
                return false;
            }
            if (!this.ShowData(regValue.Trim(), noOfBytes, out errorMessage))
              return false;

            return true;
          }
          else
          {
            errorMessage = Helper.GetReaderErrorMessage(result, false);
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
      /// Sends the bytes built from Text; text that getAppVersionBytes rejects returns false with
      /// an empty errorMessage and nothing is sent.
      /// </summary>
      public override bool WriteData(string regAddress, int noOfBytes, out string errorMessage)
      {
          errorMessage = "";

          try
          {
              ResponseStatus result;
              byte[] AppVersionBytes = getAppVersionBytes(this.Text);
              if (AppVersionBytes == null)
              {
                  return false;
              }
              result = QuickCommands.WriteFlashRegisterMemory(AppVersionBytes, regAddress, noOfBytes, CommandTimeout.CMD_ALL);

              if (result == ResponseStatus.OK)
              {
                  String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                  return true;
              }
              else
              {
                  errorMessage = Helper.GetReaderErrorMessage(result, true);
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
	  /// Same as the other WriteData but for a caller-supplied string; the bytes are built again
	  /// for the command.
	  /// </summary>
	  public override bool WriteData(string paramValue, string regAddress, int noOfBytes, out string errorMessage)
      {
          errorMessage = "";
          try
          {
              ResponseStatus result;
              byte[] AppVersionBytes = getAppVersionBytes(paramValue);
              if (AppVersionBytes == null)
              {
                  return false;
              }
              result = QuickCommands.WriteFlashRegisterMemory(getAppVersionBytes(paramValue), regAddress, noOfBytes, CommandTimeout.CMD_ALL);

              if (result == ResponseStatus.OK)
              {
                  String processedResponse = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                  return true;
              }
              else
              {
                  errorMessage = Helper.GetReaderErrorMessage(result, true);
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
      /// Same CSV layout as the algorithm version class: raw hex first, then the decoded version or
      /// the error text; if decoding is empty, false is returned with only the hex part in CSV.
      /// </summary>
      public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
      {
          ResponseStatus result = ResponseStatus.ERROR;

          errorMessage = "";

          CSV = "";
          object valueToShow = "";

          try
          {
              result = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

              switch (noOfBytes)
              {
                  case 1:
                  case 2:
                  case 4:
                      CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                      break;
                  default:
                      CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                      break;
              }

              if (result == ResponseStatus.OK)
              {
                  String regValue = ResponseFactory.ProcessFlashRegisterResponse(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage, noOfBytes);
                  regValue = getAppVersionString(regValue);
                  if (regValue == "")
                  {
                      return false;
                  }

                  if (!this.ShowData(regValue.Trim(), noOfBytes, out errorMessage))
                      return false;
                  CSV += this.Text;
                  return true;
              }
              else
              {
                  errorMessage = Helper.GetReaderErrorMessage(result, false);
                  CSV += errorMessage;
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
      /// Accepts every value; malformed text is caught only at write time, when getAppVersionBytes
      /// returns null.
      /// </summary>
      public override bool ValidateData(int noOfBytes, out string errorMessage)
      {
          errorMessage = "";
            return true;
      }

      // Format according to firmware contract
      public override bool FormatData(string paramValue, int noOfBytes, out string FormatttedData, out string errorMessage)
      {
        errorMessage = "";

        // The value is passed through unchanged; no conversion is applied.
        FormatttedData = paramValue;
        return true;
      }

    }
    /// <summary>
    /// Combo box whose list keys are UInt16 values.
    /// </summary>
    public class PMRProductionModeEnabled : RegisterComboBox
    {
        public PMRProductionModeEnabled(object paramArg) : base(paramArg)
        {
        }
        public override bool ShowData(string paramValue, int noOfBytes, out string errorMessage, bool IsRawTransmitterData = true)
        {
            try
            {
                errorMessage = "";
                if (IsRawTransmitterData)
                {
                    // A leading "0x" is removed but the rest is still parsed as decimal, so "0x10"
                    // selects key 10 and hex letters throw; the cast to UInt16 makes the boxed
                    // value the same type as the keys, and in an unchecked context values above
                    // 65535 wrap.
                    this.SelectedValue = (UInt16)UInt32.Parse(paramValue.Replace("0x", ""));
                }
                else
                {
                    try
                    {
                        BindingSource dataSource = (BindingSource)this.DataSource;
                        List<KeyValuePair<UInt16, string>> dataSourceList = (List<KeyValuePair<UInt16, string>>)dataSource.DataSource;
                        int defaultIndex = 0;
                        for (int i = 0; i < dataSourceList.Count; i++)
                        {
                            // Keys are compared with paramValue converted to a byte, so values
                            // above 255 or non-numeric text throw; the inner catch swallows that
                            // and true is returned with the selection unchanged.
                            if (dataSourceList[i].Key == Convert.ToByte(paramValue))
                            {
                                defaultIndex = i;
                            }
                        }
                        if (this.Visible)
                        {
                            this.SelectedIndex = defaultIndex;
                            return true;
                        }

                        // Create an EventHandler that will be used for the event handling 
                        EventHandler visibleChangedHandler = null;
                        // One-shot handler: applies the index on the first VisibleChanged event
                        // and then detaches itself.
                        visibleChangedHandler = delegate
                        {
                            this.SelectedIndex = defaultIndex;
                            this.VisibleChanged -= visibleChangedHandler;
                        }; 
                        // Bind the method that will be invoked when the control's VisibleChanged event occurs 
                        this.VisibleChanged += visibleChangedHandler;
                    }
                    catch (Exception ex)
                    {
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
    }
    public class PMRAutoLinkMode : RegisterComboBox
    {
        public PMRAutoLinkMode(object paramArg) : base(paramArg)
        {
        }
    }
    public class PMRSignalStrengthMode : RegisterComboBox
    {
        public PMRSignalStrengthMode(object paramArg) : base(paramArg)
        {
        }
    }
    public class PMRSensorLifetimeMode : RegisterComboBox
    {
        public PMRSensorLifetimeMode(object paramArg) :  base(paramArg)
        {
        }
    }
    public class PMRTransmitterSerialNumber : RegisterTextBox
    {
        public PMRTransmitterSerialNumber(object paramArg) : base(paramArg)
        {
        }
    }
    public class PMRTransmitterModelNumber : RegisterTextBox   
    {
        public PMRTransmitterModelNumber(object paramArg) : base(paramArg)
        {
        }
    }
    /// <summary>
    /// Adds nothing to PMRTransmitterFirmwareVersion; all behaviour is inherited.
    /// </summary>
    public class PMRTransmitterFirmwareVersionExtension : PMRTransmitterFirmwareVersion
    {
        public PMRTransmitterFirmwareVersionExtension(object paramArg) : base(paramArg)
        {
        }
    }     
}
