/*
 * Represents the get-sensor-info reply; the constructor only passes the TCP message to the base
 * class and reads no fields of its own.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Driver;
using CommunicationCommonLibrary.Interface;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;

namespace CommunicationCommonLibrary.Response
{
    public class GetSensorInfoResponse : ResponseBase, IResponse
    {
        public GetSensorInfoResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
