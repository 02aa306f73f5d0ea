using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// A user's preference for one ReportMaster.
    /// </summary>
    public class UserReportPref
    {
        public int UserReportPrefID { get; set; }
        public ReportMaster ReportMaster { get; set; }
    }
}
