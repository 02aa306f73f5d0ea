using System;
using System.IO.Ports;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Connection
{
    /// <summary>
    /// The one serial link to the transmitter, shared by every command: callers send framed bytes
    /// through SendTCPMessage and read the reply into Port.tcpMessage through ReadTCPMessage.
    /// </summary>
    public static class Transmitter
    {
        /// <summary>
        /// The open transmitter port; a closed port until ConnectTransmitter opens one.
        /// </summary>
        public static TransmitterPort Port = new TransmitterPort();

        /// <summary>
        /// Set by the user to stop a read in progress; TransmitterTimer.StartTimer clears it.
        /// </summary>
        public static bool CancelCommand = false;

        /// <summary>
        /// Writes framed command bytes to the transmitter port.
        /// </summary>
        public static void SendTCPMessage(byte[] buffer, int offset, int count)
        {
            Port.Write(buffer, offset, count);
        }

        /// <summary>
        /// Reads one reply frame into Port.tcpMessage.
        /// </summary>
        public static ResponseStatus ReadTCPMessage(CommandTimeout timeout)
        {
            return Port.ReadMessage(timeout);
        }

        /// <summary>
        /// Opens the named port at the transmitter baud rate (8N1) and pings the device on it.
        /// </summary>
        public static PortStatus ConnectTransmitter(string portName)
        {
            Port.Close();

            Port = new TransmitterPort();
            Port.PortName = portName;
            Port.BaudRate = TransmitterHelper.Baudrates[0];
            Port.DataBits = 8;
            Port.Parity = Parity.None;
            Port.StopBits = StopBits.One;
            Port.Handshake = Handshake.None;

            if (!Port.Open())
            {
                return PortStatus.PORT_OPEN_FAILED;
            }

            if (QuickCommands.PingReader() != ResponseStatus.OK)
            {
                Port.Close();
                return PortStatus.PORT_NOT_READER;
            }

            Port.IsConnected = true;
            return PortStatus.PORT_OPEN_OK;
        }
    }
}
