/*
 * Holds the reply listing available sensor IDs; the payload stays in ResponseBase's byte list
 * without further parsing here.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadAllAvailableSensorIdsResponse : ResponseBase, IResponse
    {
        public ReadAllAvailableSensorIdsResponse(TCPMessage tcpMessage) : base(tcpMessage) { }
    }
}
