/*
 * Contract for a device reader: connect and initialise it, report its name, ID, clock, record
 * count and firmware, read raw records, close and dispose.
 */
using System;

namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    public interface IDeviceAdaptor : IDisposable
    {
        void Connect();
        void Init();
        string GetDeviceName();
        string GetDeviceID();
        DateTime GetDeviceDateTime();
        int GetDeviceNumberOfRecords();
        void SetProgressBarForm(ProgressBarForm progressBarForm);
        byte[][] GetDeviceData(int AlgoV);

        ushort GetAlgorithmFormatVersion();
        int GetFullFirmwareVersion();

        void Close();
    }
}
