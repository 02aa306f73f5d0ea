using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Registers;
using CommunicationCommonLibrary.Util;

namespace RegisterControlsExample
{
    /// <summary>
    /// Lays out the register controls of one memory-map section for the first transmitter port
    /// found, reads them from the transmitter and writes the last edited one back (Write button).
    /// Usage: RegisterControlsExample.exe [section] [/set RegisterType=value] [/exit]
    /// /set puts value into that register's control and writes it as the Write button does;
    /// /exit closes the window afterwards, so a check can run unattended (exit code 0 = all done).
    /// </summary>
    public class Program : Form
    {
        private readonly List<XmlNode> registerNodes = new List<XmlNode>();
        private readonly List<IRegisterControl> registerControls = new List<IRegisterControl>();
        private readonly Label statusLabel = new Label();
        private int currentIndex = -1;

        [STAThread]
        public static int Main(string[] args)
        {
            string section = (args.Length > 0 && !args[0].StartsWith("/")) ? args[0] : "PatientSettingRegisters";
            int setAt = Array.IndexOf(args, "/set");
            string setArg = (setAt >= 0 && setAt + 1 < args.Length) ? args[setAt + 1] : null;

            ST32PortScanner portScanner = new ST32PortScanner();
            portScanner.GetAllSerialPorts();
            if (portScanner.Ports.Count == 0)
            {
                Console.Error.WriteLine("No transmitter port found");
                return 1;
            }
            PortStatus portStatus = Transmitter.ConnectTransmitter(portScanner.Ports[0].Name);
            Console.WriteLine(portScanner.Ports[0].Name + ": " + portStatus);
            if (portStatus != PortStatus.PORT_OPEN_OK)
            {
                return 1;
            }

            Program form = new Program(section);
            bool result = true;
            form.Shown += delegate
            {
                result = form.ReadAll();
                if (setArg != null)
                {
                    result = form.SetValue(setArg.Split('=')[0], setArg.Substring(setArg.IndexOf('=') + 1)) && form.WriteCurrent();
                }
                if (args.Contains("/exit"))
                {
                    form.Close();
                }
            };
            Application.Run(form);
            Transmitter.Port.Close();
            return result ? 0 : 2;
        }

        /// <summary>
        /// One row per visible register of the section: its NodeText and the control the factory
        /// makes for its RegisterType, disabled when the register is read-only.
        /// </summary>
        public Program(string section)
        {
            Text = "Register controls: " + section;
            Width = 720;
            Height = 1000;

            string regCSVHeader;
            XmlDocument memoryMap = new XmlDocument();
            memoryMap.LoadXml(RegisterUtil.GetRegisterMemoryMapPath(Helper.GetFullFirmwareVersion(""), out regCSVHeader));

            TableLayoutPanel grid = new TableLayoutPanel();
            grid.Dock = DockStyle.Fill;
            grid.AutoScroll = true;
            grid.ColumnCount = 2;
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));

            foreach (XmlNode node in memoryMap.SelectSingleNode("MemoryMap/" + section).ChildNodes)
            {
                if (node.Attributes == null || (node.Attributes["Visible"] != null && node.Attributes["Visible"].Value == "false"))
                {
                    continue;
                }
                string registerType = node.Attributes["RegisterType"] != null ? node.Attributes["RegisterType"].Value : "RegisterTextBox";
                IRegisterControl registerControl = RegisterControlFactory.GetRegisterControl(registerType, RegisterUtil.GetRegisterControlData(node));
                Control control = (Control)registerControl;
                int index = registerControls.Count;
                control.Enabled = node.Attributes["Readonly"] == null || !Convert.ToBoolean(node.Attributes["Readonly"].Value);
                control.Enter += delegate { currentIndex = index; };

                Label nameLabel = new Label();
                nameLabel.Text = node.Attributes["NodeText"].Value;
                nameLabel.AutoSize = true;
                grid.Controls.Add(nameLabel, 0, index);
                grid.Controls.Add(control, 1, index);
                registerNodes.Add(node);
                registerControls.Add(registerControl);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.Height = 34;
            Button readButton = new Button();
            readButton.Text = "Read";
            readButton.Click += delegate { ReadAll(); };
            Button writeButton = new Button();
            writeButton.Text = "Write";
            writeButton.Click += delegate { WriteCurrent(); };
            buttons.Controls.Add(readButton);
            buttons.Controls.Add(writeButton);

            statusLabel.Dock = DockStyle.Bottom;
            statusLabel.Height = 40;

            Controls.Add(grid);
            Controls.Add(buttons);
            Controls.Add(statusLabel);
        }

