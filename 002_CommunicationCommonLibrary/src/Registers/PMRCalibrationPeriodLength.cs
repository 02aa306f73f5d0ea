/*
 * A numeric register whose maximum is raised to 65535 over the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRCalibrationPeriodLength : RegisterNumericUpDown
    {
        public PMRCalibrationPeriodLength(object paramArg) : base(paramArg)
        {
            this.Maximum = 65535;
        }
    }
}
