/*
 * Decodes one fixed 31-byte blood glucose log record into display strings and renders it as a CSV
 * row. The private Size table holds each field's byte width, and Offset derives each field's start
 * index by adding the previous field's offset and width, so the constructor can read every field
 * at a fixed position. All parsing happens once in the constructor; the getters and GetCSVLine
 * only return or concatenate the stored strings. Compared with the BloodGlucoseEventEx layout,
 * this one has two extra 2-byte fields, a decision date and time, between the MMA sample time and
 * the glucose value.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;
/*********************************************** 
 *  Firmware 6.4.x
 * ********************************************/
namespace CommunicationCommonLibrary.Response
{
	/// <summary>
	/// Holds one parsed record whose values are all set in the constructor. The public
	/// _GlobalCounter field is the only one callers can reassign.
	/// </summary>
	public class BloodGlucoseEvent60400 : ILogEvent
	{
		/// <summary>
		/// Widths of the record's fields in record order; they add up to the 31 bytes reported by
		/// GetSize and GetMaxRecordSize.
		/// </summary>
		private static class Size
		{
			public static readonly int _RecordNumberBloodGlucose;
			public static readonly int _DateEventEntry;
			public static readonly int _TimeEventEntry;
			public static readonly int _GlobalCounter;
			public static readonly int _DateEventSample;
			public static readonly int _TimeEventSample;
			public static readonly int _DateEventMMASample;
			public static readonly int _TimeEventMMASample;
			public static readonly int _DateDecision;
			public static readonly int _TimeDecision;
			public static readonly int _BloodGlucoseValue;
			public static readonly int _MeterIdentifier;
			public static readonly int _CalibrationUseFlags;
			public static readonly int _SuspiciousSubState;
			public static readonly int _RecordNumberSensorGlucose;

			static Size()
			{
				_RecordNumberBloodGlucose = 2;
				_DateEventEntry = 2;
				_TimeEventEntry = 2;
				_GlobalCounter = 4;
				_DateEventSample = 2;
				_TimeEventSample = 2;
				_DateEventMMASample = 2;
				_TimeEventMMASample = 2;
				_DateDecision = 2;
				_TimeDecision = 2;
				_BloodGlucoseValue = 2;
				_MeterIdentifier = 2;
				_CalibrationUseFlags = 1;
				_SuspiciousSubState = 1;
				// The sensor glucose record number is a 3-byte field, which the constructor widens
				// to 32 bits before reading.
				_RecordNumberSensorGlucose = 3;

			}
		}

		// offset
		private static class Offset
		{
			/// <summary>
			/// Fields are contiguous: record number at 0, entry date 2, entry time 4, global
			/// counter 6, sample date 10, sample time 12, MMA date 14, MMA time 16, decision date
			/// 18, decision time 20, glucose value 22, meter id 24, calibration flags 26, sub state
			/// 27 and sensor record number 28. Static initializers run top to bottom and each one
			/// reads the field above it, so inserting a field means inserting its line in record
			/// order.
			/// </summary>
			public static readonly int _RecordNumberBloodGlucose = 0;
			public static readonly int _DateEventEntry = Size._RecordNumberBloodGlucose + _RecordNumberBloodGlucose;
			public static readonly int _TimeEventEntry = Size._DateEventEntry + _DateEventEntry;
			public static readonly int _GlobalCounter = Size._TimeEventEntry + _TimeEventEntry;
			public static readonly int _DateEventSample = Size._GlobalCounter + _GlobalCounter;
			public static readonly int _TimeEventSample = Size._DateEventSample + _DateEventSample;
			public static readonly int _DateEventMMASample = Size._TimeEventSample + _TimeEventSample;
			public static readonly int _TimeEventMMASample = Size._DateEventMMASample + _DateEventMMASample;
			public static readonly int _DateDecision = Size._TimeEventMMASample + _TimeEventMMASample;
			public static readonly int _TimeDecision = Size._DateDecision + _DateDecision;
			public static readonly int _BloodGlucoseValue = Size._TimeDecision + _TimeDecision;
			public static readonly int _MeterIdentifier = Size._BloodGlucoseValue + _BloodGlucoseValue;
			public static readonly int _CalibrationUseFlags = Size._MeterIdentifier + _MeterIdentifier;
			public static readonly int _SuspiciousSubState = Size._CalibrationUseFlags + _CalibrationUseFlags;
			public static readonly int _RecordNumberSensorGlucose = Size._SuspiciousSubState + _SuspiciousSubState;
		}

