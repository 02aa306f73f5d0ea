/*
 * Wraps the reader's reply to a start-self-test request; ResponseBase extracts the ID and payload,
 * and GetResponseBytes returns the base frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class StartSelfTestSequenceResponse : ResponseBase, IResponse
    {
        public StartSelfTestSequenceResponse(TCPMessage tcpMessage) : base(tcpMessage) { }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
    }
}
