/*
 * A RegisterDateTime register with no changes beyond its constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRClinicalModeDateTime : RegisterDateTime
    {
        public PMRClinicalModeDateTime(object paramArg) : base(paramArg) { }
    }
}
