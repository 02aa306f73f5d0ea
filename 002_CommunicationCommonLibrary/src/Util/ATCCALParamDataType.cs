/*
 * Holds process-wide static lists, each pairing string keys with a Type, one list per numbered
 * set.
 */
using System;
using System.Collections.Generic;

namespace CommunicationCommonLibrary.Util
{
    public static partial class ATCCALParamDataType
    {
        /// <summary>
        /// No field has an initializer, so each is null until assigned; a list keeps pair order and
        /// allows repeated keys.
        /// </summary>
        public static List<KeyValuePair<string,Type>> ATCCALParam4;
        public static List<KeyValuePair<string, Type>> ATCCALParam5;
        public static List<KeyValuePair<string, Type>> ATCCALParam6;
        public static List<KeyValuePair<string, Type>> ATCCALParam7;
        public static List<KeyValuePair<string, Type>> ATCCALParam8;
        public static List<KeyValuePair<string, Type>> ATCCALParam8v6;
    }
}
