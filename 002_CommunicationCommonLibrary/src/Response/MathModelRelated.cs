/*
 * Decodes a batch of mathematical model parameter records over a record range, plus an empty
 * acknowledgement for setting those parameters. After a four-byte header of start and end record
 * numbers, each record is built by LogEventFactory for the MATH log type. The factory receives
 * both the caller's algorithm format version and the firmware version from Helper, and the list is
 * advanced by each record's size.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
#endregion

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// To accomadate Read Log Data for a range of Mathematical Model in Record Number Range Response
    /// </summary>
    public class ReadLogMathModelParamInRecordNumberRangeResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// The start and end record words sit at offsets 0 and 2; the records start at 4.
        /// </summary>
        private static class Offset
        {
            public const ushort _StartRecordNo = 0;
            public const ushort _EndRecordNo = _StartRecordNo + Size._StartRecordNo;
            public const ushort _eventCollection = _EndRecordNo + Size._EndRecordNo; 
        }

        private static class Size
        {
            public const ushort _StartRecordNo = sizeof(UInt16);
            public const ushort _EndRecordNo = sizeof(UInt16);
        }

        private UInt16 _StartRecordNo = 0;
        private UInt16 _EndRecordNo = 0;
        private List<ILogEvent> _eventCollection = new List<ILogEvent>();
        public List<ILogEvent> EventCollection
        {
            get { return _eventCollection; }
            set { _eventCollection = value; }
        }

        public static int GetSize()
        {
            return Size._StartRecordNo + Size._EndRecordNo;
        }

        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>        
        public ReadLogMathModelParamInRecordNumberRangeResponse(TCPMessage tcpMessage,UInt16 algorithmFormatVersion)
            : base(tcpMessage)
        {
            try
            {

                    _StartRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._StartRecordNo);
                    _EndRecordNo = BitConverter.ToUInt16(responseMessageBytes.ToArray(), Offset._EndRecordNo);

                    // This is an alias of responseMessageBytes, which is consumed as records are
                    // removed.
                    List<byte> clonedList = responseMessageBytes;
                    clonedList.RemoveRange(0, ReadLogMathModelParamInRecordNumberRangeResponse.GetSize());

                    // The firmware version comes from Helper, while the algorithmFormatVersion
                    // argument is widened to int and passed with it to the factory for every
                    // record.
                    int selectedCGMMathFirmwareVer = Helper.GetFullFirmwareVersion();
                    
                    ILogEvent selectedEvent = null;
                    for (UInt32 i = 0; i < (_EndRecordNo - _StartRecordNo + 1); i++)
                    {
                        // Parsing stops when the bytes run out instead of failing. If the header
                        // claims records 1 to 10 but the payload holds three, three events are
                        // collected and the remaining passes do nothing. A record with only some
                        // of its bytes present is still handed to the factory.
                        if (clonedList.Count > 0)
                        {

                            selectedEvent = LogEventFactory.GetEvent(Util.LogType.MATH, clonedList, false, selectedCGMMathFirmwareVer, (int)algorithmFormatVersion, "");
                            _eventCollection.Add(selectedEvent);
                            clonedList.RemoveRange(0, (int)selectedEvent.GetSize());
                        }
                    }
                   
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Response to Set Mathematical Model Parameters
    /// </summary>
    public class SetMathematicalModelParametersResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public SetMathematicalModelParametersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // no members expected
        }
    }
    
}
