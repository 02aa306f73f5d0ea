/*
 * Row returned by HarmonyContainer.sp_GetDashboardReportList. LastCalDay and UserID are
 * non-nullable, so a NULL in either column makes materialization throw. The four counts may each
 * be null.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class sp_GetDashboardReportList_Result
    {
        public string SubjectID { get; set; }
        public string TxSN { get; set; }
        public string SensorSN { get; set; }
        public System.DateTime LastCalDay { get; set; }
        public int UserID { get; set; }
        public string Id { get; set; }
        public Nullable<int> DailyCount { get; set; }
        public Nullable<int> ThreeDayCount { get; set; }
        public Nullable<int> WeeklyCount { get; set; }
        public Nullable<int> TotalCount { get; set; }
    }
}
