/*
 * Optional capability for adaptors that can set the device clock.
 */
using System;

namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    public interface IDeviceDateTimeSettable
    {
        void SetDateTime(DateTime dateTime);
    }
}
