using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Registers;
using CommunicationCommonLibrary.Util;
using Xunit;

namespace Renvozo.Turin.Tests.CommLib
{
    /// <summary>
    /// One register control of each kind with its own conversion rule, made by
    /// RegisterControlFactory for a register of the memory map and used at that register's address
    /// on the simulated transmitter. The raw bytes are put in and taken out with QuickCommands.
    /// Dates and times assume the host clock runs in UTC (the controls convert local to UTC).
    /// </summary>
    [Collection("Simulator")]
    public class RegisterControlTests : IDisposable
    {
        private readonly XmlDocument memoryMap = new XmlDocument();
        private readonly Form form = new Form();

        public RegisterControlTests(SimulatorFixture simulator)
        {
            string regCSVHeader;
            memoryMap.LoadXml(RegisterUtil.GetRegisterMemoryMapPath(Helper.GetFullFirmwareVersion(""), out regCSVHeader));
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Reads raw bytes into the control (shown text), enters a new value, validates it and
        /// writes it: the register then holds the written bytes.
        /// </summary>
        [Theory]
        [InlineData(null, "PMRBatteryLowAlarm1Threshold", new byte[] { 0xAC, 0x0D }, "3500", "3600", new byte[] { 0x10, 0x0E })]
        [InlineData(null, "PSRBeeperEnable", new byte[] { 0x55 }, "True", "False", new byte[] { 0x00 })]
        [InlineData(null, "PSRMinCalibrationThreshold", new byte[] { 0x28, 0x00 }, "40", "50", new byte[] { 0x32, 0x00 })]
        [InlineData(null, "PTRCurrentDate", new byte[] { 0x81, 0x35 }, "12/01/2026", "12/05/2026", new byte[] { 0x85, 0x35 })]
        [InlineData(null, "GARDaytimeStart", new byte[] { 0x00, 0x38 }, "07:00:00 AM", "08:30:00", new byte[] { 0xC0, 0x43 })]
        [InlineData(null, "PMRClinicalModeDateTime", new byte[] { 0x81, 0x35, 0x00, 0x3F }, "12/01/2026 07:56:00 AM", "12/02/2026 06:00:00", new byte[] { 0x82, 0x35, 0x00, 0x30 })]
        [InlineData(null, "PSRTransmitterName", new byte[] { 0x53, 0x49, 0x4D, 0x2D, 0x54, 0x58, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, "SIM-TX", "MY-TX",
            new byte[] { 0x4D, 0x59, 0x2D, 0x54, 0x58, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 })]
        [InlineData(null, "PMRMaximumCalibrationRateThreshold", new byte[] { 0x19, 0x00 }, "2.5", "3.7", new byte[] { 0x25, 0x00 })]
        [InlineData(null, "PMRMEPSavedValue", new byte[] { 0x00, 0x00, 0xC0, 0x3F }, "1.5", "2.25", new byte[] { 0x00, 0x00, 0x10, 0x40 })]
        [InlineData(null, "PSRSensorID", new byte[] { 0x40, 0xE2, 0x01, 0x0A }, "0A 123456", "0B 654321", new byte[] { 0xF1, 0xFB, 0x09, 0x0B })]
        [InlineData("RegisterHexTextBox", "PSREEPROMOBegin", new byte[] { 0x34, 0x12 }, "0x1234", "0xBEEF", new byte[] { 0xEF, 0xBE })]
        [InlineData(null, "PTRROMEID", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, "0807060504030201", "1122334455667788", new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 })]
        public void ReadValidateWrite(string controlName, string registerType, byte[] raw, string shown, string entered, byte[] written)
        {
            string address, errorMessage;
            int noOfBytes;
            IRegisterControl control = GetControl(controlName, registerType, out address, out noOfBytes);
            Poke(address, raw);

            Assert.True(control.ReadData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal(shown, Shown(control));

            Enter(control, entered);
            Assert.True(control.ValidateData(noOfBytes, out errorMessage), errorMessage);
            Assert.True(control.WriteData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal(written, Peek(address, noOfBytes));
        }

        /// <summary>
        /// An entry the control's rule refuses gives its message (the text box also shows it in a
        /// message box, closed here by a timer).
        /// </summary>
        [Theory]
        [InlineData("PMRBatteryLowAlarm1Threshold", "70000", "Value of field cannot be greater than 65535")]
        [InlineData("PMRMaximumCalibrationRateThreshold", "2,5x", "Please Enter Number or Decimal with 1 digit precision (e.g. 2.5) only")]
        [InlineData("PMRMEPSavedValue", "one", "Please Enter Single-precision floating-point Number only")]
        [InlineData("PMRClinicalModeDateTime", "01/01/2100 00:00:00", "Selected date and time cannot be more than the current date and time.")]
        public void ValidateRefusesInvalidEntry(string registerType, string entered, string message)
        {
            string address, errorMessage;
            int noOfBytes;
            IRegisterControl control = GetControl(null, registerType, out address, out noOfBytes);
            Enter(control, entered);

            Timer closeMessageBox = new Timer { Interval = 500 };
            closeMessageBox.Tick += delegate { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) box.Close(); };
            closeMessageBox.Start();
            bool valid = control.ValidateData(noOfBytes, out errorMessage);
            closeMessageBox.Dispose();

            Assert.False(valid);
            Assert.Equal(message, errorMessage);
        }

        /// <summary>
        /// Numeric up/down: a register value outside Minimum..Maximum is refused on read.
        /// </summary>
        [Fact]
        public void NumericUpDownRefusesAValueOutsideItsRange()
        {
            string address, errorMessage;
            int noOfBytes;
            IRegisterControl control = GetControl(null, "PSRMinCalibrationThreshold", out address, out noOfBytes);
            Poke(address, 0xBC, 0x02);

            Assert.False(control.ReadData(address, noOfBytes, out errorMessage));
            Assert.Equal("Value of the field returned is outside the allowable range", errorMessage);
        }

        /// <summary>
        /// Checked list box: each set bit of the flags register checks its item, and only those; 0
        /// checks "None". Writing sends the bits of the checked items.
        /// </summary>
        [Fact]
        public void CheckedListBoxChecksTheSetBits()
        {
            string address, errorMessage;
            int noOfBytes;
            IRegisterControl control = GetControl(null, "PTRSensorReadFlags", out address, out noOfBytes);
            Poke(address, 0x05);

            Assert.True(control.ReadData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal("Out of Range High Glucose, Ambient Light Error", Shown(control));

            Poke(address, 0x04);
            Assert.True(control.ReadData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal("Ambient Light Error", Shown(control));
            Poke(address, 0x00);
            Assert.True(control.WriteData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal(new byte[] { 0x04 }, Peek(address, noOfBytes));
        }

        /// <summary>
        /// A date or time register that holds the erased value, or a date with no month, is shown
        /// blank and written back erased, not as the date or time the blank picker still holds.
        /// </summary>
        [Theory]
        [InlineData("PTRCurrentDate", new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF })]
        [InlineData("PTRCurrentDate", new byte[] { 0x01, 0x34 }, new byte[] { 0xFF, 0xFF })]
        [InlineData("PMRClinicalModeDateTime", new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF })]
        [InlineData("GARDaytimeStart", new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF })]
        [InlineData("GARNighttimeStart", new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF })]
        [InlineData("PSRPreferredMorningCalibrationTime", new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF })]
        [InlineData("PSRPreferredEveningCalibrationTime", new byte[] { 0xFF, 0xFF }, new byte[] { 0xFF, 0xFF })]
        public void BlankDateOrTimeIsWrittenBackErased(string registerType, byte[] held, byte[] erased)
        {
            string address, errorMessage;
            int noOfBytes;
            IRegisterControl control = GetControl(null, registerType, out address, out noOfBytes);
            Poke(address, held);
            control.ReadData(address, noOfBytes, out errorMessage);
            Poke(address, new byte[noOfBytes]);

            Assert.True(control.WriteData(address, noOfBytes, out errorMessage), errorMessage);
            Assert.Equal(erased, Peek(address, noOfBytes));
        }

