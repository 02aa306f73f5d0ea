/*
 * Leaves all handling of the TCPMessage to ResponseBase; this type adds no parsed fields.
 */
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class SetRegisterValuesUsbResponse : ResponseBase, IResponse
    {
        public SetRegisterValuesUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
