/*
 * Row shape for a transmitter record, keyed by a Guid and tied to a user through UserId. It is
 * reached through the Transmitters set on both contexts. Every field apart from the key and UserId
 * is a string or a nullable value, so any of them may be absent on a stored row.
 */
namespace Renvozo.Turin.Data
{
    using System;
    
    public class Transmitter
    {
        public System.Guid TransmitterID { get; set; }
        public int UserId { get; set; }
        public string TransmitterSNo { get; set; }
        public string TransmitterName { get; set; }
        public string TransmitterAddress { get; set; }
        public string TransmitterModelNo { get; set; }
        public string TransmitterVersionNo { get; set; }
        public string TransmitterVersionExtnNo { get; set; }
        /// <summary>
        /// The property name is used exactly as spelled. Under EversenseHarmony's Code First
        /// mapping it names the column by convention, so renaming it would change the column it
        /// maps to.
        /// </summary>
        public Nullable<int> AlgorhtimParameterFormatVersion { get; set; }
        public Nullable<System.DateTime> StartCalibrationPhaseDT { get; set; }
        public string CurrentCalibrationPhase { get; set; }
        public string TransmitterReserveField1 { get; set; }
        public string TransmitterReserveField2 { get; set; }
        public string TransmitterReserveField3 { get; set; }
        /// <summary>
        /// SamplingInterval is a nullable int with no unit given in code; callers must check
        /// HasValue first.
        /// </summary>
        public Nullable<int> SamplingInterval { get; set; }
        public string LastFaultCritical { get; set; }
        public Nullable<bool> Active { get; set; }
        /// <summary>
        /// TXReserveField1 to TxReserveField3 are separate properties from TransmitterReserveField1
        /// to TransmitterReserveField3, with different types (int, string, double) and different
        /// casing.
        /// </summary>
        public Nullable<int> TXReserveField1 { get; set; }
        public string TxReserveField2 { get; set; }
        public Nullable<double> TxReserveField3 { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    
    }
}
