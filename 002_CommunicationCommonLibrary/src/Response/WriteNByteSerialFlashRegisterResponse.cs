/*
 * Relies on ResponseBase for the whole TCPMessage; this type reads no body fields.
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
