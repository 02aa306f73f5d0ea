/*
 * Represents the USB reply to toggling production commands, leaving all parsing to the base class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class ToggleProductionCommandsUsbResponse : ResponseBase, IResponse
    {
        public ToggleProductionCommandsUsbResponse(TCPMessage tcpMessage )
            : base(tcpMessage)
        {

        }       
    }
}
