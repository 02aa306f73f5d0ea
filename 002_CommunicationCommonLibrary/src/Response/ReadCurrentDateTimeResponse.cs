using System;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Payload layout: a 2-byte date at 0, a 2-byte time at 2, a 2-byte zone offset at 4 and a
    /// 1-byte zone sign at 6, so 7 bytes in total.
    /// </summary>
    public class ReadCurrentDateTimeResponse : ResponseBase, IResponse
    {
        #region Offsets

        private static class Offset
        {
            public const UInt16 CurrentDate = 0;
            public const UInt16 CurrentTime = 2;
            public const UInt16 TimeZoneOffset = 4;
            public const UInt16 TimeZoneSign = 6;
        }

        #endregion

        #region Private Members

        private string _currentDate;
        private string _currentTime;
        private string _timeZoneOffset;
        private string _timeZoneSign;

        #endregion

        #region Public Members
        #region Properties

        /// <summary>
        /// Gets or sets the current date.
        /// </summary>
        /// <value>
        /// The current date.
        /// </value>
        public string CurrentDate
        {
            get
            {
                return _currentDate;
            }
            set
            {
                _currentDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the current time.
        /// </summary>
        /// <value>
        /// The current time.
        /// </value>
        public string CurrentTime
        {
            get
            {
                return _currentTime;
            }
            set
            {
                _currentTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the time zone offset.
        /// </summary>
        /// <value>
        /// The time zone offset.
        /// </value>
        public string TimeZoneOffset
        {
            get
            {
                return _timeZoneOffset;
            }
            set
            {
                _timeZoneOffset = value;
            }
        }

        /// <summary>
        /// Gets or sets the time zone sign.
        /// </summary>
        /// <value>
        /// The time zone sign.
        /// </value>
        public string TimeZoneSign
        {
            get
            {
                return _timeZoneSign;
            }
            set
            {
                _timeZoneSign = value;
            }
        }

        #endregion
        #endregion

        #region Size

        private static class Size
        {
            public const UInt16 CurrentDate = 2;
            public const UInt16 CurrentTime = 2;
            public const UInt16 TimeZoneOffset = 2;
            public const UInt16 TimeZoneSign = 1;
        }

        #endregion

        #region Constructors
        #region Begin Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadCurrentDateTimeResponse"/> class.
        /// </summary>
        /// <param name="tcpMessage">The TCP message.</param>
        public ReadCurrentDateTimeResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // Any failure here is logged but not rethrown, so the object is still built and the
            // fields keep whatever was set before the failure.
            try
            {
                _currentDate = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.CurrentDate)); // current date
                _currentTime = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.CurrentTime)); // current time
                _timeZoneOffset = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset.TimeZoneOffset)); // time zone offset
                _timeZoneSign = Convert.ToByte(responseMessageBytes.ToArray()[Offset.TimeZoneSign]) == 0 ? "+" : "-"; // time zone sign, 0x00 Positive, 0x01 Negative.

                // The raw date and time are converted with the signed zone offset, and the fields
                // are then replaced by the local display values.
                var currentDateTime = DateUtil.GMTToDisplayDateTime(_currentDate, _currentTime, string.Concat(_timeZoneSign, _timeZoneOffset));
                _currentDate = currentDateTime.ToString("MM/dd/yyyy");
                _currentTime = currentDateTime.ToString("hh:mm:ss tt");

                // Cuts the last three characters off the offset text, which removes the seconds if
                // the display time ends in ":ss" (for example "05:30:00" becomes "05:30").
                _timeZoneOffset = _timeZoneOffset.Substring(0, _timeZoneOffset.Length - 3);

            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Begin Methods
        #region Begin GetResponseBytes method
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion End GetResponseBytes method
        #endregion End Methods
        #endregion
    }
}
