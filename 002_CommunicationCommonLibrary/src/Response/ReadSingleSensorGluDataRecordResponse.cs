/*
 * Decodes one sensor glucose data record: a three-byte record number, sensor date and time, a
 * 16-bit glucose value and one alert flag byte. The record number is parsed from hexadecimal text
 * into a decimal string. The date and time are converted to display time through
 * DateUtil.GMTToDisplayDateTime. The alert byte is decoded by one of two CommonSensorGlucose
 * methods, chosen by algorithmFormatVersion.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadSingleSensorGluDataRecordResponse : ResponseBase, IResponse
    {
        static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 3;
            public const ushort time = 5;
            public const ushort glucoseValue = 7;
            public const ushort glucoseAlertFlags = 9;
        }

        static class Size
        {
            public const ushort recordNo = 3;
            public const ushort date = 2;
            public const ushort time = 2;
            public const ushort glucoseValue = 2;
            public const ushort glucoseAlertFlags = 1;
        }

        #region public

        public string recordNo = string.Empty; //12346 (decimal value
        public string date = string.Empty;  // 07/16/2013
        public string time = string.Empty; // 08:00:00
        public UInt16 glucoseValue = 0;
        public string glucoseAlertFlags = string.Empty;
        public ReadSingleSensorGluDataRecordResponse(TCPMessage tcpMessage, UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            // UInt32.Parse throws FormatException on text it cannot read. There is no mapping of
            // 0xFFFFFF to 0 here, as there is in the first-and-last record numbers reply.
            recordNo = UInt32.Parse(Helper.BytesToString(this.responseMessageBytes.GetRange(Offset.recordNo, Size.recordNo).ToArray()), System.Globalization.NumberStyles.HexNumber).ToString();
            // These first values are intermediate: they are reparsed just below and replaced by
            // the display form, so their format must be one that GMTToDisplayDateTime accepts.
            date = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.date), false);
            time = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.time), false);

            // Translate the glucose date/time to be display datetime
            DateTime displayDateTime = DateUtil.GMTToDisplayDateTime(date, time);
            date = displayDateTime.ToString("MM/dd/yyyy");
            time = displayDateTime.ToString("HH:mm:ss");

            // Read in host byte order and kept numeric rather than as text.
            glucoseValue = BitConverter.ToUInt16(this.responseMessageBytes.ToArray(), Offset.glucoseValue);

            // firmware version 0.34b or above, algorithmFormatVersion  0x0005 or above,  only the value of GlucoseAlertFlags changed from 0x0*01 to 0x0*80 from this version. 
            if (algorithmFormatVersion >= 5)
            {
                glucoseAlertFlags = CommonSensorGlucose.Gen16GetGlucoseAlertFlags(this.responseMessageBytes.ToArray()[Offset.glucoseAlertFlags], 100);
            }
            else
            {
                glucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlertFlags(this.responseMessageBytes.ToArray()[Offset.glucoseAlertFlags]);
            }
        }
        #endregion 
    }
}
