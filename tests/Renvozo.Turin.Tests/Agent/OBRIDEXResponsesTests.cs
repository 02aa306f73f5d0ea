using System;
using System.Collections.Generic;
using System.Linq;
using Renvozo.Turin.USB.OBRIDEX.Responses;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    public class OBRIDEXResponsesTests
    {
        private static byte[] Record(int size, int sensorIdOffset, uint sensorId)
        {
            byte[] record = new byte[size];
            BitConverter.GetBytes(sensorId).CopyTo(record, sensorIdOffset);
            return record;
        }

        [Fact]
        public void SensorGlucoseLogReadsBackItsBytesAndRecords()
        {
            // [units 1][start 3][end 3] with the record numbers as the library reads them (least
            // significant byte first), then records 10..12 of 27 bytes each.
            List<byte> payload = new List<byte> { 0x00, 0x0A, 0x00, 0x00, 0x0C, 0x00, 0x00 };
            payload.AddRange(Record(27, 10, 501));
            payload.AddRange(Record(27, 10, 502));
            payload.AddRange(Record(27, 10, 501));

            SensorGlucoseReadLogResponse written = Response.Factory<SensorGlucoseReadLogResponse>(payload.ToArray());
            SensorGlucoseReadLogResponse response = Response.Factory<SensorGlucoseReadLogResponse>(written.GetBytes());

            Assert.Equal(payload, response.GetBytes());
            Assert.Equal(10u, response.StartRecordNumber);
            Assert.Equal(12u, response.EndRecordNumber);

            // The sensor check in LaunchForm cuts the records the same way.
            HashSet<uint> sensorIds = new HashSet<uint>();
            for (int i = 0; i < response.EndRecordNumber - response.StartRecordNumber + 1; i++)
            {
                sensorIds.Add(SensorGlucoseEvent.Factory(response.SensorGlucoseData.Skip(i * 27).Take(27).ToArray()).SensorID);
            }
            Assert.Equal(new uint[] { 501, 502 }, sensorIds.OrderBy(s => s));
        }

        [Theory]
        [InlineData(27, 10)]
        [InlineData(41, 11)]
        [InlineData(97, 11)]
        [InlineData(92, 7)]
        public void SensorEventGivesSensorIdAtItsLayoutOffset(int size, int sensorIdOffset)
        {
            byte[] record = Record(size, sensorIdOffset, 0x12345678);

            uint sensorId;
            switch (size)
            {
                case 27: sensorId = SensorGlucoseEvent.Factory(record).SensorID; break;
                case 41: sensorId = SensorGlucoseEvent60401.Factory(record).SensorID; break;
                case 97: sensorId = SensorGlucoseEvent60205.Factory(record).SensorID; break;
                default: sensorId = SensorGlucoseEventAlgo5.Factory(record).SensorID; break;
            }

            Assert.Equal(0x12345678u, sensorId);
        }
    }
}
