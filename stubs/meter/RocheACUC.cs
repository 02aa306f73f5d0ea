// Stand-in for the driver of the USB HID blood-glucose meter that RocheACUCDeviceAdaptor reads (the meter's own
// protocol is nowhere in the code). A simulated meter: its name, serial number and records come from a small CSV
// file (appSettings key "RocheACUCDataFile", else meter.csv beside the exe), and each record is encoded to
// 8 bytes: [year 2 LE][month][day][hour][minute][glucose mg/dL 2 LE]. The meter's clock is the host clock.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Renvozo.Turin.USB.Roche.ACUC
{
    public class RocheACUC : IDisposable
    {
        private string instrumentName;
        private string serialNumber;
        private List<byte[]> records;

        /// <summary>
        /// Loads the data file; a missing file is a meter that is not plugged in.
        /// </summary>
        public void Connect()
        {
            string path = ConfigurationManager.AppSettings["RocheACUCDataFile"];
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meter.csv");
            }
            if (!File.Exists(path))
            {
                throw new HIDDeviceNotFoundException("No meter found (" + path + ")");
            }

            records = new List<byte[]>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split(',');
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                if (fields[0] == "name")
                    instrumentName = fields[1].Trim();
                else if (fields[0] == "serial")
                    serialNumber = fields[1].Trim();
                else
                    records.Add(EncodeRecord(DateTime.ParseExact(fields[0].Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                        ushort.Parse(fields[1].Trim(), CultureInfo.InvariantCulture)));
            }
        }

        public void ReadAndClearStatus()
        {
            CheckConnected();
        }

        public string ReadInstrumentName()
        {
            CheckConnected();
            return instrumentName;
        }

        public string ReadInstrumentSerialNumber()
        {
            CheckConnected();
            return serialNumber;
        }

        public DateTime ReadInstrumentDateTime()
        {
            CheckConnected();
            return DateTime.Now;
        }

        public int ReadNumberOfRecords()
        {
            CheckConnected();
            return records.Count;
        }

        /// <summary>
        /// The first count records, one step of the bar per record.
        /// </summary>
        public byte[][] ReadRecords(int count, ProgressBar progressBar)
        {
            CheckConnected();
            byte[][] result = records.GetRange(0, Math.Min(count, records.Count)).ToArray();
            for (int i = 0; i < result.Length; i++)
            {
                progressBar.Increment(1);
            }
            return result;
        }

        public void Close()
        {
            records = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void CheckConnected()
        {
            if (records == null)
            {
                throw new HIDDeviceException("Meter not connected");
            }
        }

        private static byte[] EncodeRecord(DateTime time, ushort glucose)
        {
            byte[] year = BitConverter.GetBytes((ushort)time.Year);
            byte[] value = BitConverter.GetBytes(glucose);
            return new byte[] { year[0], year[1], (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute, value[0], value[1] };
        }
    }
}
