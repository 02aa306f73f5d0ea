/*
 * Model of one alert: its name, its code and a DateTime value.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class TxAlertModel
    {
        public string AlertName { get; set; }

        public string AlertCode { get; set; }

        public DateTime DateTime { get; set; }

    }
}
