/*
 * Builds glucose statistics for a date range: EventManager supplies the events for currentUser and
 * currentPatientID between startDate and endDate, ordered by EventDate, and the method returns the
 * ReportByTimePeriod list it creates.
 */
using Renvozo.Turin.Data;

using Renvozo.Turin.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvozo.Turin.BLL
{
    public class Reports
    {
        public List<ReportByTimePeriod> getGlucoseStatistics(DateTime startDate, DateTime endDate, User currentUser, int currentPatientID)
        {
            List<Renvozo.Turin.Model.ReportByTimePeriod> entriesByTimePeriod = new List<Renvozo.Turin.Model.ReportByTimePeriod>();
            EventManager oMan = new EventManager();
            var events = oMan.GetQueryableEvents(currentUser, currentPatientID, startDate, endDate, true, true).OrderBy(o => o.EventDate);

            return entriesByTimePeriod;
        }
    }
}
