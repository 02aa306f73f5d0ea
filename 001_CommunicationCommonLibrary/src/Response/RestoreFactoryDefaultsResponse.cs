/*
 * Represents the restore-factory-defaults reply; it declares no fields, and the constructor only
 * forwards the TCP message to the base class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Driver;
using CommunicationCommonLibrary.Interface;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Response
{
    public class RestoreFactoryDefaultsResponse : ResponseBase, IResponse
    {
        public RestoreFactoryDefaultsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
