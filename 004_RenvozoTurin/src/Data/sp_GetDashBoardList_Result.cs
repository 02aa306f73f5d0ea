/*
 * Row returned by HarmonyContainer.sp_GetDashBoardList, one object per result row. lastSyncDate is
 * the only nullable value; every other field is a string.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class sp_GetDashBoardList_Result
    {
        public string UserName { get; set; }
        public string Id { get; set; }
        public string FirmaWareVersion { get; set; }
        public string TransmitterID { get; set; }
        public string SensorID { get; set; }
        public Nullable<System.DateTime> lastSyncDate { get; set; }
        public string OsVersion { get; set; }
        public string DeviceType { get; set; }
    }
}
