/*
 * Wraps the reply to a set-date-time request; ResponseBase parses the message and GetResponseBytes
 * returns the base frame unchanged.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class SetCurrentReaderDateTimeUsbResponse : ResponseBase, IResponse
    {
            public SetCurrentReaderDateTimeUsbResponse(TCPMessage tcpMessage) : base(tcpMessage) { }
          
            public override byte[] GetResponseBytes()
            {
                return base.GetResponseBytes();
            }
    }
}
