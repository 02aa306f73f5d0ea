using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using Xunit;

namespace Renvozo.Turin.Tests.CommLib
{
    /// <summary>
    /// Runs with the simulated 6.04.01 transmitter connected: the patient-event layout is fixed
    /// from the connected transmitter's firmware at the first use of that type.
    /// </summary>
    [Collection("Simulator")]
    public class LogEventFactoryTests
    {
        private const int Fw = 60401;

        public LogEventFactoryTests(SimulatorFixture simulator)
        {
        }

        /// <summary>
        /// One record of each log the agent downloads, firmware 6.04.01 (memory map 5.02): the
        /// factory picks that firmware's decoder, and the CSV line has the header's columns with
        /// the record number (first record bytes) in the Record# column.
        /// </summary>
        [Theory]
        [InlineData(LogType.MATH, typeof(Gen16MathematicalParameterEvent60400_502), "INVIVOCAL")]
        [InlineData(LogType.ALARM, typeof(AlarmEvent60207), "READERALARM")]
        [InlineData(LogType.ERROR, typeof(ErrorEventEx), "READERERROR")]
        [InlineData(LogType.BLOODGLUCOSE, typeof(BloodGlucoseEvent60400), "BGM")]
        [InlineData(LogType.BATTERYAVGVOLT, typeof(BatteryChargingEventEx), "READERBATTERY")]
        [InlineData(LogType.MISC, typeof(MiscellaneousEventEx), "READERMISC")]
        [InlineData(LogType.SENSORLONG, typeof(Gen16SensorGlucoseLongEvent60400), "RAWSENSOR")]
        [InlineData(LogType.BOOTLOADER, typeof(BootloaderLog), "BOOTLOADER")]
        [InlineData(LogType.GLUCOSEALGO, typeof(GlucoseAlgoEvent60400_502), "GLUCOSEALGOUT")]
        public void DecodesOneRecordIntoItsCsvLine(LogType logType, Type decoder, string tag)
        {
            int size = LogEventFactory.GetEvent(logType, null, false, Fw, 5, "5.02").GetSize();
            byte[] record = new byte[size];
            record[0] = 7;

            ILogEvent logEvent = LogEventFactory.GetEvent(logType, record.ToList(), false, Fw, 5, "5.02");

            Assert.IsType(decoder, logEvent);
            AssertCsvLine(logEvent, tag, "7");
        }

        [Fact]
        public void DecodesAPatientMealRecord()
        {
            byte[] record = new byte[40];
            record[0] = 9;

            ILogEvent logEvent = LogEventFactory.GetEvent(EventType.MEAL_EVENT, record.ToList(), false, Fw);

            AssertCsvLine(logEvent, "MEAL", "9");
        }

        /// <summary>
        /// Under a culture whose decimal mark is a comma, a battery voltage (raw 700, 4.2 V) is
        /// written with a dot and keeps the header's columns.
        /// </summary>
        [Fact]
        public void BatteryVoltageKeepsItsColumnUnderACommaCulture()
        {
            byte[] record = new byte[LogEventFactory.GetEvent(LogType.BATTERYAVGVOLT, null, false, Fw, 5, "5.02").GetSize()];
            record[0] = 3;
            record[11] = 0xBC;
            record[12] = 0x02;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ILogEvent logEvent = LogEventFactory.GetEvent(LogType.BATTERYAVGVOLT, record.ToList(), false, Fw, 5, "5.02");

                AssertCsvLine(logEvent, "READERBATTERY", "3");
                Assert.Contains(",4.2,", logEvent.GetCSVLine(true));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void AssertCsvLine(ILogEvent logEvent, string tag, string recordNumber)
        {
            string[] header = logEvent.GetEventTypeHeader().Trim().Split(new[] { "\r\n" }, StringSplitOptions.None).Last().Split(',');
            string[] line = logEvent.GetCSVLine(true).Trim().Split(',');

            Assert.Equal(tag, line[0]);
            Assert.Equal(header.Length, line.Length);
            Assert.Equal(recordNumber, line[Array.FindIndex(header, column => column.EndsWith("Record#"))]);
        }
    }
}
