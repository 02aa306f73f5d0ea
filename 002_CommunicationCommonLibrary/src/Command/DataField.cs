/*
 * Three command fields each turn their stored value into bytes by overriding GetBytes: date and
 * time values pass as text to DateUtil, which returns a 16-bit sensor value sent as two bytes,
 * while text is encoded one byte per character as ASCII.
 */
using CommunicationCommonLibrary.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CommunicationCommonLibrary.Command
{
    public class DateField : CommandFieldBase
    {
        public DateField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }

        public override byte[] GetBytes()
        {
            ushort sensorDate = DateUtil.LocalDateToSensorDate(fieldValue.ToString());
            // BitConverter writes the two bytes in the machine's own byte order.
            return BitConverter.GetBytes(sensorDate);
        }
    }

    public class TimeField : CommandFieldBase
    {
        public TimeField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }

        public override byte[] GetBytes()
        {
            ushort sensorDate = DateUtil.LocalTimeToSensorTime(fieldValue.ToString(), false);
            return BitConverter.GetBytes(sensorDate);
        }
    }

    public class AsciiField : CommandFieldBase
    {
        public AsciiField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }

        public override byte[] GetBytes()
        {
            List<byte> byteList = new List<byte>();
            // 문자열의 각 캐릭터를 분석해서 바이트화 시킨다.
            foreach (char ch in Convert.ToString(fieldValue))
            {
                // Each char gives two UTF-16 bytes, so "AB" gives 41 00 42 00, which
                // Encoding.Unicode reads as UTF-16 little-endian.
                byteList.AddRange(BitConverter.GetBytes(ch));
            }
            // "AB" comes out as 41 42, one byte per character; characters outside ASCII become
            // '?', and a null value gives an empty array.
            return Encoding.Convert(Encoding.Unicode, Encoding.ASCII, byteList.ToArray());
        }
    }

}
