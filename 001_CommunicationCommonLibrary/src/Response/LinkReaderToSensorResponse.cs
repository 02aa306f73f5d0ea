/*
 * Represents the reader's reply to a link-reader-to-sensor request; parsing comes from
 * ResponseBase and GetResponseBytes returns the base frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.CSR;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class LinkReaderToSensorResponse : ResponseBase, IResponse
    {
        public LinkReaderToSensorResponse(TCPMessage tcpMessage) : base(tcpMessage) { }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
