/*
 * Device kinds marked DataContract and EnumMember so data contract serialisation carries them by
 * member name.
 */
using System.Runtime.Serialization;

namespace Renvozo.Turin.Model.Enumerations
{
    [DataContract]
    public enum DeviceType
    {
        [EnumMember]
        RocheMeter  = 0,
        [EnumMember]
        OBRIDEXMeter   = 1,
        [EnumMember]
        OBRIDEXFile    = 2,
        [EnumMember]
        Transmitter    = 3,
        [EnumMember]
        OBRIDEXReader  = 4
    }
}
