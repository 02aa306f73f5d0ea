/*
 * Extracts the first and last sensor glucose record numbers, each a three-byte field at payload
 * offsets 0 and 3. Each field goes through Helper.BytesToString, is parsed as hexadecimal and is
 * stored back as a decimal string. The value 0xFFFFFF is reported as 0.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReadFirstandLastSensorGluRecordNumbersByDateResponse : ResponseBase, IResponse
    {
        static class Offset
        {
            public const ushort firstRecordNo = 0;
            public const ushort lastRecordNo = 3;
        }

        static class Size
        {
            public const ushort firstRecordNo = 3;
            public const ushort lastRecordNo = 3;
        }

        public string firstRecordNo = string.Empty;
        public string lastRecordNo = string.Empty;

        public ReadFirstandLastSensorGluRecordNumbersByDateResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {

            // Shared scratch value for both parses. The second TryParse overwrites it, so the
            // first result must be turned into firstRecordNo before that call.
            UInt32 recordNo = 0;
            bool success = false;

            //1) First Glu Record no.
            firstRecordNo = Helper.BytesToString(this.responseMessageBytes.ToList().GetRange(Offset.firstRecordNo, Size.firstRecordNo).ToArray());

            //2) last Glu record no.
            lastRecordNo = Helper.BytesToString(this.responseMessageBytes.ToList().GetRange(Offset.lastRecordNo, Size.lastRecordNo).ToArray());

            // On parse failure TryParse sets recordNo to 0, so unparsable text also ends up as
            // "0". For example, the hex string 0001F4 becomes "500".
            success = UInt32.TryParse(firstRecordNo, System.Globalization.NumberStyles.HexNumber, null, out recordNo);

            if (recordNo == 0xFFFFFF)
            {
                recordNo = 0;
            }
            firstRecordNo = recordNo.ToString();

            success = UInt32.TryParse(lastRecordNo, System.Globalization.NumberStyles.HexNumber, null, out recordNo);

            if (recordNo == 0xFFFFFF)
            {
                recordNo = 0;
            }

            lastRecordNo = recordNo.ToString();
        }
    }
}
