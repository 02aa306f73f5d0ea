using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor ID editor: the version byte (two hex digits) beside the 24-bit serial number.
    /// </summary>
    public class ucSensorID : UserControl
    {
        protected TextBox txtVersionNumber;
        protected TextBox txtSerialNumber;

        public ucSensorID()
        {
            txtVersionNumber = new TextBox();
            txtVersionNumber.Dock = DockStyle.Left;
            txtVersionNumber.Width = 30;
            txtVersionNumber.MaxLength = 2;

            txtSerialNumber = new TextBox();
            txtSerialNumber.Dock = DockStyle.Fill;

            // Fill is added first so that it takes the room the Left box leaves.
            Controls.Add(txtSerialNumber);
            Controls.Add(txtVersionNumber);
            Height = txtSerialNumber.Height;
        }
    }
}
