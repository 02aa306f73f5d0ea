/*
 * Model linking a user ID and device serial number to a DeviceGCMRegCode string with an integer
 * status.
 */
namespace Renvozo.Turin.Model
{
    public class GCMRegistrationModel
    {
        public int UserID { get; set; }

        public string DeviceSerialNumber { get; set; }

        public string DeviceGCMRegCode { get; set; }

        public int Status { get; set; }
        
    }
}
