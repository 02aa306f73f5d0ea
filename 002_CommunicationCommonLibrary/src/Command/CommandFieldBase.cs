/*
 * Turns one command field value into its wire bytes according to its CommandFieldType: fixed-width
 * integers of one to eight bytes, or a three-byte address parsed from hex text. Subclasses can
 * override GetBytes for other encodings.
 */
using System;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;
using System.Globalization;


namespace CommunicationCommonLibrary.Command
{
    public class CommandFieldBase : ICommandField
    {
        protected Object fieldValue = null;
        /// <summary>
        /// Defaults to DateField, which GetBytes sends through its default branch as an eight-byte
        /// integer unless a subclass overrides it.
        /// </summary>
        protected CommandFieldType fieldType = CommandFieldType.DateField;

        public CommandFieldBase()
        {
        }


        public CommandFieldBase(Object paramValue, CommandFieldType paramFieldType)
        {
            fieldValue = paramValue;
            fieldType = paramFieldType;
        }


        public virtual byte[] GetBytes()
        {
            switch (fieldType)
            {
                case CommandFieldType.SingleByteField:
                    {
                        Byte[] cmdFieldBytes = new Byte[1];
                        // Convert.ToByte throws OverflowException above 255; a string value is
                        // parsed as decimal text, so "200" gives 0xC8.
                        cmdFieldBytes[0] = Convert.ToByte(fieldValue);
                        return cmdFieldBytes;
                    }

                case CommandFieldType.DoubleByteField:
                    {
                        UInt16 value = Convert.ToUInt16(fieldValue);
                        // BitConverter uses the host byte order, so on little-endian machines
                        // 0x1234 gives 34 12.
                        return BitConverter.GetBytes(value);
                    }

                case CommandFieldType.ThreeByteAddressField:
                    {
                        Byte[] cmdFieldBytes = new Byte[3];
                        // Left-padding to six hex digits lets short addresses work: "1A2B" becomes
                        // "001A2B", stored low byte first as 2B 1A 00.
                        String strAddress = ((String)fieldValue).PadLeft(6, '0');
                        cmdFieldBytes[2] = byte.Parse(strAddress.Substring(0,2), NumberStyles.HexNumber);
                        cmdFieldBytes[1] = byte.Parse(strAddress.Substring(2,2), NumberStyles.HexNumber);
                        cmdFieldBytes[0] = byte.Parse(strAddress.Substring(4,2), NumberStyles.HexNumber);
                        return cmdFieldBytes;
                    }

                case CommandFieldType.ThreeByteField:
                    {
                        // Keeps the first three of four bytes, so on little-endian hosts
                        // 0x00ABCDEF gives EF CD AB.
                        return BitConverter.GetBytes(Convert.ToUInt32(fieldValue)).ToList().GetRange(0, 3).ToArray();
                    }

                case CommandFieldType.QuadByteField:
                    {
                        UInt32 value = Convert.ToUInt32(fieldValue);
                        return BitConverter.GetBytes(value);
                    }

                default:
                    {
                        UInt64 value = Convert.ToUInt64(fieldValue);
                        return BitConverter.GetBytes(value);
                    }
            }
        }
    }
}
