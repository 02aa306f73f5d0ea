using System.Collections.Generic;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using Xunit;

namespace Renvozo.Turin.Tests.CommLib
{
    public class FrameTests
    {
        /// <summary>
        /// 0x55, length (2 bytes, low first), command ID, 3-byte address (low first), then the
        /// CRC-16/XMODEM (poly 0x1021, init 0; "123456789" gives 0x31C3) of length + header + body,
        /// low byte first. Expected bytes worked out with Python's binascii.crc_hqx(data, 0).
        /// </summary>
        [Fact]
        public void CommandFactoryFramesARegisterRead()
        {
            ICommand command = CommandFactory.GetCommand(CommandID.CMD_READ_TWOBYTE_SERIAL_FLASH_REGISTER);
            command.AddField("001A2B", CommandFieldType.ThreeByteAddressField);

            Assert.Equal(new byte[] { 0x55, 0x04, 0x00, 0x2C, 0x2B, 0x1A, 0x00, 0x52, 0xE4 }, command.GetCommandBytes());
        }

        [Fact]
        public void ResponseFactoryTypesARegisterReadReply()
        {
            TCPMessage reply = new TCPMessage();
            reply.syncByte = 0x55;
            reply.messageBody = new List<byte> { 0xAC, 0x2B, 0x1A, 0x00, 0x34, 0x12 };
            reply.messageLength = (ushort)reply.messageBody.Count;

            var response = Assert.IsType<ReadTwoByteSerialFlashRegisterResponse>(ResponseFactory.GetResponseObject(reply));

            Assert.Equal((ushort)0x1234, response.RegValue);
            Assert.Equal(new byte[] { 0x2B, 0x1A, 0x00 }, response.RegAddress);
        }

        /// <summary>
        /// The reader's error reply has no response class and an empty reply can't be parsed: the
        /// factory makes no object for the first, and validation reports the second as ERROR.
        /// </summary>
        [Fact]
        public void ResponseFactoryAnswersAnErrorOrEmptyReply()
        {
            TCPMessage error = new TCPMessage();
            error.messageBody = new List<byte> { 0x80, 0x01 };

            Assert.Null(ResponseFactory.GetResponseObject(error));
            Assert.Equal(ResponseStatus.READER_RETURNED_ERROR, ResponseFactory.ValidateReaderResponse(error));
            Assert.Equal(ResponseStatus.ERROR, ResponseFactory.ValidateReaderResponse(new TCPMessage()));
        }

        /// <summary>
        /// The linked sensor record number is the last three bytes of a blood glucose record, low
        /// byte first, like the record numbers of the logs.
        /// </summary>
        [Fact]
        public void BloodGlucoseRecordReadsItsThreeByteSensorRecordNumber()
        {
            TCPMessage reply = new TCPMessage();
            reply.messageBody = new List<byte> { 0x96, 0x07, 0x00, 0x81, 0x35, 0x00, 0x38, 0x78, 0x00, 0x01, 0x00, 0x01, 0x03, 0x02, 0x01 };

            Assert.Equal(0x010203u, new ReadSingleBloodGlucoseDataRecordResponse(reply).recordNoSensorGlucoseData);
        }
    }
}
