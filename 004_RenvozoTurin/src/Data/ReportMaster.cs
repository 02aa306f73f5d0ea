using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored report kind, with the users' preferences for it.
    /// </summary>
    public class ReportMaster
    {
        public int ReportMasterID { get; set; }
        public System.Collections.Generic.ICollection<UserReportPref> UserReportPrefs { get; set; }
    }
}
