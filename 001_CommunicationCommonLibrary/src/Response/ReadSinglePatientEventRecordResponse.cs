/*
 * Turns one patient event record into display strings in two passes over the same payload. A
 * generic PatientEvent supplies the record number, date and time. The type-specific event built by
 * LogEventFactory then supplies the type, subtype and quantity text.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadSinglePatientEventRecordResponse : ResponseBase, IResponse
    {
        public string recordNo;
        public string date;
        public string time;
        public string eventType;
        public string eventSubType;
        public string eventSubTypeQty;

        public ReadSinglePatientEventRecordResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            PatientEvent tempPatientEvent = new PatientEvent(responseMessageBytes, false);

            recordNo = tempPatientEvent.RecordNo;
            date = tempPatientEvent.GetDateEvent();
            time = tempPatientEvent.GetTimeEvent();

            // The cast throws InvalidCastException if the factory returns something that is not a
            // PatientEvent.
            PatientEvent newEvent = (PatientEvent)(LogEventFactory.GetEvent(tempPatientEvent.EventType,
                responseMessageBytes, false));

            eventType = newEvent.GetEventType();
            eventSubType = newEvent.GetEventSubType();
            eventSubTypeQty = newEvent.GetEventSubTypeQty();
        }

        /// <summary>
        /// Documents the header layout only; the constructor leaves parsing to PatientEvent and
        /// never reads these values.
        /// </summary>
        private static class Offset
        {
            public const ushort recordNo = 0;
            public const ushort date = 2;
            public const ushort time = 4;
        }

        private static class Size
        {
            public const ushort recordNo = 2;
            public const ushort date = 2;
            public const ushort time = 2;
        }
    }
}
