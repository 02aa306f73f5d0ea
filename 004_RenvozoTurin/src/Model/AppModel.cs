/*
 * Two plain models: AppModel, describing one user's app install (OS, versions, device type, active
 * flag), and Roles, a role's ID, name and description as strings.
 */
namespace Renvozo.Turin.Model
{
    public class AppModel
    {
        public int UserID { get; set; }

        public string AppOS { get; set; }

        public string AppVersion { get; set; }

        public string DeviceType{ get; set; }

        public string OSVersion { get; set; }

        public bool Active { get; set; }
                
    }

    public class Roles
    {
        public string RoleID { get; set; }

        public string RoleName{ get; set; }

        public string RoleDesc { get; set; }
    }
}
