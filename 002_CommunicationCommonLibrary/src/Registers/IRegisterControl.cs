/*
 * Contract for validating, reading, writing, showing and exporting register data as CSV. Every
 * method returns success as a bool and hands any failure text back through errorMessage.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public interface IRegisterControl
    {
        bool ValidateData(int noOfBytes, out String errorMessage);
        bool ShowData(String paramValue, int noOfBytes, out String errorMessage, bool IsRawTransmitterData = true);
        bool ReadData(String regAddress, int noOfBytes, out String errorMessage);
        bool WriteData(String regAddress, int noOfBytes, out String errorMessage);
        bool WriteData(String paramValue, String regAddress, int noOfBytes, out String errorMessage);
        bool GetCSVLine(String regAddress, int noOfBytes, out String CSV, out String errorMessage);
    }
}
