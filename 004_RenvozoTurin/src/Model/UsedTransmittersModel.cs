/*
 * Model pairing a TxSerialNo with the date it was last synced.
 */
using System;

namespace Renvozo.Turin.Model
{
    public class UsedTransmittersModel
    {
        public string TxSerialNo { get; set; }

        public DateTime DateLastSynced { get; set; }
    }
}
