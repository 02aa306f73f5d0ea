/*
 * Represents the shut-down reply; it holds no data of its own and only passes the TCP message to
 * the base class constructor.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Driver;
using CommunicationCommonLibrary.Interface;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ShutDownResponse : ResponseBase, IResponse
    {
        public ShutDownResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
