/*
 * Register that forwards paramArg to RegisterInTenthsTextBox and adds no members of its own.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMaximumCalibrationRateThreshold : RegisterInTenthsTextBox
    {
        public PMRMaximumCalibrationRateThreshold(object paramArg)
            : base(paramArg)
        {
        }
    }
}
