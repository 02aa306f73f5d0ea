/*
 * Serializes date, time and text field values into bytes for a command body. CommandFieldFactory
 * chooses these classes by field type in place of CommandFieldBase's numeric switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunicationCommonLibrary.Util;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Command
{
    #region Class DateField
    public class DateField : CommandFieldBase
    {
        #region constructors
        public DateField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }
        #endregion

        #region methods
        public override byte[] GetBytes()
        {
            // fieldValue is turned into text first, so any value whose ToString output DateUtil
            // accepts works. The result is two bytes in BitConverter order.
            UInt16 date = DateUtil.LocalDateToSensorDate(fieldValue.ToString());
            return BitConverter.GetBytes(date);
        }
        #endregion
    }
    #endregion

    #region Class TimeField
    public class TimeField : CommandFieldBase
    {
        #region constructors
        public TimeField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }
        #endregion

        #region methods
        public override byte[] GetBytes()
        {
            // The false flag is passed on to DateUtil unchanged; the output is two bytes like
            // DateField's.
            UInt16 time = DateUtil.LocalTimeToSensorTime(fieldValue.ToString(), false);
            return BitConverter.GetBytes(time);
        }
        #endregion
    }
    #endregion 
    
    public class AsciiField : CommandFieldBase
    {
        #region constructors
        public AsciiField(object paramValue, CommandFieldType paramFieldType)
            : base(paramValue, paramFieldType)
        {
        }
        #endregion

        #region methods
        public override byte[] GetBytes()
        {
            List<byte> characterList = new List<byte>();

            // Convert.ToString turns a null value into an empty string, giving an empty byte
            // array.
            foreach (char character in Convert.ToString(fieldValue))
            {
                characterList.AddRange(BitConverter.GetBytes(character));
            }

            // Each char becomes two UTF-16 bytes, which are then re-encoded as one ASCII byte per
            // char, so "AB" gives 41 00 42 00 and then 41 42. Non-ASCII characters become '?'.
            return Encoding.Convert(Encoding.Unicode, Encoding.ASCII, characterList.ToArray());

        }
        #endregion
    }
}