		private string _RecordNumberBloodGlucose = string.Empty;
		private string _DateEventEntry = string.Empty;
		private string _TimeEventEntry = string.Empty;
		public string _GlobalCounter = string.Empty;
		/// <summary>
		/// These two start as null rather than empty. If the constructor returns early, their
		/// getters return null and their CSV columns come out blank.
		/// </summary>
		private string _DateDecision;
		private string _TimeDecision;
		private string _DateEventSample = string.Empty;
		private string _TimeEventSample = string.Empty;
		private string _DateEventMMASample = string.Empty;
		private string _TimeEventMMASample = string.Empty;
		private string _BloodGlucoseValue = string.Empty;
		private string _MeterIdentifier = string.Empty;
		private string _CalibrationUseFlags = string.Empty;
		private string _SuspiciousSubState = string.Empty;
		private string _RecordNumberSensorGlucose = string.Empty;

		public int firmware_version = 0;

		/// <summary>
		/// eventBytes must hold at least 31 bytes from index 0. A shorter list makes GetRange or
		/// BitConverter throw, and the exception is logged and rethrown. A null list returns at
		/// once and leaves every field at its initial value. needReverseRecordNo swaps only the
		/// blood glucose record number bytes; every other multi-byte field is read in the machine's
		/// byte order.
		/// </summary>
		public BloodGlucoseEvent60400(List<byte> eventBytes, bool needReverseRecordNo = false)
		{
			try
			{
				if (eventBytes == null) return;

				// GetRange returns a new list, so reversing it leaves eventBytes untouched. On a
				// little-endian machine, bytes 01 02 read as 513, or as 258 after the swap.
				List<byte> record_no = eventBytes.GetRange(Offset._RecordNumberBloodGlucose, Size._RecordNumberBloodGlucose);
				if (needReverseRecordNo)
				{
					record_no.Reverse();
				}
				_RecordNumberBloodGlucose = Convert.ToString(BitConverter.ToUInt16(record_no.ToArray(), 0));
				_DateEventEntry = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventEntry));
				_TimeEventEntry = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventEntry));
				_GlobalCounter = Convert.ToString(BitConverter.ToUInt32(eventBytes.ToArray(), Offset._GlobalCounter));
				_DateEventSample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventSample));
				_TimeEventSample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventSample));
				_DateEventMMASample = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateEventMMASample));
				_TimeEventMMASample = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeEventMMASample));
                _DateDecision = DateUtil.SensorDateToDisplayDate(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._DateDecision));
                _TimeDecision = DateUtil.SensorTimeToDisplayTime(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._TimeDecision));
				_BloodGlucoseValue = Convert.ToString(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._BloodGlucoseValue));
				_MeterIdentifier = GetMeterIdentifierDetails(BitConverter.ToUInt16(eventBytes.ToArray(), Offset._MeterIdentifier));
				_CalibrationUseFlags = CommonBloodGlucose.GetCalibrationUseDetails(Convert.ToByte(eventBytes.ToArray()[Offset._CalibrationUseFlags]));
				_SuspiciousSubState = CommonBloodGlucose.GetSuspiciousSubState(Convert.ToByte(eventBytes.ToArray()[Offset._SuspiciousSubState]));

				// The three bytes get a zero appended as a fourth so that ToUInt32 can read them.
				// On a little-endian machine, bytes 01 02 03 become 0x00030201 = 197121.
				List<byte> record_no_sensor_glucose = eventBytes.GetRange(Offset._RecordNumberSensorGlucose, Size._RecordNumberSensorGlucose);
				record_no_sensor_glucose.Add(0);
				_RecordNumberSensorGlucose = Convert.ToString(BitConverter.ToUInt32(record_no_sensor_glucose.ToArray(), 0));
			}
			catch (Exception ex)
			{
				CommLibraryLogger.ErrorDump(ex);
                // Rethrowing means a bad record never yields a half-filled instance.
                throw;
			}
		}

        #region ILogEvent inherit


        /// <summary>
        /// Returns 2+2+2+4+2+2+2+2+2+2+2+2+1+1+3 = 31. It matches GetMaxRecordSize because the
        /// layout has no optional fields.
        /// </summary>
        public virtual ushort GetSize()
		{
			return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
							Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._DateDecision +
							Size._TimeDecision + Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags +
							Size._SuspiciousSubState + Size._RecordNumberSensorGlucose);
		}

		public static ushort GetMaxRecordSize()
		{
			return (ushort)(Size._RecordNumberBloodGlucose + Size._DateEventEntry + Size._TimeEventEntry + Size._GlobalCounter +
							Size._DateEventSample + Size._TimeEventSample + Size._DateEventMMASample + Size._TimeEventMMASample + Size._DateDecision +
							Size._TimeDecision + Size._BloodGlucoseValue + Size._MeterIdentifier + Size._CalibrationUseFlags +
							Size._SuspiciousSubState + Size._RecordNumberSensorGlucose);
		}

		public virtual string GetEventType()
		{
            return "BGM";
		}

		public virtual string GetEventValue()
		{
			return _BloodGlucoseValue;
		}

		/// <summary>
		/// Lists 17 columns in the order GetCSVLine writes them and ends in CRLF, so the data row
		/// starts on its own line.
		/// </summary>
		public virtual string GetEventTypeHeader()
		{
			string header_line = "";

			header_line = "BGM,MM/DD/YYYY(Entry),HH:MM:SS(Entry),Global Counter,MM/DD/YYYY(Sample),HH:MM:SS(Sample),MM/DD/YYYY(MMA Sample),HH:MM:SS(MMA Sample),MM/DD/YYYY(Decision),HH:MM:SS(Decision),SBGM Glucose Value,Sample Units,SBGM Model,Calibration Use Flags,Suspicious Sub State,Blood Glucose Record#,Sensor Glucose Record#\r\n";



			return header_line;
		}

		/// <summary>
		/// The record carries two record numbers, so this returns a fixed message;
		/// GetRecordNumberBloodGlucose and GetRecordNumberSensorGlucose return the parsed values.
		/// </summary>
		public string GetRecordNumber()
		{
			return "Refer to two other methods to get two record numbers";
		}

		#endregion


		public string GetRecordNumberBloodGlucose()
		{
			return _RecordNumberBloodGlucose;
		}

		public string GetRecordNumberSensorGlucose()
		{
			return _RecordNumberSensorGlucose;
		}

		public string GetBloodGlucoseValue()
		{
			return _BloodGlucoseValue;
		}


		public string GetMeterIdentifier()
		{
			return _MeterIdentifier;
		}


		public string GetCalibrationUseFlags()
		{
			return _CalibrationUseFlags;
		}

		public string GetSuspiciousSubState()
		{
			return _SuspiciousSubState;
		}

        public string GetDateEventEntry()
        {
            return _DateEventEntry;
        }

        public string GetTimeEventEntry()
        {
            return _TimeEventEntry;
        }

        public string GetDateEventSample()
        {
            return _DateEventSample;
        }

        public string GetTimeEventSample()
        {
            return _TimeEventSample;
        }

        public string GetDateEventMMASample()
        {
            return _DateEventMMASample;
        }

        public string GetTimeEventMMASample()
        {
            return _TimeEventMMASample;
        }

        public string GetDateDecision()
        {
            return _DateDecision;
        }

        public string GetTimeDecision()
        {
            return _TimeDecision;
        }

        /// <summary>
        /// Returns a fixed text, because the record has four date/time pairs instead of one; the
        /// specific getters return the parsed ones.
        /// </summary>
        public string GetDateEvent()
        {
            return "BloodGlucoseEvent: Overload GetDateEvent";
        }

        public string GetTimeEvent()
        {
            return "BloodGlucoseEvent: Overload GetTimeEvent";
        }

        public string GetGlobalCounter()
        {
            return _GlobalCounter;
        }

        public virtual string GetEventDetails()
        {
            return string.Empty;
        }


        #region OverRide Functions

		/// <summary>
		/// Hands the 2-byte meter code to MeterIdRetriever, whose text becomes the meter column.
		/// </summary>
		private string GetMeterIdentifierDetails(ushort btCode)
		{
            return MeterIdRetriever.GetMeterIdentifierDetails(btCode);
		}

        #endregion


        /// <summary>
        /// When headerStatus is false the header line is prepended; when true only the data row is
        /// returned. The row has no line terminator of its own, so callers joining several rows
        /// must add one.
        /// </summary>
        public string GetCSVLine(bool headerStatus)
        {
            string csvLine = string.Empty;
            try
            {
                if (headerStatus == false)
                {
                    string header = GetEventTypeHeader();
                    csvLine = header;
                }

                csvLine += "BGM,";

                csvLine += Convert.ToString(this.GetDateEventEntry()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventEntry()) + ",";

                csvLine += Convert.ToString(this.GetGlobalCounter()) + ",";

                csvLine += Convert.ToString(this.GetDateEventSample()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventSample()) + ",";

                csvLine += Convert.ToString(this.GetDateEventMMASample()) + ",";

                csvLine += Convert.ToString(this.GetTimeEventMMASample()) + ",";

                csvLine += Convert.ToString(this.GetDateDecision()) + ",";

                csvLine += Convert.ToString(this.GetTimeDecision()) + ",";

                csvLine += Convert.ToString(this.GetBloodGlucoseValue()) + ",";

                // The units column is always the literal mg/dL; the glucose value is the raw
                // 16-bit number, not converted.
                csvLine += "mg/dL" + ",";

                csvLine += Convert.ToString(this.GetMeterIdentifier()) + ",";

                csvLine += Convert.ToString(this.GetCalibrationUseFlags()) + ",";

                csvLine += Convert.ToString(this.GetSuspiciousSubState()) + ",";

                csvLine += Convert.ToString(this.GetRecordNumberBloodGlucose()) + ",";

                csvLine += Convert.ToString(this.GetRecordNumberSensorGlucose());
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets whatever part of the row was
                // built before the failure, possibly an empty string.
                CommLibraryLogger.ErrorDump(ex);
            }


            return csvLine;
        }
    }
}
