/*
 * Decodes the reader's current date, time and time zone from a seven-byte payload and converts
 * them for display through DateUtil.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    public class ReadCurrentDateTimeResponse : ResponseBase, IResponse
    {
        private string _currentDate;

        public string CurrentDate
        {
            get { return _currentDate; }
            set { _currentDate = value; }
        }
        private string _currentTime;

        public string CurrentTime
        {
            get { return _currentTime; }
            set { _currentTime = value; }
        }
        private string _timeZoneOffset;

        public string TimeZoneOffset
        {
            get { return _timeZoneOffset; }
            set { _timeZoneOffset = value; }
        }

        private string _timeZoneSign;

        public string TimeZoneSign
        {
            get { return _timeZoneSign; }
            set { _timeZoneSign = value; }
        }

        /// <summary>
        /// Failures are logged and not rethrown, so fields set before the failing step keep their
        /// values and later ones stay null.
        /// </summary>
        public ReadCurrentDateTimeResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            try
            {
                _currentDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.CurrentDate), false);
                _currentTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.CurrentTime), false);
                // The time zone offset is encoded like a time of day and decoded with the same
                // helper as the current time.
                _timeZoneOffset = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.TimeZoneOffset), false);
                // A sign byte of 0 means a positive offset; any other value means negative.
                _timeZoneSign = Convert.ToByte(responseMessageBytes.ToArray()[Offset.TimeZoneSign]) == 0 ? "+" : "-";

                // The sign is prepended to the offset text, and the returned DateTime replaces the
                // raw date and time with a 12-hour display form such as 02:05:09 PM.
                DateTime date = DateUtil.GMTToDisplayDateTime(_currentDate, _currentTime, _timeZoneSign + _timeZoneOffset);
                _currentDate = date.ToString("MM/dd/yyyy");
                _currentTime = date.ToString("hh:mm:ss tt");
                // Drops the last three characters of the offset text, e.g. 05:30:00 becomes 05:30.
                _timeZoneOffset = _timeZoneOffset.Substring(0, _timeZoneOffset.Length - 3);
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
            }

        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

        /// <summary>
        /// Layout: date, time and offset as 16-bit values at 0, 2 and 4, then the one-byte sign at
        /// 6.
        /// </summary>
        private static class Offset
        {
            public const ushort CurrentDate = 0;
            public const ushort CurrentTime = 2;
            public const ushort TimeZoneOffset = 4;
            public const ushort TimeZoneSign = 6;
        }

        private static class Size
        {
            public const ushort CurrentDate = 2;
            public const ushort CurrentTime = 2;
            public const ushort TimeZoneOffset = 2;
            public const ushort TimeZoneSign = 1;
        }
    }
}
