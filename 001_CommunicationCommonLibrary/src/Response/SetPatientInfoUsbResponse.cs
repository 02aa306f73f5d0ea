/*
 * Represents the USB set-patient-info reply; no parsing is added on top of the base class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class SetPatientInfoUsbResponse : ResponseBase, IResponse
    {
        public SetPatientInfoUsbResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

        }
    }
}
