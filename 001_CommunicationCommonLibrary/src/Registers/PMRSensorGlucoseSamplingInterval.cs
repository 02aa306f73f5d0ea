/*
 * Edits this register as a number from 5 to 3600 and makes ValidateData ask the user to confirm
 * any value below 120.
 */
using System;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorGlucoseSamplingInterval : RegisterNumericUpDown
    {
        public PMRSensorGlucoseSamplingInterval(Object paramArg)
            : base(paramArg)
        {
            Minimum = 5;
            Maximum = 3600;
        }

        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            // A value outside the bounds fails with a message; e.g. 3 fails here, while 60 passes
            // on to the prompt.
            if (Value < Minimum || Value > Maximum)
            {
                errorMessage = "Value has to be between" + Minimum + " and " + Maximum;
                return false;
            }
            if (Value < 120)
            {
                DialogResult r = MessageBox.Show("Warning: The current glucose sampling interval is set to less than 120 seconds. Please note that this can significantly shorten the lifetime of your sensor. Contact Quarorel, Inc. (555-555-0100) for further information. Do you want to continue ?", "Sensor Glucose Sampling Interval", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Answering No returns false with errorMessage left empty; Yes, or any value of
                // 120 and above, returns true.
                if (r == System.Windows.Forms.DialogResult.No)
                    return false;
                else
                    return true;
            }
            return true;
        }
    }
}