        #region Read and write

        /// <summary>
        /// Reads every register of the section into its control; the failures go to the status line.
        /// </summary>
        public bool ReadAll()
        {
            List<string> failed = new List<string>();
            for (int index = 0; index < registerControls.Count; index++)
            {
                string errorMessage;
                if (!registerControls[index].ReadData(Address(index), NoOfBytes(index), out errorMessage))
                {
                    failed.Add(registerNodes[index].Attributes["NodeText"].Value + ": " + errorMessage);
                }
                Console.WriteLine(registerNodes[index].Attributes["RegisterType"].Value + " = " + ShownValue(index));
            }
            ShowStatus(failed.Count == 0 ? "Read " + registerControls.Count + " registers" : string.Join("; ", failed));
            return failed.Count == 0;
        }

        /// <summary>
        /// Validates the last edited control, writes it and reads the register back into it.
        /// </summary>
        public bool WriteCurrent()
        {
            string errorMessage;
            if (currentIndex < 0)
            {
                ShowStatus("Edit a register first");
                return false;
            }
            IRegisterControl registerControl = registerControls[currentIndex];
            string name = registerNodes[currentIndex].Attributes["NodeText"].Value;
            bool valid;
            try
            {
                valid = registerControl.ValidateData(NoOfBytes(currentIndex), out errorMessage);
            }
            catch (FormatException exception)
            {
                // The numeric controls' checks convert the text and throw on non-numeric entries.
                valid = false;
                errorMessage = exception.Message;
            }
            if (!valid)
            {
                ShowStatus(name + ": " + errorMessage);
                return false;
            }
            if (!registerControl.WriteData(Address(currentIndex), NoOfBytes(currentIndex), out errorMessage)
                || !registerControl.ReadData(Address(currentIndex), NoOfBytes(currentIndex), out errorMessage))
            {
                ShowStatus(name + ": " + errorMessage);
                return false;
            }
            ShowStatus(name + " written, the transmitter holds " + ShownValue(currentIndex));
            return true;
        }

        /// <summary>
        /// Puts a value into a register's control as a user would enter it and makes it the last edited one.
        /// </summary>
        public bool SetValue(string registerType, string value)
        {
            currentIndex = registerNodes.FindIndex(n => n.Attributes["RegisterType"].Value == registerType);
            if (currentIndex < 0)
            {
                ShowStatus("No register " + registerType + " in this section");
                return false;
            }
            Control control = (Control)registerControls[currentIndex];
            if (control is ComboBox)
            {
                ((ComboBox)control).SelectedIndex = ((ComboBox)control).FindStringExact(value);
            }
            else
            {
                control.Text = value;
            }
            return true;
        }

        #endregion

        private string Address(int index)
        {
            // The commands take the address as hex digits without the "0x" prefix.
            return registerNodes[index].Attributes["Address"].Value.Replace("0x", "");
        }

        private int NoOfBytes(int index)
        {
            return Convert.ToInt32(registerNodes[index].Attributes["NoOfBytes"].Value);
        }

        private string ShownValue(int index)
        {
            Control control = (Control)registerControls[index];
            return control is UserControl ? string.Join(" ", control.Controls.Cast<Control>().Reverse().Select(c => c.Text)) : control.Text;
        }

        private void ShowStatus(string message)
        {
            statusLabel.Text = message;
            Console.WriteLine(message);
        }
    }
}
