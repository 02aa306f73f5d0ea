/*
 * Represents the last-successful-sensor-read date-time reply over USB; only the base class handles
 * the message.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class LastSuccessfulSensorReadDatetimeUsbResponse : ResponseBase, IResponse
    {
        public LastSuccessfulSensorReadDatetimeUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }
    }
}
