using System;
using System.ComponentModel.DataAnnotations;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Raw-data row of a AlertEvent; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class AlertEvent_RawData
    {
        [Key]
        public System.Guid RawDataID { get; set; }
    }
}
