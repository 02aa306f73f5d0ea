/*
 * Represents the USB sensor-field-current read reply, which adds no fields and leaves parsing to
 * the base class.
 */
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    class ReadSensorFieldCurrentUsbResponse : ResponseBase, IResponse
    {
        
         public ReadSensorFieldCurrentUsbResponse(TCPMessage tcpMessage )
            : base(tcpMessage)
        {

        }        
    }
}
