using System;
using System.Collections;



namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// MiscEventList class contains the constants and methods to initialize 
    /// a hash table to hold all misc events
    ///     
    ///     The excel sheet maintains all the event codes. 
    ///     For the purpose of converting the Venus ICD to a C# representation 
    ///     the hashtable has been initialized here.
    ///     Reference file name: Event_Definitions_v1_16 Converted 3.12.2011 -v. 0.1.xlsx  
    /// </summary>
    public static class MiscEventList
    {
        /// <summary>
        /// Contains the misc event codes as key-value pairs keyed by the event description 
        /// This is maintained as a static here. 
        /// </summary>
        public static Hashtable hashtable;

        /// <summary>
        /// MiscEventList is the contructor for this class. This would internally call InitializeHashtable method
        /// </summary>
        static MiscEventList()
        {
            hashtable = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            

            InitializeHashtable();
        }

        /// <summary>
        /// This method initializes and populates the MiscEventList Hashtable.
        /// Adds the description and code as Key-Value pairs to the Hashtable.
        /// </summary>
        public static void InitializeHashtable()
        {
            hashtable.Add("Linked Sensor ID Change Event", MiscEventCode.LINKED_SENSORID_CHANGE_EVENT);
            hashtable.Add("Time Zone Change Event", MiscEventCode.TIME_ZONE_CHANGE_EVENT);
            hashtable.Add("Sensor EEPROM Change Event", MiscEventCode.SENSOR_EEPROM_CHANGE_EVENT);
            hashtable.Add("Sensor Insert Date Change", MiscEventCode.SENSOR_INSERT_DATE_CHANGE);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 1)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_1);
            hashtable.Add("Sensor EEPROM # of Blinks", MiscEventCode.SENSOR_EEPROM_NO_OF_BLINKS);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 2)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_2);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 3)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_3);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 4)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_4);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 5)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_5);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 6)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_6);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 7)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_7);
            hashtable.Add("Sensor EEPROM Gain Change (Measurement 8)", MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_8);
            hashtable.Add("POST Failure", MiscEventCode.POST_FAILURE);
            hashtable.Add("Sensor Low Glucose Alert Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_LOW_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Sensor High Glucose Alert Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_HIGH_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Sensor Low Glucose Alarm Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_LOW_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Sensor High Glucose Alarm Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_HIGH_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Falling Rate Alert Threshold Change Event (mg/dL/min)", MiscEventCode.FALLING_RATE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Rising Rate Alert Threshold Change Event (mg/dL/min)", MiscEventCode.RISING_RATE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Falling Predictive Alert Threshold Change Event (min)", MiscEventCode.FALLING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Rising Predictive Alert Threshold Change Event (min)", MiscEventCode.RISING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Sensor Low Glucose Target Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_LOW_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Sensor High Glucose Target Threshold Change Event (mg/dL)", MiscEventCode.SENSOR_HIGH_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT);
            hashtable.Add("Invalid Sensor", MiscEventCode.INVALID_SENSOR);
            hashtable.Add("Sensor Error", MiscEventCode.SENSOR_ERROR);
            hashtable.Add("High Sensor Temperature", MiscEventCode.HIGH_SENSOR_TEMP);
            hashtable.Add("High Transmitter Temperature", MiscEventCode.HIGH_TX_TEMP);
            hashtable.Add("Critical Fault", MiscEventCode.CRITICAL_FAULT);
            hashtable.Add("Sensor Retired", MiscEventCode.SENSOR_RETIRED);
            hashtable.Add("Sensor Stability Alarm Activated", MiscEventCode.SENSOR_STABILITY_ALARM_ACTIVATED);
            hashtable.Add("Sensor Field Current (Coupling) Log", MiscEventCode.SENSOR_FIELD_CURRENT_LOG);
            hashtable.Add("Sensor Diagnostic Bytes Log", MiscEventCode.SENSOR_DIAGNOSTIC_BYTES_LOG);
            hashtable.Add("System Restart", MiscEventCode.SYSTEM_RESTART);
            hashtable.Add("Low Sensor Temperature", MiscEventCode.LOW_SENSOR_TEMP);
            hashtable.Add("Calibration Phase", MiscEventCode.CALIBRATION_PHASE);
            hashtable.Add("Ready for Calibration Register Changed", MiscEventCode.READY_FOR_CALIBRATION_REGISTER_CHANGE);
            hashtable.Add("Time Change", MiscEventCode.TIME_CHANGE);
            hashtable.Add("Transmitter Name Change", MiscEventCode.TX_NAME_CHANGE);
            hashtable.Add("BLE Key Change", MiscEventCode.BLE_KEY_CHANGE);
            hashtable.Add("Mode Change", MiscEventCode.MODE_CHANGE);
            hashtable.Add("Most Recent Sensor ID", MiscEventCode.MOST_RECENT_SENSOR_ID);
            hashtable.Add("BLE disconnect event", MiscEventCode.BLE_DISCONNECT_EVENT);
            hashtable.Add("Algorithm Parameters Updated", MiscEventCode.ALGO_PARAMETER_UPDATE);
            hashtable.Add("Bluetooth Status", MiscEventCode.BLE_ERROR);
            hashtable.Add("Logs Erased", MiscEventCode.LOG_ERASED);
            hashtable.Add("Sensor MSP Updated", MiscEventCode.SENSOR_MSP_UPDATED);
            hashtable.Add("BLE Config ID", MiscEventCode.LOG_BLE_CONFIG_ID);
            hashtable.Add("USB Driver Initialized", MiscEventCode.USB_DRIVER_INITIALIZED);
            hashtable.Add("BLE Driver Initialized", MiscEventCode.BLE_DRIVER_INITIALIZED);

            hashtable.Add("FW Upgraded", MiscEventCode.FW_UPGRADED);
            hashtable.Add("Vibration Over-Current Detected", MiscEventCode.VIBRATION_OVER_CURRENT_DETECTED);
            hashtable.Add("LED Disconnect Detected", MiscEventCode.LED_DISCONNECT_DETECTED);

            hashtable.Add("MEP Periodic Logging", MiscEventCode.MEP_PERIODIC_LOGGING);
            hashtable.Add("MEP Alarm", MiscEventCode.MEP_ALARM);

            hashtable.Add("Sensor Days 0", MiscEventCode.SENSOR_DAYS_0);
            hashtable.Add("Sensor Days 1", MiscEventCode.SENSOR_DAYS_1);
            hashtable.Add("Sensor Days 2", MiscEventCode.SENSOR_DAYS_2);
            hashtable.Add("Sensor Days 3", MiscEventCode.SENSOR_DAYS_3);
           
            hashtable.Add("BLE Reboot", MiscEventCode.BLE_REBOOT);
            hashtable.Add("Buzzer Active", MiscEventCode.BUZZER_ACTIVE);
            
            hashtable.Add("BLE Reconnect", MiscEventCode.BLE_RECONNECT);
            hashtable.Add("Sensor Days 4", MiscEventCode.SENSOR_DAYS_4);
            
            hashtable.Add("Rate Alert", MiscEventCode.MISC_LOG_RATE_ENABLE);
            hashtable.Add("Predictive Alert", MiscEventCode.MISC_LOG_PREDICTIVE_ENABLE);
            hashtable.Add("Falling Rate Alert", MiscEventCode.MISC_LOG_FALLING_RATE_ENABLE);
            hashtable.Add("Rising Rate Alert", MiscEventCode.MISC_LOG_RISING_RATE_ENABLE);
            hashtable.Add("Falling Predictive Alert", MiscEventCode.MISC_LOG_FALLING_PREDICTIVE_ENABLE);
            hashtable.Add("Rising Predictive Alert", MiscEventCode.MISC_LOG_RISING_PREDICTIVE_ENABLE);
            hashtable.Add("High Glucose Alarm", MiscEventCode.MISC_LOG_HIGH_GLUCOSE_ALARM_ENABLE);
            hashtable.Add("Sensor Retired due to MSP", MiscEventCode.MISC_LOG_MSP_SENSOR_RETIRED);
            hashtable.Add("Sensor Retired due to MOP",MiscEventCode.MISC_LOG_EOL_MOP);
            hashtable.Add("Sensor Retired due to Diffusion Time", MiscEventCode.MISC_LOG_EOL_DIFF_SEC);
            hashtable.Add("Sensor Retired due to Agreement", MiscEventCode.MISC_LOG_EOL_30BY30);
            hashtable.Add("Delamination Detected", MiscEventCode.MISC_LOG_DELAM_DETECT);
            hashtable.Add("Suspicious Finger Stick Removed", MiscEventCode.MISC_LOG_SUSP_FS_REMOVAL);
            hashtable.Add("Sensor Failure - Algorithm Miscellaneous", MiscEventCode.MISC_LOG_SENSOR_FAILURE_ALGORITHM);
            hashtable.Add("Calibration Failed Alert", MiscEventCode.MISC_LOG_CALIBRATION_FAILED_ALERT);
            hashtable.Add("Suspicious Fingerstick Calibration Alert", MiscEventCode.MISC_LOG_SUSPICIOUS_FINGERSTICK_CALIBRATION_ALERT);
            hashtable.Add("Event Manager Died", MiscEventCode.MISC_LOG_EVENT_MANAGER_DIED);
            hashtable.Add("Glucose Manager Died", MiscEventCode.MISC_LOG_GLUCOSE_MANAGER_DIED);
            hashtable.Add("Invalid Algorithm parameters", MiscEventCode.MISC_INVALID_ALGORITHM_PARAMETERS);
            hashtable.Add("FWUpgrade Start Status", MiscEventCode.MISC_LOG_FWUPGRADE_START_STATUS);
            hashtable.Add("Missing Revison Info from the firmware image", MiscEventCode.MISC_LOG_MISSING_REV_INFO);
            hashtable.Add("Tx operation start date register changed value", MiscEventCode.MISC_LOG_TX_OPERATION_DATE);
            hashtable.Add("Transmitter expired", MiscEventCode.MISC_LOG_TX_EXPIRED);
            hashtable.Add("Battery Monitor Charge Mode Changed Battery Warning", MiscEventCode.MISC_LOG_BATT_MON_CHARGEMODE_CHANGED_BATTERYWARN);
            hashtable.Add("Calibration Per Day", MiscEventCode.MISC_LOG_CALIBRATION_PER_DAY);
            hashtable.Add("Sensor retired due to permanent trend blinding", MiscEventCode.MISC_LOG_EOL_TREND);
            hashtable.Add("Sensor expired due to dropout phase", MiscEventCode.MISC_LOG_EOL_DROPOUTPHASE);
 
            hashtable.Add("", NoRecord.TWO_BYTES_MAX);
        }

        /// <summary>
        /// This method returns the description of a misc event code.
        /// </summary>
        /// <param name="eventType"> The event code whose description is desired.</param>
        /// <returns>Returns the description of the event code, or an empty string if the code is unknown</returns>
        public static string GetEventType(UInt16 eventType)
        {
            string retString = "";

            switch (eventType)
            {
                case (UInt16)MiscEventCode.LINKED_SENSORID_CHANGE_EVENT:
                    retString = "Linked Sensor ID Change Event";
                    break;

                case (UInt16)MiscEventCode.TIME_ZONE_CHANGE_EVENT:
                    retString = "Time Zone Change Event";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_CHANGE_EVENT:
                    retString = "Sensor EEPROM Change Event";
                    break;

                case (UInt16)MiscEventCode.SENSOR_INSERT_DATE_CHANGE:
                    retString = "Sensor Insert Date Change";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_1:
                    retString = "Sensor EEPROM Gain Change (Measurement 1)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_NO_OF_BLINKS:
                    retString = "Sensor EEPROM # of Blinks";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_2:
                    retString = "Sensor EEPROM Gain Change (Measurement 2)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_3:
                    retString = "Sensor EEPROM Gain Change (Measurement 3)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_4:
                    retString = "Sensor EEPROM Gain Change (Measurement 4)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_5:
                    retString = "Sensor EEPROM Gain Change (Measurement 5)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_6:
                    retString = "Sensor EEPROM Gain Change (Measurement 6)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_7:
                    retString = "Sensor EEPROM Gain Change (Measurement 7)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_EEPROM_GAIN_CHANGE_MEAS_8:
                    retString = "Sensor EEPROM Gain Change (Measurement 8)";
                    break;

                case (UInt16)MiscEventCode.POST_FAILURE:
                    retString = "POST Failure";
                    break;

                case (UInt16)MiscEventCode.SENSOR_LOW_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor Low Glucose Alert Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_HIGH_GLUCOSE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor High Glucose Alert Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_LOW_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor Low Glucose Alarm Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_HIGH_GLUCOSE_ALARM_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor High Glucose Alarm Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.FALLING_RATE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Falling Rate Alert Threshold Change Event (mg/dL/min)";
                    break;

                case (UInt16)MiscEventCode.RISING_RATE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Rising Rate Alert Threshold Change Event (mg/dL/min)";
                    break;

                case (UInt16)MiscEventCode.FALLING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Falling Predictive Alert Threshold Change Event (min)";
                    break;

                case (UInt16)MiscEventCode.RISING_PREDICTIVE_ALERT_THRESHOLD_CHANGE_EVENT:
                    retString = "Rising Predictive Alert Threshold Change Event (min)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_LOW_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor Low Glucose Target Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.SENSOR_HIGH_GLUCOSE_TARGET_THRESHOLD_CHANGE_EVENT:
                    retString = "Sensor High Glucose Target Threshold Change Event (mg/dL)";
                    break;

                case (UInt16)MiscEventCode.INVALID_SENSOR:
                    retString = "Invalid Sensor";
                    break;

                case (UInt16)MiscEventCode.SENSOR_ERROR:
                    retString = "Sensor Error";
                    break;

                case (UInt16)MiscEventCode.HIGH_SENSOR_TEMP:
                    retString = "High Sensor Temperature";
                    break;

                case (UInt16)MiscEventCode.HIGH_TX_TEMP:
                    retString = "High Transmitter Temperature";
                    break;

                case (UInt16)MiscEventCode.CRITICAL_FAULT:
                    retString = "Critical Fault";
                    break;

                case (UInt16)MiscEventCode.SENSOR_RETIRED:
                    retString = "Sensor Retired";
                    break;

                case (UInt16)MiscEventCode.SENSOR_STABILITY_ALARM_ACTIVATED:
                    retString = "Sensor Stability Alarm Activated";
                    break;

                case (UInt16)MiscEventCode.SENSOR_FIELD_CURRENT_LOG:
                    retString = "Sensor Field Current (Coupling) Log";
                    break;

                case (UInt16)MiscEventCode.SENSOR_DIAGNOSTIC_BYTES_LOG:
                    retString = "Sensor Diagnostic Bytes Log";
                    break;

                case (UInt16)MiscEventCode.SYSTEM_RESTART:
                    retString = "System Restart";
                    break;

                case (UInt16)MiscEventCode.LOW_SENSOR_TEMP:
                    retString = "Low Sensor Temperature";
                    break;

                case (UInt16)MiscEventCode.CALIBRATION_PHASE:
                    retString = "Calibration Phase";
                    break;

                case (UInt16)MiscEventCode.READY_FOR_CALIBRATION_REGISTER_CHANGE:
                    retString = "Ready for Calibration Register Changed";
                    break;

                case (UInt16)MiscEventCode.TIME_CHANGE:
                    retString = "Time Change";
                    break;

                case (UInt16)MiscEventCode.TX_NAME_CHANGE:
                    retString = "Transmitter Name Change";
                    break;

                case (UInt16)MiscEventCode.BLE_KEY_CHANGE:
                    retString = "BLE Key Change";
                    break;

                case (UInt16)MiscEventCode.MODE_CHANGE:
                    retString = "Mode Change";
                    break;

                case (UInt16)MiscEventCode.MOST_RECENT_SENSOR_ID:
                    retString = "Most Recent Sensor ID";
                    break;

                case (UInt16)MiscEventCode.BLE_DISCONNECT_EVENT:
                    retString = "BLE disconnect event";
                    break;

                case (UInt16)MiscEventCode.ALGO_PARAMETER_UPDATE:
                    retString = "Algorithm Parameters Updated";
                    break;

                case (UInt16)MiscEventCode.BLE_ERROR:
                    retString = "Bluetooth Status";
                    break;

                case (UInt16)MiscEventCode.LOG_ERASED:
                    retString = "Logs Erased";
                    break;

                case (UInt16) MiscEventCode.SENSOR_MSP_UPDATED :
                    retString = "Sensor MSP Updated";
                    break;

                case (UInt16) MiscEventCode.LOG_BLE_CONFIG_ID:
                    retString = "BLE Config ID";
                    break;

                case (UInt16) MiscEventCode.USB_DRIVER_INITIALIZED:
                    retString = "USB Driver Initialized";
                    break;

                case (UInt16) MiscEventCode.BLE_DRIVER_INITIALIZED:
                    retString = "BLE Driver Initialized";
                    break;

                case (UInt16) MiscEventCode.FW_UPGRADED:
                    retString = "FW Upgraded";
                    break;

                case (UInt16) MiscEventCode.VIBRATION_OVER_CURRENT_DETECTED:
                    retString = "Vibration Over-Current Detected";
                    break;

                case (UInt16) MiscEventCode.LED_DISCONNECT_DETECTED:
                    retString = "LED Disconnect Detected";
                    break;

                case (UInt16)MiscEventCode.MEP_PERIODIC_LOGGING:
                    retString = "MEP Periodic Logging";
                    break;

                case (UInt16)MiscEventCode.MEP_ALARM:
                    retString = "MEP Alarm";
                    break;

                case (UInt16) MiscEventCode.SENSOR_DAYS_0:
                    retString = "Sensor Days 0";
                    break;

                case (UInt16) MiscEventCode.SENSOR_DAYS_1:
                    retString = "Sensor Days 1";
                    break;

                case (UInt16) MiscEventCode.SENSOR_DAYS_2:
                    retString = "Sensor Days 2";
                    break;

                case (UInt16) MiscEventCode.SENSOR_DAYS_3:
                    retString = "Sensor Days 3";
                    break;

                #region BLE 1.4

                case (UInt16)MiscEventCode.BLE_REBOOT:
                    retString = "BLE Reboot";
                    break;
                case (UInt16)MiscEventCode.BUZZER_ACTIVE:
                    retString = "Buzzer Active";
                    break;

                case (UInt16)MiscEventCode.BLE_RECONNECT:
                    retString = "BLE Reconnect";
                    break;
                case (UInt16)MiscEventCode.SENSOR_DAYS_4:
                    retString = "Sensor Days 4";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_RATE_ENABLE:
                    retString = "Enable Rate Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_PREDICTIVE_ENABLE:
                    retString = "Enable Predictive Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_FALLING_RATE_ENABLE:
                    retString = "Enable Falling Rate Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_RISING_RATE_ENABLE:
                    retString = "Enable Rising Rate Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_FALLING_PREDICTIVE_ENABLE:
                    retString = "Enable Falling Predictive Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_RISING_PREDICTIVE_ENABLE:
                    retString = "Enable Rising Predictive Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_HIGH_GLUCOSE_ALARM_ENABLE:
                    retString = "Enable High Glucose Alarm";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_MSP_SENSOR_RETIRED:
                    retString = "Sensor Retired due to MSP";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EOL_MOP:
                    retString = "Sensor Retired due to MOP";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EOL_DIFF_SEC:
                    retString = "Sensor Retired due to Diffusion Time";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EOL_30BY30:
                    retString = "Sensor Retired due to Agreement";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_DELAM_DETECT:
                    retString = "Delamination Detected";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_SUSP_FS_REMOVAL:
                    retString = "Suspicious Finger Stick Removed";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_SENSOR_FAILURE_ALGORITHM:
                    retString = "Sensor Failure - Algorithm Miscellaneous";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_CALIBRATION_FAILED_ALERT:
                    retString = "Calibration Failed Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_SUSPICIOUS_FINGERSTICK_CALIBRATION_ALERT :
                    retString = "Suspicious Fingerstick Calibration Alert";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EVENT_MANAGER_DIED :
                    retString = "Event Manager Died";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_GLUCOSE_MANAGER_DIED :
                    retString = "Glucose Manager Died";
                    break;
                case (UInt16)MiscEventCode.MISC_INVALID_ALGORITHM_PARAMETERS :
                    retString = "Invalid Algorithm parameters";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_FWUPGRADE_START_STATUS:
                    retString = "FWUpgrade Start Status";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_MISSING_REV_INFO :
                    retString = "Missing Revison Info from the firmware image";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_TX_OPERATION_DATE :
                    retString = "Tx operation start date register changed value";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_TX_EXPIRED :
                    retString = "Transmitter expired";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_BATT_MON_CHARGEMODE_CHANGED_BATTERYWARN :
                    retString = "Battery Monitor Charge Mode Changed Battery Warning";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_CALIBRATION_PER_DAY:
                    retString = "Calibration Per Day";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EOL_TREND:
                    retString = "Sensor retired due to permanent trend blinding";
                    break;
                case (UInt16)MiscEventCode.MISC_LOG_EOL_DROPOUTPHASE:
                    retString = "Sensor expired due to dropout phase";
                    break;
 
                default:
                    break;

                #endregion
            }

            return retString;
        }
        
    }
}
