/*
 * Reads one 16-bit record number from the start of a mark-as-deleted reply and keeps it in a
 * private field. The response bytes come unchanged from the base class.
 */
using System;
using System.Linq;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class MarkPatientEventRecordasDeletedResponse : ResponseBase, IResponse
    {
        private ushort _RecordNo;

        public MarkPatientEventRecordasDeletedResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            try
            {
                // BitConverter uses machine byte order, so on a little-endian host the bytes 07 00
                // give record 7. A payload shorter than two bytes makes it throw.
                _RecordNo = BitConverter.ToUInt16((responseMessageBytes.ToArray()), (ushort)Offset._RecordNo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override byte[] GetResponseBytes()
        {
            return (base.GetResponseBytes());
        }


        private static class Offset
        {
            public const ushort _RecordNo = 0;
        }

        private static class Size
        {
            public const ushort _RecordNo = 2;
        }
    }
}
