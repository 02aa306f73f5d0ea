/*
 * Splits the calibration-info-state payload into fixed-width raw byte arrays, one per field,
 * without interpreting any of them as numbers. The constructor allocates each array from Size and
 * copies its slice of the payload from the position in Offset; any copy failure is logged and
 * rethrown.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Common;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System;
using System.Linq;

namespace CommunicationCommonLibrary.Response
{
    public class GetCalibrationInfoStateResponse : ResponseBase, IResponse
    {
        public byte[] CalibrationPhase { get; set; }
        public byte[] MOP { get; set; }
        public byte[] NMOP { get; set; }
        public byte[] MOPNoSuspicious { get; set; }
        public byte[] NMOPNoSuspicious { get; set; }
        public byte[] BufferStart { get; set; }
        public byte[] BufferCount { get; set; }
        /// <summary>
        /// BufferData is a fixed 3440-byte block copied whole, whatever value BufferCount holds.
        /// </summary>
        public byte[] BufferData { get; set; }

        public GetCalibrationInfoStateResponse(TCPMessage tcpMessage) : base(tcpMessage)
        {
            try
            {
                CalibrationPhase = new byte[Size.CalibrationPhase];
                MOP = new byte[Size.MOP];
                NMOP = new byte[Size.NMOP];
                MOPNoSuspicious = new byte[Size.MOPNoSuspicious];
                NMOPNoSuspicious = new byte[Size.NMOPNoSuspicious];
                BufferStart = new byte[Size.BufferStart];
                BufferCount = new byte[Size.BufferCount];
                BufferData = new byte[Size.BufferData];


                // The payload excludes the response ID byte, so Offset values count from the first
                // byte after it; it must hold at least 3479 bytes, that is 39 plus 3440, or
                // Array.Copy throws.
                byte[] responseBuffer = responseMessageBytes.ToArray();

                Array.Copy(responseBuffer, Offset.CalibrationPhase, CalibrationPhase, 0, Size.CalibrationPhase);
                Array.Copy(responseBuffer, Offset.MOP, MOP, 0, Size.MOP);
                Array.Copy(responseBuffer, Offset.NMOP, NMOP, 0, Size.NMOP);
                Array.Copy(responseBuffer, Offset.MOPNoSuspicious, MOPNoSuspicious, 0, Size.MOPNoSuspicious);
                Array.Copy(responseBuffer, Offset.NMOPNoSuspicious, NMOPNoSuspicious, 0, Size.NMOPNoSuspicious);
                Array.Copy(responseBuffer, Offset.BufferStart, BufferStart, 0, Size.BufferStart);
                Array.Copy(responseBuffer, Offset.BufferCount, BufferCount, 0, Size.BufferCount);
                Array.Copy(responseBuffer, Offset.BufferData, BufferData, 0, Size.BufferData);
            }
            catch (Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
                throw;
            }
        }
        
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }

        /// <summary>
        /// Each offset is the previous offset plus its size, e.g. NMOPNoSuspicious at 25 plus 8
        /// gives BufferStart at 33, and 33 plus 4 gives BufferCount at 37.
        /// </summary>
        private static class Offset
        {
            public const ushort CalibrationPhase = 0;
            public const ushort MOP = 1;
            public const ushort NMOP = 9;
            public const ushort MOPNoSuspicious = 17;
            public const ushort NMOPNoSuspicious = 25;
            public const ushort BufferStart = 33;
            public const ushort BufferCount = 37;
            public const ushort BufferData = 39;
        }
        private static class Size
        {
            public const ushort CalibrationPhase = 1;
            public const ushort MOP = 8;
            public const ushort NMOP = 8;
            public const ushort MOPNoSuspicious = 8;
            public const ushort NMOPNoSuspicious = 8;
            public const ushort BufferStart = 4;
            public const ushort BufferCount = 2;
            public const ushort BufferData = 3440;
        }
    }
}
