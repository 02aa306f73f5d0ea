/*
 * Splits a calibration-info-state reply payload into eight raw byte arrays at fixed offsets. The
 * constructor allocates each array from Size, copies the matching slice of the base payload with
 * Array.Copy, and leaves the bytes undecoded for callers to interpret. The Offset and Size tables
 * must stay in step: each offset equals the previous offset plus the previous size.
 */
using System;
using System.Linq;
using System.Diagnostics;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class GetCalibrationInfoStateResponse : ResponseBase, IResponse
    {
        #region Offsets
        /// <summary>
        /// Byte positions in the payload. For example, MOP starts at 1 because CalibrationPhase is
        /// 1 byte long, and BufferData starts at 39, which is 37 + 2.
        /// </summary>
        private static class Offset
        {
            public const UInt16 CalibrationPhase = 0;
            public const UInt16 MOP = 1;
            public const UInt16 NMOP = 9;
            public const UInt16 MOPNoSuspicious = 17;
            public const UInt16 NMOPNoSuspicious = 25;
            public const UInt16 BufferStart = 33;
            public const UInt16 BufferCount = 37;
            public const UInt16 BufferData = 39;
        }
        #endregion

        #region Private Members
        #endregion
        #region Public Members
        #region Properties
        public byte[] CalibrationPhase { get; set; }
        public byte[] MOP { get; set; }
        public byte[] NMOP { get; set; }
        public byte[] MOPNoSuspicious { get; set; }
        public byte[] NMOPNoSuspicious { get; set; }
        public byte[] BufferStart { get; set; }
        public byte[] BufferCount { get; set; }
        public byte[] BufferData { get; set; }
        #endregion
        #endregion
        #region Size
        /// <summary>
        /// Field lengths. The last field ends at 39 + 3440 = 3479, so a shorter payload makes
        /// Array.Copy throw ArgumentException, which the catch block logs and rethrows.
        /// </summary>
        private static class Size
        {
            public const UInt16 CalibrationPhase = 1;
            public const UInt16 MOP = 8;
            public const UInt16 NMOP = 8;
            public const UInt16 MOPNoSuspicious = 8;
            public const UInt16 NMOPNoSuspicious = 8;
            public const UInt16 BufferStart = 4;
            public const UInt16 BufferCount = 2;
            public const UInt16 BufferData = 3440; //430 * 8
        }
        #endregion

        #region Constructors
        #region Begin Constructors
        /// <summary>
        /// Each array is newly allocated for every instance, so no two responses share buffers.
        /// </summary>
        public GetCalibrationInfoStateResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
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
                // Takes a single array snapshot of the payload so that every copy below reads from
                // the same buffer.
                var data = responseMessageBytes.ToArray();
                Debug.WriteLine("Length: " + data.Length);
                Array.Copy(data, Offset.CalibrationPhase, CalibrationPhase, 0, Size.CalibrationPhase);
                Array.Copy(data, Offset.MOP, MOP, 0, Size.MOP);
                Array.Copy(data, Offset.NMOP, NMOP, 0, Size.NMOP);
                Array.Copy(data, Offset.MOPNoSuspicious, MOPNoSuspicious, 0, Size.MOPNoSuspicious);
                Array.Copy(data, Offset.NMOPNoSuspicious, NMOPNoSuspicious, 0, Size.NMOPNoSuspicious);
                Array.Copy(data, Offset.BufferStart, BufferStart, 0, Size.BufferStart);
                Array.Copy(data, Offset.BufferCount, BufferCount, 0, Size.BufferCount);
                // BufferData is always copied at its full 3440 bytes. BufferCount is stored but is
                // not used to limit this copy.
                Array.Copy(data, Offset.BufferData, BufferData, 0, Size.BufferData);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
                Debug.WriteLine(ex.Message);
                // Rethrowing means the caller never receives a half-filled response.
                throw;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Begin Methods
        #region Begin GetResponseBytes method
        /// <summary>
        /// Adds nothing; the result is whatever ResponseBase.GetResponseBytes returns.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion End GetResponseBytes method
        #endregion End Methods
        #endregion
    }
}
