/*
 * Text-box register whose constructor only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMaximumCalibrationDifferenceThresholdValue : RegisterTextBox
    {
        public PMRMaximumCalibrationDifferenceThresholdValue(object paramArg)
            : base(paramArg)
        {
        }
    }
}
