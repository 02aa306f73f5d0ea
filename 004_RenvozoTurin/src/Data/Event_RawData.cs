using System;
using System.ComponentModel.DataAnnotations;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// The raw bytes an uploaded Event was decoded from; EventID refers to the Event row.
    /// </summary>
    public class Event_RawData
    {
        [Key]
        public System.Guid RawDataID { get; set; }
        public System.Guid EventID { get; set; }
        public byte[] RawData { get; set; }
    }
}
