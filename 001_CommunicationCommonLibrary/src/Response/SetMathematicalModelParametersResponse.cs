/*
 * Holds no fields of its own; the constructor only passes the TCPMessage to ResponseBase.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class SetMathematicalModelParametersResponse : ResponseBase, IResponse
    {
        public SetMathematicalModelParametersResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
    }
}
