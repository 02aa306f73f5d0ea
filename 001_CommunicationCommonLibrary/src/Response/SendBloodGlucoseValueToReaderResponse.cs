/*
 * Reads a single status byte from the front of the reply and exposes it through Status. The
 * response bytes come unchanged from the base class.
 */
using System.Linq;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{ 
    public class SendBloodGlucoseValueToReaderResponse : ResponseBase, IResponse
    {
        private byte _Status;
        public byte Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public SendBloodGlucoseValueToReaderResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // An empty payload makes this index throw IndexOutOfRangeException, which is not
            // caught.
            _Status = responseMessageBytes.ToArray()[(int)Offset.Status];
        }

        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

        private static class Offset
        {
            public const ushort Status = 0;
        }

        private static class Size
        {
            public const ushort Status = 1;
        }
    }
}
