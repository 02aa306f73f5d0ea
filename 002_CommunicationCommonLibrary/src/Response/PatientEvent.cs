/*
 * Decodes the common start of a patient log event: record number, date, time, an optional 4-byte
 * global counter and a one-byte event type. Whether the counter is present depends on the full
 * firmware version. Size and Offset decide it once, from Util.Helper, when first used, while the
 * constructor decides it again from its own version argument. Type, value, subtype and CSV methods
 * return empty strings and are virtual, so a derived type can supply them.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
	public class PatientEvent : ILogEvent
	{
		private static class Size
		{
			public static readonly int _RecordNo;// 2 byte record
			public static readonly int _DateEvent;// 2 byte date
			public static readonly int _TimeEvent;// 2 byte time
            public static readonly int _GlobalCounter; // 4 byte global counter
			public static readonly int _EventType;// ev type

			static Size()
			{
				_RecordNo = 2;

                _DateEvent = 2;


                _TimeEvent = 2;


                _GlobalCounter = 0;

                int fullVersion = Util.Helper.GetFullFirmwareVersion();
                // Any version at or above 70001 is also at or above 60207, so this reduces to
                // 60205 or anything from 60207 up. The static constructor runs once, so the result
                // holds for the rest of the process.
                if ((fullVersion >= 70001 || fullVersion == 60205) || fullVersion >= 60207)
                    _GlobalCounter = 4;

                _EventType = 1;
			}
		}

		private static class Offset
		{
			public static readonly int _RecordNo;
			public static readonly int _DateEvent;
			public static readonly int _TimeEvent;
			public static readonly int _GlobalCounter;
			public static readonly int _EventType;
			public static readonly int _patientEvent;

			static Offset()
			{
				_RecordNo = 0;
				_DateEvent = Size._RecordNo + _RecordNo;
				_TimeEvent = Size._DateEvent + _DateEvent;

                _GlobalCounter = Size._TimeEvent + _TimeEvent;

				_EventType = Size._GlobalCounter + _GlobalCounter;
				_patientEvent = Size._EventType + _EventType;

                // Without a counter the event type sits straight after the time, at offset 6, and
                // _patientEvent is 7. With a counter they are 10 and 11.
                if (Size._GlobalCounter == 0)// for old firmware, we dont have globalcounter, it means no Size._GlobalCounter
                {
                    _EventType = Size._TimeEvent + _TimeEvent;
                    _patientEvent = Size._EventType + _EventType;
                }
			}
		}


		private EventType _EventType;

		public EventType EventType
		{
			get { return _EventType; }
			set { _EventType = value; }
		}
		private string _RecordNo = string.Empty;

		public string RecordNo
		{
			get { return _RecordNo; }
			set { _RecordNo = value; }
		}
		private string _DateEvent = string.Empty;

		private string _TimeEvent = string.Empty;
		private string _GlobalCounter = string.Empty;

		public int firmware_full_version = 0;

		/// <summary>
		/// An fwFullVersion of 0 means the helper's version is used. Errors are logged and not
		/// rethrown, so a short list still yields an instance holding only the fields read before
		/// the failure. A null list leaves every default in place.
		/// </summary>
		public PatientEvent(List<byte> eventBytes, bool needReverseRecordNo = false, int fwFullVersion = 0)
		{
			try
			{
				if (eventBytes == null) return;

                if (fwFullVersion == 0)
                {
                    fwFullVersion = Util.Helper.GetFullFirmwareVersion();
                }

				firmware_full_version = fwFullVersion;

				List<byte> record_no = eventBytes.GetRange(Offset._RecordNo, Size._RecordNo);
				if (needReverseRecordNo)
				{
					record_no.Reverse();
				}
				_RecordNo = Convert.ToString(BitConverter.ToUInt16(record_no.ToArray(), 0));
				bool hasGlobalCounter = (fwFullVersion >= 70001 || fwFullVersion == 60205) || fwFullVersion >= 60207;
				// Offset._GlobalCounter is always 6, so the type byte comes from index 10 when
				// this instance's version has a counter and from index 6 otherwise, whatever the
				// static Size table says. The byte is cast to EventType as it stands.
				_EventType = (EventType)eventBytes.ToArray()[hasGlobalCounter ? Offset._GlobalCounter + sizeof(uint) : Offset._GlobalCounter];
                _DateEvent = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEvent));
                _TimeEvent = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEvent));

                // For versions without a counter, _GlobalCounter stays empty.
                if ((fwFullVersion >= 70001 || fwFullVersion == 60205) || fwFullVersion >= 60207)
				    _GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter));
			}
			catch (Exception ex)
			{
				CommLibraryLogger.ErrorDump(ex);
			}
		}


		#region ILogEvent inherit

		public virtual ushort GetSize()
		{
            // Built from the static sizes, so the result is 11 or 7 according to the version Size
            // saw first, not this instance's firmware_full_version.
            return (ushort)(Size._RecordNo + Size._DateEvent + Size._TimeEvent + Size._GlobalCounter + Size._EventType);
		}

		/// <summary>
		/// To get the max size in bytes of every event
		/// </summary>
		public static ushort GetMaxRecordSize()
		{
			return (ushort)(Size._RecordNo + Size._DateEvent + Size._TimeEvent + Size._GlobalCounter + Size._EventType +5 /* give extra 5 bytes to be on safer side */);
		}

		public string GetRecordNumber()
		{
			return _RecordNo;
		}

		public string GetDateEvent()
		{
			return _DateEvent;
		}

		public string GetTimeEvent()
		{
			return _TimeEvent;
		}

		public string GetGlobalCounter()
		{
			return _GlobalCounter;
		}

		public virtual string GetEventType()
		{
			return string.Empty;
		}

		public virtual string GetEventValue()
		{
			return string.Empty;
		}

		public virtual string GetEventTypeHeader()
		{
			string header_list = string.Empty;

			return header_list;
		}

		#endregion


		public virtual string GetEventDetails()
		{
			return string.Empty;
		}

		public virtual string GetEventSubType()
		{
			return string.Empty;
		}

		public virtual string GetEventSubTypeQty()
		{
			return string.Empty;
		}

        public virtual string GetCSVLine(bool headerStatus)
        {
            return string.Empty;
        }
	}
}
