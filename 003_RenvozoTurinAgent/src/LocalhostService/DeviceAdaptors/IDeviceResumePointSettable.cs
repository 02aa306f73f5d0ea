/*
 * Optional capability for adaptors that accept server-supplied resume points.
 */
namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    public interface IDeviceResumePointSettable
    {
        void SetDeviceResumePoints(int?[] deviceResumePoints);
    }
}
