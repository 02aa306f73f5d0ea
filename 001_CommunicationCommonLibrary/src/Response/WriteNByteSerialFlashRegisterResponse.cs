/*
 * Has no fields of its own; the constructor just forwards the TCPMessage to ResponseBase.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class WriteNByteSerialFlashRegisterResponse : ResponseBase, IResponse
    {

        public WriteNByteSerialFlashRegisterResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
