/*
 * Wraps a reply holding one error record, which ErrorEvent parses directly from the payload list
 * with a false flag.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{ 
    public class ReadSingleErrorRecordResponse : ResponseBase, IResponse
    {
        public ErrorEvent errorEvent;

        public ReadSingleErrorRecordResponse(TCPMessage tcpMessage)
                : base(tcpMessage)
        {
            errorEvent = new ErrorEvent(responseMessageBytes, false);
        }
    }
}
