/*
 * Log entry model: user ID, optional event ID and audit date, an operation name and comment text.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class BLELogModel
    {
        public int UserID { get; set; }

        public int? EventID { get; set; }

        public DateTime? AuditDate { get; set; }

        public string Operation { get; set; }
        
        public string Comment { get; set; }
        
    }
}
