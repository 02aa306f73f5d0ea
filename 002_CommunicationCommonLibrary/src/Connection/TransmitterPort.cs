/*
 * Reads framed response messages from a transmitter over a serial port and manages that port's
 * connection state. ReadMessage first polls until bytes arrive, the command timer expires or the
 * user cancels. It then runs a state machine that finds the 0x55 sync byte and reads the length,
 * the body and a two-byte CRC. The CRC is checked against one computed over the length bytes and
 * the body. The parser state and the receive-timeout flag are static, so every instance shares
 * them, and the timer callback resets them. The remaining methods acknowledge parts of a
 * multi-message response, check that the port is connected or present, and open, close or dispose
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using System.Security.Cryptography;
using System.Management;
namespace CommunicationCommonLibrary.Connection
{
    public class TransmitterPort : SerialPort
    {

        #region members

        /// <summary>
        /// Close clears this flag, and IsTransmitterConnected reports a connection only when this
        /// flag is set and the port is open.
        /// </summary>
        public bool IsConnected = false;

        /// <summary>
        /// Static, so it is shared by every TransmitterPort and by the static timer callback;
        /// ReadMessage resets it to WaitingForSync at the start of each read.
        /// </summary>
        private static TransportState DataState = TransportState.WaitingForSync;

        public TCPMessage tcpMessage = null;

        public bool IsMessageComplete = false;

        /// <summary>
        /// Ends the parsing loop in ReadMessage when set; it is set by the timer callback, by the
        /// sync-byte scan when the command timer has expired, and by the TimeoutException handler.
        /// </summary>
        private static bool RxTimedOut;

        private TimerCallback tcb = new TimerCallback(MessageTimedOut);

        /// <summary>
        /// Created with infinite due time and period, so it stays disarmed until Change gives it a
        /// finite time; ReadMessage disarms it again once a full body is read.
        /// </summary>
        System.Threading.Timer ReceiverTimer = new System.Threading.Timer(MessageTimedOut, null, Timeout.Infinite, Timeout.Infinite);

        #endregion

        /// <summary>
        /// Static because field initializers cannot refer to instance members; it sends the parser
        /// back to sync and flags a timeout so the read loop exits.
        /// </summary>
        private static void MessageTimedOut(object stateInfo)
        {
            DataState = TransportState.WaitingForSync;
            RxTimedOut = true;
        }

        /// <summary>
        /// Reads a response message from the port and returns its status
        /// </summary>

        public ResponseStatus ReadMessage(CommandTimeout timeout = CommandTimeout.CMD_ALL)
        {
            // Declared outside the try so the finally block can log it; it stays 0 unless the CRC
            // stage is reached.
            int dataByteCRC = 0;

            try
            {
                // All parse state is reset here because the static state may still hold values
                // from an earlier read.
                IsMessageComplete = false;
                RxTimedOut = false;
                DataState = TransportState.WaitingForSync;
                tcpMessage = null;

                TransmitterTimer.StartTimer(timeout);
                // Polls every 100 ms and calls Application.DoEvents so the UI keeps handling
                // messages while waiting; the loop ends on the first byte, a timer timeout or a
                // cancel.
                while (BytesToRead <= 0 && (!TransmitterTimer.TimedOut && !Transmitter.CancelCommand))
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
              
                // user has cancelled this command -- so don't try to read from the buffer
                if (Transmitter.CancelCommand)
                {
                    return ResponseStatus.USER_CANCELLED;
                }

                // timeout reading from USB/TCP client -- so actually can't read from the buffer
                if (TransmitterTimer.TimedOut)
                {
                    Debug.WriteLine("!!! Timeout 1 !!!");
                    return ResponseStatus.TIMEOUT;
                }

                // no data from USB/TCP client in the buffer
                if (BytesToRead == 0)
                {
                    return ResponseStatus.NO_DATA;
                }

                // Sync and length bytes must each arrive within 500 ms; any ReadByte or Read that
                // exceeds ReadTimeout throws TimeoutException, which is turned into TIMEOUT below.
                ReadTimeout = 500;
                tcpMessage = new TCPMessage();

                while (IsMessageComplete == false && (!RxTimedOut))
                {
                    try
                    {
               
                        switch (DataState)
                        {
                        
                            case TransportState.WaitingForSync:
                                {
                                  
                                    // Bytes other than 0x55 are discarded one per pass until a
                                    // sync byte is found or the command timer has expired.
                                    tcpMessage.syncByte = (byte)ReadByte();
                                   
                                    if (tcpMessage.syncByte == 0x55)
                                    {
                                        DataState = TransportState.WaitingForMessageLength;
                                    }
                                    else if (TransmitterTimer.TimedOut)
                                    {
                                        RxTimedOut = true;
                                    }

                                }
                                break;

                            case TransportState.WaitingForMessageLength:
                                { 
                                    // The low byte comes first; in USB mode a second, high byte
                                    // follows, so 0x10 then 0x02 gives 0x0210 = 528, while in
                                    // other modes the length is one byte (at most 255).
                                    tcpMessage.messageLength = (byte)ReadByte();
                                  
                                    if (LibrayGlobals.MODE == "USB")
                                    {
                                        var  highByte = (byte)ReadByte();
                                        tcpMessage.messageLength |= (UInt16)(highByte << 8);

                                    }
                                    DataState = TransportState.WaitingForMessage;
                                    // The body and CRC may take up to 5 s per read.
                                    ReadTimeout = 5000;
                                }
                                break;


                            case TransportState.WaitingForMessage:
                                {
                                    
                                        var buffer = new byte[tcpMessage.messageLength];
                                        var count = 0;
                                        var reads = 0;

                                        while (true)
                                        {
                                            // Read may return fewer bytes than asked, so the loop
                                            // keeps filling from offset count until the whole
                                            // length is in; for length 0 the first call asks for 0
                                            // bytes and the loop ends at once.
                                            reads = Read(buffer, count, tcpMessage.messageLength - count);
                                            count += reads;
                                            if (count >= tcpMessage.messageLength)
                                                break;
                                        }

                                        tcpMessage.messageBody.AddRange(buffer);
                                      
                                        // The state moves to the CRC stage only when the body
                                        // holds exactly messageLength bytes.
                                        if (tcpMessage.messageBody.Count() == tcpMessage.messageLength) 
                                        {
                                            DataState = TransportState.WaitingForCrc;
                                            ReceiverTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                        }
                                    
                                }
                                break;

                             case TransportState.WaitingForCrc:
                                {
                                    // The CRC is read low byte first, like the length.
                                    tcpMessage.CRC = (byte)ReadByte();
                                    var  highByte = (byte)ReadByte();
                                    tcpMessage.CRC |= (UInt16)(highByte << 8);

                                    var listMessageBytes = new List<byte>();
                                    if (LibrayGlobals.MODE == "USB")
                                    {
                                        // The CRC input rebuilds the length bytes as they were
                                        // received, without the sync byte; the cast keeps the low
                                        // byte, so 0x0210 gives 0x10 then 0x02.
                                        listMessageBytes.Add((byte)((tcpMessage.messageLength << 8) >> 8));
                                        listMessageBytes.Add((byte)((tcpMessage.messageLength) >> 8));
                                    }
                                    else
                                    {
                                        listMessageBytes.Add((byte)(tcpMessage.messageLength));
                                    }

                                    listMessageBytes.AddRange(tcpMessage.messageBody);
                                    dataByteCRC = TransmitterHelper.GetCRC(listMessageBytes.ToArray(), listMessageBytes.Count);
                                    
                                    // A mismatch returns CRC_ERROR at once with tcpMessage kept,
                                    // so the finally block still logs both CRC values.
                                    if (dataByteCRC == tcpMessage.CRC)
                                    {
                                        IsMessageComplete = true;
                                    }
                                    else
                                    {
                                        return ResponseStatus.CRC_ERROR;
                                    }
                                }
                                // Only the success path reaches this, and IsMessageComplete then
                                // ends the loop.
                                DataState = TransportState.WaitingForSync;
                                break;

                        }

                    }
                    catch (TimeoutException)
                    {
                        RxTimedOut = true;
                        tcpMessage = null;
                        Debug.WriteLine("!!! Timeout Exception !!!");
                        return ResponseStatus.TIMEOUT;
                    }
                    catch (InvalidOperationException)
                    {
                        tcpMessage = null;
                        return ResponseStatus.ERROR;
                    }
                    catch (Exception)
                    {
                        tcpMessage = null;
                        return ResponseStatus.ERROR;
                    }
                }

                // Reached when the sync scan or the timer callback set the flag before a full
                // message arrived.
                if (RxTimedOut)
                {
                    tcpMessage = null;
                    IsMessageComplete = true;
                    Debug.WriteLine("!!! Timeout !!!");
                    return ResponseStatus.TIMEOUT;

                }

                return ResponseStatus.OK;
            }
            finally
            {

                // Only OK and CRC_ERROR results reach here with a message; every other path nulls
                // it. Hex is padded to four digits, so 0x1A3 is logged as 01A3.
                if (tcpMessage != null)
                {
                    var crcFrom = dataByteCRC.ToString("X").PadLeft(4, '0');
                    var crcTo = tcpMessage.CRC.ToString("X").PadLeft(4, '0');

                    CommLibraryLogger.DebugDump(Helper.GetTCPBytes(tcpMessage),
                        "RSP|Expected CRC:0x" + crcFrom + "|Actual CRC:0x" + crcTo);
              
                }
            }
        }

        /// <summary>
        /// Acknowledges one part of a multi-message response: field 3 is "2" when the user
        /// cancelled, "3" when this is the last message, and "0" to ask for the next one.
        /// </summary>
        private  void SendAckMessage(MultiMessageHeader multiMessageHeader, MultiMessageResponse multiMessageCurrent)
        {
            try
            {
                AckCommand thisMessage = new AckCommand(multiMessageHeader.responseHeader.ResponseID);
                thisMessage.AddField("0", CommandFieldType.QuadByteField); // Field # 1: xstatus of this message
                thisMessage.AddField(multiMessageCurrent.MessageNumber, CommandFieldType.QuadByteField); // Field # 2: the Ack being sent

                if (Transmitter.CancelCommand)
                {
                    thisMessage.AddField("2", CommandFieldType.SingleByteField); // Field # 3: Continue send multi-message or Hung-up
                }
                else
                {
                    if (multiMessageHeader.TotalMessages == multiMessageCurrent.MessageNumber)
                    {
                        thisMessage.AddField("3", CommandFieldType.SingleByteField); // Field # 3: tell the client it is end of the multi-messages
                    }
                    else
                    {
                        thisMessage.AddField("0", CommandFieldType.SingleByteField); // Field # 3: Continue send multi-message or Hung-up
                    }
                }

                byte[] request = thisMessage.GetCommandBytes();
                // The ack is sent only after a 2 s pause, and only if the port still reports a
                // connection; otherwise nothing is sent.
                Thread.Sleep(2000);
                if (!Transmitter.Port.IsTransmitterConnected())
                {
                    return;
                }

                Transmitter.SendTCPMessage(request, 0, request.Count());
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns true only when the port is open and IsConnected is set; any other case clears
        /// the buffers, closes and disposes the port and waits 1 s, so a false result leaves it
        /// closed.
        /// </summary>
        public bool IsTransmitterConnected()
        {
            if (IsOpen && IsConnected)
            {
                return true;
            }

            if (IsOpen)
            {
                DiscardInBuffer();
                DiscardOutBuffer();
            }

            Close();
            Dispose();
            Thread.Sleep(1000);
            return false;
        }

        public bool IsCOMportPresent()
        {
            bool comPortPresent = false;
            try
            {
                // A null or empty name counts as not present, and the port is left as it is.
                if (PortName == null || PortName.Equals(""))
                    return comPortPresent;


                var comPortScanner = new ST32PortScanner();
                comPortScanner.GetAllSerialPorts(false);

                // Exact string comparison, so a name that differs only in letter case is not
                // treated as a match.
                foreach (var comPort in comPortScanner.Ports)
                {
                    if (PortName.Equals(comPort.Name))
                    {
                        comPortPresent = true;
                        break;
                    }
                }

                try
                {
                    // An absent port is closed and disposed; exceptions here, such as discarding
                    // buffers on a closed port, are ignored so the method still returns false.
                    if (!comPortPresent)
                    {
                        DiscardInBuffer();
                        DiscardOutBuffer();
                        Close();
                        Dispose();
                    }
                }
                catch (Exception)
                { 
                    
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the scan are logged and the result found so far is returned.
                Debug.WriteLine("IsCOMportPresent exception: " + exception);
                CommLibraryLogger.ErrorDump("IsCOMportPresent exception: " + exception);
            }
            return comPortPresent;

        }

        /// <summary>
        /// Establishes connection with Transmitter if Transmitter is available on the PC
        /// </summary>
        /// <returns></returns>
        public new bool Open()
        {
            // Declared with new, so it runs only through a TransmitterPort reference. An already
            // open port also returns true, and any exception opening it returns false.
            try
            {
                if (!IsOpen)
                {
                    base.Open();
	                // Stops the garbage collector from finalizing the open port's stream; Close
	                // registers it for finalization again before closing.
	                GC.SuppressFinalize(base.BaseStream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
          
        }

        /// <summary>
        /// Close Transmitter Serial Port
        /// </summary>
        public new void Close()
        {
            // Cleared even when the port is already closed.
            IsConnected = false;

            if (IsOpen)
            {
	            GC.ReRegisterForFinalize(base.BaseStream);
                base.Close();
                Debug.WriteLine(">>>>>> Close PORT <<<<<<");
            }
        }

        /// <summary>
        /// Dispose Transmitter serial port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
	        // Exceptions thrown while the base port is being disposed are swallowed.
	        try
	        {
                base.Dispose(disposing);
	        }
	        catch (Exception)
	        {
	        }
        }

	    /// <summary>
	    /// Has an empty body; received data is instead read by polling in ReadMessage.
	    /// </summary>
	    public void ReaderSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
	    {
		   
	    }
    }
}
