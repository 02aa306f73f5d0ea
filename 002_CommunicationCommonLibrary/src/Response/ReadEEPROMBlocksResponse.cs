/*
 * Copies the first 52 body bytes into EEPROM as raw data.
 */
using System.Linq;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class ReadEEPROMBlocksResponse : ResponseBase, IResponse
    {
        private static class Offset
        {
            public readonly static ushort EEPROM = 0;
        }

        private static class Size
        {
            public readonly static ushort EEPROM = 52;
        }


        public byte[] EEPROM = new byte[52];

        public ReadEEPROMBlocksResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            // A body shorter than 52 bytes throws here, with no catch; any bytes beyond 52 are
            // ignored.
            EEPROM = responseMessageBytes.GetRange(Offset.EEPROM, Size.EEPROM).ToArray();
        }
    }
}
