/*
 * Wraps a reply carrying one miscellaneous event record, handing the whole payload list to
 * MiscellaneousEvent for parsing.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{ 
    public class ReadSingleMiscEventRecordResponse : ResponseBase, IResponse
    {
        public MiscellaneousEvent miscEvent;

        public ReadSingleMiscEventRecordResponse(TCPMessage tcpMessage)
                : base(tcpMessage)
        {
            miscEvent = new MiscellaneousEvent(responseMessageBytes, false);        
        }
    }
}
