/*
 * Numeric up-down register for a sampling interval bounded from 5 to 3600 that adds a confirmation
 * step to validation. ValidateData first enforces those bounds and then, for values under 120,
 * asks the user in a modal Yes/No box whether to continue, so the result can depend on user input
 * as well as the value.
 */
using CommunicationCommonLibrary.Util;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorGlucoseSamplingInterval : RegisterNumericUpDown
    {
        public PMRSensorGlucoseSamplingInterval(object paramArg) : base(paramArg)
        {
            Minimum = 5;
            Maximum = 3600; 
        }

        /// <summary>
        /// Returns false with a message for out-of-range values, false if the user answers No to
        /// the low-interval warning, and true otherwise; for example 4 fails the range check, 60
        /// shows the prompt, and 300 passes without one.
        /// </summary>
        public override bool ValidateData(int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            if (this.Value < Minimum || this.Value > Maximum)
            {
                // The message is built from the current Minimum and Maximum, so it follows any
                // later change to those bounds.
                errorMessage = "Value has to be between" + Minimum + " and " + Maximum;
                return false;
            }

            // Adding warning to the user when the sample interval value is set to less than 120
            if (this.Value < 120)
            {
                // MessageBox.Show blocks until the user picks Yes or No, so this validation must
                // run on a thread that can show UI.
                DialogResult res = MessageBox.Show("Warning: The current glucose sampling interval is set to less than 120 seconds. " +
                                                               "Please note that this can significantly shorten the lifetime of your sensor. " +
                                                               "Contact Example Medical, Inc. (555-010-0100) for further information. " +
                                                               "Do you want to continue ?",
                                                               "Sensor Glucose Sampling Interval",
                                                               MessageBoxButtons.YesNo,
                                                               MessageBoxIcon.Warning);

                if (res == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }
    }
}
