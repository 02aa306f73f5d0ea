using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored alert snooze setting; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class SnoozeSetting
    {
        public int SnoozeSettingID { get; set; }
    }
}
