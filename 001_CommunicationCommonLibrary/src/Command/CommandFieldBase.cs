/*
 * Serializes one command field value into bytes according to its CommandFieldType. Subclasses
 * override GetBytes for date, time and text types, and every other type goes through this class's
 * switch.
 */
using System;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class CommandFieldBase : ICommandField
    {
        protected object fieldValue;
        protected CommandFieldType fieldType;

        public CommandFieldBase()
        {
        }

        #region constructors
        public CommandFieldBase(object paramValue, CommandFieldType paramFieldType)
        {
            fieldValue = paramValue;
            fieldType = paramFieldType;
        }
        #endregion

        #region methods

        public virtual byte[] GetBytes()
        {
            switch (fieldType)
            {
                case CommandFieldType.SingleByteField:
                    // Convert.ToByte reads string values as decimal text and throws
                    // OverflowException above 255.
                    return new byte[] { Convert.ToByte(fieldValue) };
                case CommandFieldType.DoubleByteField:
                    return BitConverter.GetBytes(Convert.ToUInt16(fieldValue));
                // The value must be a hex string, or the cast throws. "1A2B" pads to "001A2B" and
                // yields 2B 1A 00, lowest byte first. PadLeft never truncates, so only the first
                // six characters of a longer string are read.
                case CommandFieldType.ThreeByteAddressField:
                    byte[] bytes = new byte[3];
                    string tobeParsedByte = ((string)fieldValue).PadLeft(6, '0');

                    bytes[2] = byte.Parse(tobeParsedByte.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    bytes[1] = byte.Parse(tobeParsedByte.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    bytes[0] = byte.Parse(tobeParsedByte.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                    return bytes;
                case CommandFieldType.ThreeByteField:
                    // The first three BitConverter bytes are kept, which on a little-endian
                    // machine drops the top byte: 0x01000005 gives 05 00 00.
                    return BitConverter.GetBytes(Convert.ToUInt32(fieldValue)).ToList().GetRange(0, 3).ToArray();
                case CommandFieldType.QuadByteField:
                    return BitConverter.GetBytes(Convert.ToUInt32(fieldValue));
                default:
                    // Unlisted field types fall back to eight bytes from a UInt64.
                    return BitConverter.GetBytes(Convert.ToUInt64(fieldValue));
            }
        }
        #endregion
    }
}
