/*
 * Model of one transmitter: serial number, name, Guid key, address, model and version strings, a
 * parameter format version, a calibration phase start time and name, a sampling interval, the last
 * critical alarm and an active flag.
 */
using System;


namespace Renvozo.Turin.Model
{
    public class TransmitterModel
    {
        public string TxSerialNo { get; set; }

        public string TxName { get; set; }

        public Guid TransmitterID { get; set; }

        public string TxAddress { get; set; }

        public string TxModel { get; set; }

        public string TxVersion { get; set; }

        public int ParameterFormatVersion { get; set; }

        public DateTime StartCalibratinPhaseDT { get; set; }

        public string CurrentCalibrationPHase { get; set; }

        public int SamplingInterval { get; set; }

        public string LastCriticalAlarm { get; set; }

        public bool Active { get; set; }
    }
}
