namespace CommunicationCommonLibrary.Util
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;


    #endregion

    /// <summary>
    /// SensorHelper
    /// </summary>
    public static class SensorHelper
    {
        #region Member Variables
        /// <summary>
        /// The block number for the CRC
        /// </summary>
        public static int EEPROM_CRC_BLOCK_NO = 23;

        /// <summary>
        /// The row number for the CRC on sheet
        /// </summary>
        public static int EEPROM_CRC_ROW_NO = 60;

        /// <summary>
        /// Index of first Element
        /// </summary>
        public static UInt16 IndexOfFirstElementInLine = 3;
        #endregion

        /// <summary>
        /// Checks the EEPROM O CRC.
        /// </summary>
        /// <param name="fieldsInLine">The fields in line.</param>
        /// <param name="calculatedCrc">The calculated CRC.</param>
        /// <param name="actualCRC">The actual CRC.</param>
        /// <param name="crcArray">The CRC array.</param>
        /// <param name="lineNo">The line no.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        public static bool CheckEEPROM_O_CRC(string[] fieldsInLine, ref uint calculatedCrc, ref uint actualCRC, List<byte> crcArray, int lineNo, out string errorMessage)
        {
            // The loop runs 26 times (j from 0 to 25), reading fields 3 to 28. fieldsInLine must
            // therefore hold at least 29 entries, and the CRC field at index 26 is included in
            // crcArray.
            for (int i = (int)IndexOfFirstElementInLine, j = 0; j < 23 + (int)IndexOfFirstElementInLine; i++, j++)
            {
                // Each field is parsed as a UInt16 and added in little-endian order, two bytes per
                // word. A value above 65535 throws.
                crcArray.AddRange(BitConverter.GetBytes(Convert.ToUInt16(fieldsInLine[i])));
            }
            // CalculateCRCBlock skips word EEPROM_CRC_BLOCK_NO (23), so the stored CRC does not
            // feed into its own check.
            calculatedCrc = CalculateCRCBlock(crcArray.ToArray(), 0, crcArray.Count);
            actualCRC = Convert.ToUInt16(fieldsInLine[23 + (int)IndexOfFirstElementInLine]);

            return ValidateEEPROMCRC(lineNo, fieldsInLine, calculatedCrc, actualCRC, out errorMessage);
        }

        /// <summary>
        /// Validates the EEPROM CRC.
        /// </summary>
        /// <param name="lineNo">The line no.</param>
        /// <param name="fieldsInLine">The fields in line.</param>
        /// <param name="calculatedCrc">The calculated CRC.</param>
        /// <param name="actualCRC">The actual CRC.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        public static bool ValidateEEPROMCRC(int lineNo, string[] fieldsInLine, uint calculatedCrc, uint actualCRC, out string errorMessage)
        {
            Boolean validity = true;
            errorMessage = String.Empty;
            if (!(calculatedCrc == actualCRC))
            {
                errorMessage = "Invalid CRC in " + fieldsInLine[0] + ". Line no. " + lineNo.ToString() + " Actual CRC: (0x" + string.Format("{0:X}", actualCRC).PadLeft(4, '0') + ") Expected CRC: (0x" + string.Format("{0:X}", calculatedCrc).PadLeft(4, '0') + ")";
                validity = false;
            }

            return validity;
        }

        /// <summary>
        /// Calculates the CRC block.
        /// </summary>
        /// <param name="data_p">The data_p.</param>
        /// <param name="start">The start.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public static UInt32 CalculateCRCBlock(byte[] data_p, int start, int count)
        {
            UInt32 crcValue = 0;
            UInt32 y = 0;
            UInt32 par = 0;

            // This reads the high byte of word 3: bits 8-15. When it is 0xE0, the CRC stops at the
            // CRC word and words after it are not included.
            byte block0ByteValue = (byte)SensorHelper.ExtractSensorEEPROMValue(data_p, 3, 0x08, 0x08);

            UInt16[] shortRegisterContent = new UInt16[26];
            // Up to 26 little-endian words are built from the byte array. Missing words stay zero,
            // so short input still gives a result.
            for (int i = 0; i < shortRegisterContent.Count() && i < data_p.Count() / 2; i++)
            {
                shortRegisterContent[i] = (UInt16)((data_p[i * 2 + 1] << 8) + data_p[i * 2]);
            }

            crcValue = 0;
            // Bits are fed in from least significant to most significant. The feedback is applied
            // when bit 15 of the CRC differs from the input bit. 69665 is 0x11021, so after the
            // 0xFFFF mask the effect is the 0x1021 polynomial with a zero seed.
            for (int i = start; i < shortRegisterContent.Length; i++)
            {
                if (i != EEPROM_CRC_BLOCK_NO)
                {
                    y = 0x01;
                    for (int j = 0; j <= 15; j++)
                    {
                        par = (uint)(shortRegisterContent[i] & y) / y;
                        y = Convert.ToUInt32(2 * y);
                        if (((crcValue & 0x8000) != 0))
                        {
                            if (par == 0)
                            {
                                crcValue = (crcValue * 2u) ^ 69665;
                            }
                            else
                            {
                                crcValue *= 2;
                            }
                        }
                        else
                        {
                            if (par != 0)
                            {
                                crcValue = (crcValue * 2u) ^ 69665;
                            }
                            else
                            {
                                crcValue *= 2;
                            }
                        }
                    }
                    // The multiply and XOR can push bits above bit 15, so the value is masked back
                    // to 16 bits once per word.
                    crcValue &= 0xFFFF;
                }
                else if (block0ByteValue == (byte)0xE0)
                {
                    return crcValue;
                }
            }
            return crcValue;
        }

        /// <summary>
        /// Extracts the sensor EEP ROM value.
        /// </summary>
        /// <param name="EEPROM">The EEPROM.</param>
        /// <param name="nBlkNo">The n BLK no.</param>
        /// <param name="BitStartIndex">Index of the bit start.</param>
        /// <param name="NoOfBits">The no of bits.</param>
        /// <returns></returns>
        public static UInt16 ExtractSensorEEPROMValue(byte[] EEPROM, int nBlkNo, int BitStartIndex, int NoOfBits)
        {
            UInt16 Value = 0;

            try
            {
                string tempBits = string.Empty;
                // Word nBlkNo is stored little-endian at bytes 2n and 2n+1. The high byte comes
                // first here, giving a 16-character string with bit 15 leftmost.
                tempBits = Convert.ToString(EEPROM[(nBlkNo * 2) + 1], 2).PadLeft(8, '0'); // The length of BinString should alwasys be 16
                tempBits += Convert.ToString(EEPROM[nBlkNo * 2], 2).PadLeft(8, '0');

                // BitStartIndex counts from bit 0 on the right. Example: start 8 with 8 bits takes
                // characters 0 to 7, which is the high byte. An out-of-range index is logged and
                // gives 0.
                Value = Convert.ToUInt16(tempBits.Substring(16 - BitStartIndex - NoOfBits, NoOfBits), 2);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return Value;
        }

        /// <summary>
        /// Gets the modified eeprom value.
        /// </summary>
        /// <param name="EEPROM">The EEPROM.</param>
        /// <param name="nBlkNo">The n BLK no.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="BitStartIndex">Index of the bit start.</param>
        /// <param name="NoOfBits">The no of bits.</param>
        /// <returns></returns>
        public static UInt16 GetModifiedEepromValue(byte[] EEPROM, byte nBlkNo, UInt16 newValue, int BitStartIndex, int NoOfBits)
        {
            UInt16 iResult = 0;
            UInt16 Reading = 0;

            try
            {
                string tempBits = string.Empty;
                byte hByteOfOldValue = (byte)EEPROM[(nBlkNo * 2) + 1];
                byte lByteOfOldValue = (byte)EEPROM[nBlkNo * 2];
                // Words are little-endian: the odd byte is the high byte.
                Reading = (UInt16)((hByteOfOldValue << 8) + lByteOfOldValue);
                iResult = TransformEepromValue(Reading, newValue, BitStartIndex, NoOfBits);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Transforms the eeprom value.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="BitStartIndex">Index of the bit start.</param>
        /// <param name="NoOfBits">The no of bits.</param>
        /// <returns></returns>
        public static UInt16 TransformEepromValue(UInt16 oldValue, UInt16 newValue, int BitStartIndex, int NoOfBits)
        {
            UInt16 iResult = 0;

            try
            {
                string tempBits = string.Empty;
                tempBits = Convert.ToString((int)oldValue, 2).PadLeft(16, '0'); // The length of BinString should always be 16
                // Replaces NoOfBits bits starting at BitStartIndex and keeps the rest. Example:
                // old 0xFFFF, new 0, start 4, count 4 gives 0xFF0F. A newValue wider than NoOfBits
                // makes the string longer than 16 bits and the conversion fails, so the result is
                // 0.
                string BinString = tempBits.Substring(0, 16 - BitStartIndex - NoOfBits) + Convert.ToString((int)newValue, 2).PadLeft(NoOfBits, '0') + tempBits.Substring(16 - BitStartIndex, BitStartIndex); // Ex. 01110101010101111
                iResult = Convert.ToUInt16(BinString, 2);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Gets the formatted sensor ID.
        /// </summary>
        /// <param name="sensorID">The sensor ID.</param>
        /// <returns></returns>
        public static string GetFormattedSensorID(UInt32 sensorID)
        {
            // UInt32.MaxValue means no sensor ID is set.
            if (Convert.ToUInt32(sensorID) == UInt32.MaxValue)
            {
                return "N/A";
            }
            else
            {
                byte sensorFamilyByte = (byte)((Convert.ToUInt32(sensorID) & 0xFF000000) >> 24);
                // The top byte is shown as two hex digits and the lower 24 bits as decimal.
                // Example: 0x0A00012C gives "(0x0A) 300".
                string sFamilyByteFormatted = string.Format("{0:D2}", sensorFamilyByte.ToString("X").PadLeft(2, '0'));
                return ("(0x" + sFamilyByteFormatted + ") " + (Convert.ToUInt32(sensorID) & 0x00FFFFFF).ToString());
            }

        }
    }
}
