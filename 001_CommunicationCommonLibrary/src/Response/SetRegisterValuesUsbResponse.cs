/*
 * Represents the USB set-register-values reply, adding nothing to the base class's message
 * handling.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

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
