/*
 * Contract for one log record: its size, each field rendered as text, and a CSV line whose form
 * depends on headerStatus.
 */
using System;

namespace CommunicationCommonLibrary.Response
{
    public interface ILogEvent
    {
        UInt16 GetSize();
        string GetRecordNumber();
        string GetDateEvent();
        string GetTimeEvent();
        string GetGlobalCounter();
        string GetEventType();
        string GetEventValue();
        string GetEventTypeHeader();
        string GetEventDetails();
        string GetCSVLine(bool headerStatus);
    }
}
