/*
 * Represents the battery-voltage reply, with no parsing beyond what the base class does.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadBatteryVoltageResponse : ResponseBase, IResponse
    {
        public ReadBatteryVoltageResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }
    }
}
