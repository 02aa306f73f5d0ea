using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Renvozo.Turin.Agent.LocalhostService.DeviceAdaptors
{
    /// <summary>
    /// It is possible to put a session of data from an actual OBRIDEX device onto a CARE Connect Agent
    /// as a text file. This save session and load session are for file input and output of that data.
    /// Please read further comments in the SaveSession() definition.
    /// </summary>
    public class OBRIDEXFileDeviceAdaptor : IDeviceAdaptor, IDisposable
    {
        private string dataFilePath;
        private ProgressBarForm myProgressBarForm;

        /// <summary>
        /// Save OBRIDEX device data to file at selected directory on the Care Connect Agent PC.
        /// NOTE: THIS IS A SPECIAL DEBUG FUNCTION, AS DEVICE DATA IS NORMALLY READ DIRECTLY FROM
        /// THE DEVICE ITSELF.
        /// This function can be used to save data for subsequent usage
        /// to view device data on a Care Connect Agent program, loaded on a separate PC
        /// that does not have a connected OBRIDEX device.
        ///
        /// This is the basis of the debug mode that you can observe by going to Maintenance,
        /// then enter the debug password. There is a new Upload To Cloud window choice.
        /// One must then plug in a device containing data into the PC so that the device data is
        /// that device. When the Upload To Cloud button is pushed, careful attention must be shown
        /// on the final dialog box window. Notice a new FilePath: line where the actual directory
        /// can be seen. It will also be seen that two new directories CARE Connect Agent DEBUG and
        /// a matching directory plus _TO HOST directory. The CARE Connect Agent DEBUG directory has
        /// the file containing the device data as read in.
        ///
        /// This can then be taken and uploaded with the same device into another Care Connect Agent
        /// on a different PC. And one then can use the Upload To Cloud window debug mode to do an
        /// Upload from File.
        ///
        /// </summary>
        /// <param name="deviceData"></param>
        /// <param name="saveDirectory"></param>
        public static void SaveSession(byte[][] deviceData, string saveDirectory)
        {
            // The file name carries the local time down to the second, and FileMode.Create
            // replaces any existing file with that name in the directory.
            using (StreamWriter saveSession = new StreamWriter(File.Open(
                Path.Combine(saveDirectory, string.Format("OBRIDEXReaderSession_{0}.txt",
                                                          DateTime.Now.ToString("MMddyyy_hhmmss"))), FileMode.Create)))
            {
                // One line per array, in array order. LoadSession reads lines back by position, so
                // the line order is the file format.
                foreach (byte[] arr in deviceData)
                {
                    // A missing array is written as the word null so that its slot keeps its
                    // position when the file is loaded.
                    if (arr == null)
                    {
                        saveSession.WriteLine("null");
                    }
                    else
                    {
                        foreach (byte arrByte in arr)
                        {
                            // Each byte is two uppercase hex digits and a space, e.g. {0x0A, 0xFF}
                            // gives "0A FF ". LoadSession steps three characters at a time and
                            // relies on this width.
                            saveSession.Write(arrByte.ToString("X2") + " ");
                        }

                        saveSession.WriteLine();
                    }
                }
            }
        }

        public void SetProgressBarForm(ProgressBarForm progressBarForm)
        {
            this.myProgressBarForm = progressBarForm;
        }

        /// <summary>
        /// Loads saved OBRIDEX device data from a file and returns data in a byte[][].
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[][] LoadSession(string path)
        {
            // Always reads exactly five lines, one for each of the five arrays that
            // OBRIDEXReaderDeviceAdaptor.GetDeviceData returns.
            const int sessionCount = 5;
            byte[][] bytes = new byte[sessionCount][];

            using (StreamReader loadSession = new StreamReader(File.Open(path, FileMode.Open)))
            {
                for (int sessionIndex = 0; sessionIndex < sessionCount; sessionIndex++)
                {
                    List<byte> bytesList = new List<byte>();

                    string line = loadSession.ReadLine();

                    // A "null" line leaves its slot null instead of holding an empty array. An
                    // empty line gives an empty array.
                    if (line != "null")
                    {
                        // Steps of three cover two hex digits plus a separator. The trailing space
                        // is never parsed: for "0A FF " (length 6) i takes 0 and 3, then stops.
                        for (int i = 0; i < line.Length; i += 3)
                        {
                            string byteString = line.Substring(i, 2);
                            bytesList.Add(Convert.ToByte(byteString, 16));
                        }

                        bytes[sessionIndex] = bytesList.ToArray();
                    }

                    // The Null Array is not converted into Data, allowing a
                    // a file with Nulls in it, so that Agent Debug Mode can be validated with them.
                    // Valid use is to simulate the device data not being complete, but transferred to
                    // Care Link, while only being so far.
                }
            }

            // Each array sits at the index of its line, so a null slot still marks its category's
            // position.
            return bytes;
        }

        /// <summary>
        /// Disabled constructor, FilePath location must be provided.
        /// </summary>
        private OBRIDEXFileDeviceAdaptor()
        {
        }

        /// <summary>
        /// Create an OBRIDEXFile Device Adaptor given the data file location.
        /// </summary>
        /// <param name="path"></param>
        public OBRIDEXFileDeviceAdaptor(string path)
        {
            // The file is not opened here. It is read again on every GetDeviceData call.
            this.dataFilePath = path;
        }

        /// <summary>
        /// Connect has been implemented.
        /// </summary>
        public void Connect()
        {
            // null function call.
        }

        /// <summary>
        /// Init has been implemented.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// Returns OBRIDEX device name for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public string GetDeviceName()
        {
            // These are fixed values because no device is attached, so every loaded file reports
            // the same name and ID.
            return "OBRIDEXFileReader";
        }

        /// <summary>
        /// Returns OBRIDEX device ID for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public string GetDeviceID()
        {
            return "OBRIDEXFileReaderDeviceID";
        }

        /// <summary>
        /// Returns OBRIDEX device date/time for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public DateTime GetDeviceDateTime()
        {
            // Uses the PC clock, so the time reflects when the file is loaded, not when it was
            // saved.
            return DateTime.Now;
        }

        /// <summary>
        /// Returns OBRIDEX device algorithm format version for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public UInt16 GetAlgorithmFormatVersion()
        {
            return 0;
        }

        /// <summary>
        /// Returns OBRIDEX device full firmware version for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public int GetFullFirmwareVersion()
        {
            return 0;
        }

        /// <summary>
        /// Returns OBRIDEX device number of records for file device adaptor (not implemented).
        /// </summary>
        /// <returns></returns>
        public int GetDeviceNumberOfRecords()
        {
            // Five is the number of arrays LoadSession returns, not the count of records inside
            // them.
            return 5;
        }

        /// <summary>
        /// Returns OBRIDEX device data, loaded by file device adaptor.
        /// </summary>
        /// <returns></returns>
        public byte[][] GetDeviceData(int AlgoV)
        {
            // algoV has no effect here. The bytes come back in whatever format they were saved in.
            return LoadSession(dataFilePath);
        }

        /// <summary>
        /// Close has been implemented.
        /// </summary>
        public void Close()
        {
            // null function call.
        }

        /// <summary>
        /// Dispose has been implemented.
        /// </summary>
        public void Dispose()
        {
            // null function call.
        }
    }
}
