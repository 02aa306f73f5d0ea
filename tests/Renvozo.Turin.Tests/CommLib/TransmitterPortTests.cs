using System;
using System.Runtime.InteropServices;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using Xunit;

namespace Renvozo.Turin.Tests.CommLib
{
    /// <summary>
    /// Feeds reply frames to TransmitterPort.ReadMessage through a pseudo-terminal. Mono opens a
    /// serial port on a pty only with stubs/out/libptyshim.so preloaded (LD_PRELOAD).
    /// </summary>
    public class TransmitterPortTests : IDisposable
    {
        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);

        private readonly int master;
        private readonly TransmitterPort port = new TransmitterPort();

        public TransmitterPortTests()
        {
            master = posix_openpt(0x102); // O_RDWR | O_NOCTTY
            grantpt(master);
            unlockpt(master);
            port.PortName = Marshal.PtrToStringAnsi(ptsname(master));
            if (!port.Open())
                throw new InvalidOperationException("cannot open " + port.PortName + " (is LD_PRELOAD=stubs/out/libptyshim.so set?)");
        }

        public void Dispose()
        {
            port.Close();
            close(master);
        }

        [Fact]
        public void ReadMessageSkipsNoiseAndGivesTheReply()
        {
            byte[] frame = { 0x00, 0x55, 0x06, 0x00, 0xAC, 0x2B, 0x1A, 0x00, 0x34, 0x12, 0x65, 0x06 };
            write(master, frame, (IntPtr)frame.Length);

            Assert.Equal(ResponseStatus.OK, port.ReadMessage(CommandTimeout.CMD_ALL));
            Assert.Equal((ushort)6, port.tcpMessage.messageLength);
            Assert.Equal(new byte[] { 0xAC, 0x2B, 0x1A, 0x00, 0x34, 0x12 }, port.tcpMessage.messageBody.ToArray());
            Assert.Equal((ushort)0x0665, port.tcpMessage.CRC);
        }

        [Fact]
        public void ReadMessageRefusesABadCrc()
        {
            byte[] frame = { 0x55, 0x06, 0x00, 0xAC, 0x2B, 0x1A, 0x00, 0x34, 0x12, 0x66, 0x06 };
            write(master, frame, (IntPtr)frame.Length);

            Assert.Equal(ResponseStatus.CRC_ERROR, port.ReadMessage(CommandTimeout.CMD_ALL));
        }
    }
}
