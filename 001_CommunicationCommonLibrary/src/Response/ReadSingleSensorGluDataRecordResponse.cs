/*
 * Decodes one sensor glucose data record into its record number, GMT-converted date and time, raw
 * glucose value and alert flag text.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    public class ReadSingleSensorGluDataRecordResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 3;
            public const ushort time = 5;
            public const ushort glucoseValue = 7;
            public const ushort glucoseAlertFlags = 9;
        }

        private static class Size
        {
            public const ushort recordNo = 3;
            public const ushort date = 2;
            public const ushort time = 2;
            public const ushort glucoseValue = 2;
            public const ushort glucoseAlertFlags = 1;
        }

        /// <summary>
        /// glucoseValue stays the raw unsigned 16-bit number from offsets 7 and 8, with no scaling.
        /// </summary>
        public ushort glucoseValue;
        public string recordNo = string.Empty;
        public string date = string.Empty;
        public string time = string.Empty;        
        public string glucoseAlertFlags = string.Empty;
        /// <summary>
        /// There is no try/catch, so a payload shorter than 10 bytes or record-number text that is
        /// not hex throws straight to the caller without being logged.
        /// </summary>
        public ReadSingleSensorGluDataRecordResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            
                // Three bytes become text parsed as hexadecimal, e.g. 0000FF gives 255.
                recordNo = uint.Parse(Helper.BytesToString(responseMessageBytes.GetRange(Offset.recordNo, Size.recordNo).ToArray()), System.Globalization.NumberStyles.HexNumber).ToString();
                date = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.date), false);
                time = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.time), false);

                // The converted DateTime is reformatted with a 24-hour clock.
                DateTime dt = DateUtil.GMTToDisplayDateTime(date, time, true);
                date = dt.ToString("MM/dd/yyyy");
                time = dt.ToString("HH:mm:ss");

                glucoseValue = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.glucoseValue);
                // The single flag byte at offset 9 is decoded by
                // CommonSensorGlucose.GetGlucoseAlarmAlertFlags.
                glucoseAlertFlags = CommonSensorGlucose.GetGlucoseAlarmAlertFlags(Convert.ToByte(responseMessageBytes.ToArray()[Offset.glucoseAlertFlags]));
         
        }
    }
}
