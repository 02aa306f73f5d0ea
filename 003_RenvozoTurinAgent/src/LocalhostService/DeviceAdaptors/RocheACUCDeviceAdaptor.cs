using System;
using System.Security.Cryptography;
using Renvozo.Turin.USB.Roche.ACUC;

namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    /// <summary>
    /// 	Device Adaptor to enable usage of ACU/C devices with the Care Connect Agent.
    /// </summary>
    public class RocheACUCDeviceAdaptor : IDeviceAdaptor, IDisposable
    {
        protected Renvozo.Turin.USB.Roche.ACUC.RocheACUC Roche = null;

        private ProgressBarForm myProgressBarForm = null;

        /// <summary>
        /// Create an ACU/C device adaptor to use the USB protocol to communicate with an ACU/C device. 
        /// </summary>
        public RocheACUCDeviceAdaptor()
        {
            // One RocheACUC instance serves the adaptor for its whole life, and Close and Dispose
            // act on that same instance.
            Roche = new RocheACUC();
        }

        /// <summary>
        /// Connect to ACU/C over USB
        /// </summary>
        public void Connect()
        {
            Roche.Connect();
        }

        /// <summary>
        /// Init the device and read and clear the status of the ACU/C.
        /// </summary>
        public void Init()
        {
            Roche.ReadAndClearStatus();
        }

        public void SetProgressBarForm(ProgressBarForm progressBarForm)
        {
            this.myProgressBarForm = progressBarForm;
        }
        /// <summary>
        /// Read and return the ACU/C device's instrument name.
        /// </summary>
        public string GetDeviceName()
        {
            return Roche.ReadInstrumentName();
        }

        /// <summary>
        /// Read and return the ACU/C device's instrument serial number.
        /// </summary>
        public string GetDeviceID()
        {
            return Roche.ReadInstrumentSerialNumber();
        }

        /// <summary>
        /// Read and return the ACU/C device's current dateTime.
        /// </summary>
        public DateTime GetDeviceDateTime()
        {
            return Roche.ReadInstrumentDateTime();
        }

        /// <summary>
        /// Read the ACU/C device's number of records. Correct this value
        /// to number of bytes required to transfer using GetDeviceData()
        /// record count must be set as the value for number of Entries as the record count. 
        /// </summary>
        public int GetDeviceNumberOfRecords()
        {
            // The device's record count is passed through unchanged, with no conversion to a byte
            // count.
            return Roche.ReadNumberOfRecords();
        }

        /// <summary>
        /// Both versions are always zero for this device, because nothing is read from it.
        /// </summary>
        public UInt16 GetAlgorithmFormatVersion()
        {
            return 0;
        }

        public int GetFullFirmwareVersion()
        {
            return 0;
        }
        /// <param name="AlgoV">Algorithm version selector. Unused by Roche.</param>
        public byte[][] GetDeviceData(int AlgoV)
        {
            // The record count is read from the device again here. SetProgressBarForm must be
            // called first, because the form is dereferenced without a check.
            return Roche.ReadRecords(Roche.ReadNumberOfRecords(),this.myProgressBarForm.progressBarControl1);
        }

        /// <summary>
        /// Close connection to ACU/C over USB.
        /// </summary>
        public void Close()
        {
            Roche.Close();
        }

        /// <summary>
        /// Dispose connection to ACU/C over USB.
        /// </summary>
        public void Dispose()
        {
            // Disposing the adaptor disposes the underlying device object, so the adaptor is not
            // usable after this.
            Roche.Dispose();
        }
    }
}