        #region Helpers

        /// <summary>
        /// The control the factory makes for the register (or the named control class) with the
        /// collection of its map node, on a shown form as in a settings grid, and the register's
        /// address as hex digits and its size.
        /// </summary>
        private IRegisterControl GetControl(string controlName, string registerType, out string address, out int noOfBytes)
        {
            XmlNode node = memoryMap.SelectSingleNode("//*[@RegisterType='" + registerType + "']");
            address = node.Attributes["Address"].Value.Replace("0x", "");
            noOfBytes = Convert.ToInt32(node.Attributes["NoOfBytes"].Value);
            IRegisterControl control = RegisterControlFactory.GetRegisterControl(controlName ?? registerType, RegisterUtil.GetRegisterControlData(node));
            form.Controls.Add((Control)control);
            return control;
        }

        private static void Poke(string address, params byte[] raw)
        {
            Assert.Equal(ResponseStatus.OK, QuickCommands.WriteFlashRegisterMemory(raw, address, raw.Length));
        }

        private static byte[] Peek(string address, int noOfBytes)
        {
            Assert.Equal(ResponseStatus.OK, QuickCommands.ReadFlashRegisterMemory(address, noOfBytes));
            int offset = (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4) ? 4 : 6;
            return Transmitter.Port.tcpMessage.messageBody.GetRange(offset, noOfBytes).ToArray();
        }

        /// <summary>What the user sees in the control.</summary>
        private static string Shown(IRegisterControl control)
        {
            if (control is CheckedListBox)
            {
                return string.Join(", ", ((CheckedListBox)control).CheckedItems.Cast<KeyValuePair<BitSetting, string>>().Select(item => item.Value));
            }
            if (control is UserControl)
            {
                return string.Join(" ", ((Control)control).Controls.Cast<Control>().Reverse().Select(c => c.Text));
            }
            return ((Control)control).Text;
        }

        /// <summary>Enters a value as a user would: picks the item, the date/time, or types the text.</summary>
        private static void Enter(IRegisterControl control, string value)
        {
            if (control is ComboBox)
            {
                ((ComboBox)control).SelectedIndex = ((ComboBox)control).FindStringExact(value);
            }
            else if (control is DateTimePicker)
            {
                ((DateTimePicker)control).Value = DateTime.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (control is UserControl)
            {
                Control[] boxes = ((Control)control).Controls.Cast<Control>().Reverse().ToArray();
                boxes[0].Text = value.Split(' ')[0];
                boxes[1].Text = value.Split(' ')[1];
            }
            else
            {
                ((Control)control).Text = value;
            }
        }

        #endregion
    }
}
