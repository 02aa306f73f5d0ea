/*
 * Finds serial ports whose device caption contains "STM" by querying WMI's Win32_PnPEntity class
 * on the local machine, and appends them to Ports. GetAllSerialPorts chooses between two query
 * helpers. One returns the name and caption and logs its errors. The other also reads the
 * PNPDeviceID and lets errors reach the caller. Both helpers keep only captions containing "(COM",
 * and take the port name from the last "(COM" onward with the parentheses stripped. Ports is
 * created once in the constructor and never cleared, so each call to GetAllSerialPorts adds to
 * what earlier calls found.
 */
namespace CommunicationCommonLibrary.Util
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Management;

    #endregion
    public class ST32PortScanner
    {
        /// <summary>
        /// Gets or sets the ports.
        /// </summary>
        /// <value>
        /// The ports.
        /// </value>
        public List<COMPortInfo> Ports { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ST32PortScanner"/> class.
        /// </summary>
        public ST32PortScanner()
        {
            this.Ports = new List<COMPortInfo>();
        }

        /// <summary>
        /// Gets all serial ports. 
        /// </summary>
        public void GetAllSerialPorts(bool getMorePortInfo = false)
        {
            // The same text drives both the WQL LIKE filter and the later Contains check. Contains
            // is an ordinal, case-sensitive match.
            string like = "STM";

            if (getMorePortInfo)
            {
                // Exceptions from the extended query are not caught here. They reach the caller,
                // and this call adds nothing to Ports.
                foreach (var item in this.GetCOMPortsInfoEx(like))
                {
                    if (item.Description.Contains(like))
                    {
                        Ports.Add(item);
                    }
                }
            }
            else
            {
                foreach (var item in this.GetCOMPortsInfo(like))
                {
                    if (item.Description.Contains(like))
                    {
                        Ports.Add(item);
                    }
                }
            }

        }

        /// <summary>
        /// Gets COM ports info.
        /// </summary>
        /// <param name="like">The like.</param>
        /// <returns>List of COMPortInfo</returns>
        private List<COMPortInfo> GetCOMPortsInfo(string like)
        {
            List<COMPortInfo> comPortInfoList = new List<COMPortInfo>();
            try
            {
                ManagementScope connectionScope = new ManagementScope();
                // The % wildcards on both sides match the text anywhere in the caption.
                SelectQuery serialQuery = new SelectQuery("SELECT Caption FROM Win32_PnPEntity WHERE Caption like \"%" + like + "%\"");

                // The scope points at the root\CIMV2 namespace of the machine the code runs on.
                connectionScope.Path = new ManagementPath(@"\\" + Environment.MachineName + @"\root\CIMV2");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(connectionScope, serialQuery);

                ManagementObjectCollection ports = searcher.Get();

                foreach (ManagementObject item in ports)
                {
                    object val = item.Properties["Caption"].Value;

                    if (val == null)
                        continue;

                    string capt = val.ToString();

                    if (capt.Contains("(COM"))
                    {
                        COMPortInfo comPortInfo = new COMPortInfo();
                        // For example, the caption "USB Serial Device (COM7)" gives the substring
                        // "(COM7)", which becomes "COM7".
                        comPortInfo.Name = capt.Substring(capt.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                        comPortInfo.Description = capt;

                        comPortInfoList.Add(comPortInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // A WMI failure is logged, and the ports gathered before it are still returned,
                // possibly none.
                CommLibraryLogger.ErrorDump(ex);
            }
            return comPortInfoList;
        }

        /// <summary>
        /// Gets COM Ports Name and Description and PNPID.
        /// </summary>
        /// <param name="like">The like.</param>
        /// <returns></returns>
        private List<COMPortInfo> GetCOMPortsInfoEx(string like)
        {
            List<COMPortInfo> comPortInfoList = new List<COMPortInfo>();
            ManagementScope connectionScope = new ManagementScope();
            SelectQuery serialQuery = new SelectQuery("SELECT Caption,PNPDeviceID FROM Win32_PnPEntity WHERE Caption like \"%" + like + "%\"");

            connectionScope.Path = new ManagementPath(@"\\" + Environment.MachineName + @"\root\CIMV2");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(connectionScope, serialQuery);

            ManagementObjectCollection ports = searcher.Get();

            foreach (ManagementObject item in ports)
            {
                object val = item.Properties["Caption"].Value;

                if (val == null)
                    continue;

                string capt = val.ToString();

                if (capt.Contains("(COM"))
                {
                    COMPortInfo comPortInfo = new COMPortInfo();
                    comPortInfo.Name = capt.Substring(capt.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                    comPortInfo.Description = capt;
                    // This method has no try/catch, so a failing query or property read here
                    // propagates through GetAllSerialPorts to its caller.
                    comPortInfo.PNPDeviceID = item["PNPDeviceID"].ToString();
                    comPortInfoList.Add(comPortInfo);
                }
            }
            return comPortInfoList;
        }
    }
}
