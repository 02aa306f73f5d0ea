/*
 * Static helpers that choose XML register memory maps by firmware version and build the option
 * lists that register controls receive. The memory-map resources are XML text.
 * GetRegisterMemoryMapPath and GetTotalNumberOfRegisters walk the same fwFullVersion chain in the
 * same order, so the map a caller loads matches the one that was counted. The log-register maps
 * also depend on strFWVersion, compared as text against "5.12". GetRegisterControlData copies
 * lists out of RegisterControlFactory.registerFlagMapping or parses an inline attribute, returning
 * null when nothing applies or anything fails.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using CommunicationCommonLibrary.Properties;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterUtil
    {
        /// <summary>
        /// Attributes are checked in a fixed order, Collection, then CollectionRaw, then
        /// CollectionString, and only the first present one is used. A Collection named
        /// "EnableDisableCollection" yields UInt16-keyed pairs, and any other Collection name
        /// yields BitSetting-keyed pairs. The result is a new List, so callers can add or remove
        /// entries without touching the shared mapping. Any exception, such as an unknown key, a
        /// list of another type, or a node without Attributes, returns null, because
        /// colCollectionObj is only assigned once a branch finishes.
        /// </summary>
        public static object GetRegisterControlData(XmlNode xNode)
        {
            object colCollectionObj = null;

            try
            {
                if (xNode.Attributes["Collection"] != null)
                {
                    if (xNode.Attributes["Collection"].Value == "EnableDisableCollection")
                    {
                        List<KeyValuePair<UInt16, string>> colCollection = new List<KeyValuePair<UInt16, string>>();
                        List<KeyValuePair<UInt16, string>> colCollectionTmp = (List<KeyValuePair<UInt16, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["Collection"].Value];

                        for (int Idx = 0; Idx < colCollectionTmp.Count; Idx++)
                        {
                            colCollection.Add(colCollectionTmp[Idx]);
                        }
                        colCollectionObj = colCollection;
                    }
                    else
                    {
                        List<KeyValuePair<BitSetting, string>> colCollection = new List<KeyValuePair<BitSetting, string>>();
                        List<KeyValuePair<BitSetting, string>> colCollectionTmp = (List<KeyValuePair<BitSetting, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["Collection"].Value];

                        for (int Idx = 0; Idx < colCollectionTmp.Count; Idx++)
                        {
                            colCollection.Add(colCollectionTmp[Idx]);
                        }
                        colCollectionObj = colCollection;
                    }
                }
                else if (xNode.Attributes["CollectionRaw"] != null)
                {
                    List<KeyValuePair<string, string>> colCollection = new List<KeyValuePair<string, string>>();
                    // The attribute holds comma-separated "key|text" pairs, so "0|Off,1|On" gives
                    // ("0","Off") and ("1","On"). Text after a second '|' is dropped and spaces
                    // are kept. A pair without '|' throws, and the method returns null.
                    string[] strSplitedArray = xNode.Attributes["CollectionRaw"].Value.ToString().Split(',');

                    for (int Idx = 0; Idx < strSplitedArray.Length; Idx++)
                    {
                        string[] strTemp = strSplitedArray[Idx].Split('|');
                        colCollection.Add(new KeyValuePair<string, string>(strTemp[0], strTemp[1]));
                    }
                    colCollectionObj = colCollection;
                }
                else if (xNode.Attributes["CollectionString"] != null)
                {
                    List<KeyValuePair<string, string>> colCollection = new List<KeyValuePair<string, string>>();
                    List<KeyValuePair<string, string>> colCollectionTmp = (List<KeyValuePair<string, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["CollectionString"].Value];

                    for (int Idx = 0; Idx < colCollectionTmp.Count; Idx++)
                    {
                        colCollection.Add(colCollectionTmp[Idx]);
                    }
                    colCollectionObj = colCollection;
                }
                return colCollectionObj;

            }
            catch
            {
                return colCollectionObj;
            }
        }

        /// <summary>
        /// Returns the XML text of the map resource, not a file path. The branches are tried top to
        /// bottom, so 60400 falls through to RegisterMemoryMap_60207, 60350 gets RegisterMemoryMap,
        /// and 60206 ends in the last branch. Every branch but the last puts "READERREGISTER,"
        /// before the shared column list in regCSVHeaderOut.
        /// </summary>
        public static string GetRegisterMemoryMapPath(int fwFullVersion, out string regCSVHeaderOut)
        {
            string regMapPath = string.Empty;

            if (fwFullVersion >= 60401)
            {
                regMapPath = Resources.RegisterMemoryMap_60400;
                regCSVHeaderOut = "READERREGISTER,Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
            {
                regMapPath = Resources.RegisterMemoryMap;
                regCSVHeaderOut = "READERREGISTER,Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            else if (fwFullVersion >= 60207)
            {
                regMapPath = Resources.RegisterMemoryMap_60207;
                regCSVHeaderOut = "READERREGISTER,Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            else if (fwFullVersion == 60205)
            {
                regMapPath = Resources.RegisterMemoryMap_60205;
                regCSVHeaderOut = "READERREGISTER,Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            else if (fwFullVersion >= 54554 && fwFullVersion <= 54599)
            {
                regMapPath = Resources.RegisterMemoryMap_54554;
                regCSVHeaderOut = "READERREGISTER,Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            else
            {
                regMapPath = Resources.RegisterMemoryMapBeforeFw7;
                regCSVHeaderOut = "Register Address,Register Name,No. of Bytes,Raw Value,Interpreted Value";
            }
            return regMapPath;
        }

        /// <summary>
        /// Starts from a fixed 8 and adds the child-node counts of four sections of the register
        /// map and of the LogRegisters section of the log map. XmlDocument counts comment nodes
        /// among ChildNodes, so a comment inside a section adds one. A missing section makes
        /// SelectSingleNode return null, and the HasChildNodes call then throws; nothing here
        /// catches it. Example: sections of 10, 5, 7 and 3 entries and 20 log registers give 8 + 45
        /// = 53.
        /// </summary>
        public static int GetTotalNumberOfRegisters(string strFWVersion, int fwFullVersion)
        {
            int totalReg = 8;
            XmlDocument docRegister = new XmlDocument();

            XmlNode allRegNode = null;
            // Register Memory Map
            if (fwFullVersion >= 60401)
                docRegister.LoadXml(Resources.RegisterMemoryMap_60400);
            else if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                docRegister.LoadXml(Resources.RegisterMemoryMap);
            else if (fwFullVersion >= 60207)
                docRegister.LoadXml(Resources.RegisterMemoryMap_60207);
            else if (fwFullVersion == 60205)
                docRegister.LoadXml(Resources.RegisterMemoryMap_60205);
            else if (fwFullVersion >= 54554 && fwFullVersion <= 54599)
                docRegister.LoadXml(Resources.RegisterMemoryMap_54554);
            else
                docRegister.LoadXml(Resources.RegisterMemoryMapBeforeFw7);

            // The map loaded above follows the same branch order as GetRegisterMemoryMapPath, so
            // these counts belong to the map that method returns.
            allRegNode = docRegister.SelectSingleNode("MemoryMap/ProductionModeRegisters");
            if (allRegNode.HasChildNodes)
            {
                totalReg += allRegNode.ChildNodes.Count;
            }
            allRegNode = docRegister.SelectSingleNode("MemoryMap/PassThroughRegisters");
            if (allRegNode.HasChildNodes)
            {
                totalReg += allRegNode.ChildNodes.Count;
            }
            allRegNode = docRegister.SelectSingleNode("MemoryMap/PatientSettingRegisters");
            if (allRegNode.HasChildNodes)
            {
                totalReg += allRegNode.ChildNodes.Count;
            }
            allRegNode = docRegister.SelectSingleNode("MemoryMap/GlucoseAlarmAlertRegisters");
            if (allRegNode.HasChildNodes)
            {
                totalReg += allRegNode.ChildNodes.Count;
            }
            
            docRegister = null;            
            // The log map is loaded into a new document only after the four register sections have
            // been counted.
            docRegister = new System.Xml.XmlDocument();
            allRegNode = null;
            
            // string.Compare is a culture-sensitive text comparison, not a numeric one, so version
            // strings are ordered character by character against "5.12". Below "5.12" the pre-5.12
            // log map is used for every fwFullVersion; otherwise 60300 to 60399 gets the 60300 log
            // map.
            if(string.Compare(strFWVersion, "5.12") < 0)
            {
                System.Diagnostics.Debug.WriteLine("FWVersion:" + strFWVersion + " < 5.12");
                docRegister.LoadXml(Resources.LogRegisterMemoryMapBefore512);
            }    
            else
            {
                System.Diagnostics.Debug.WriteLine("FWVersion:" + strFWVersion + " >= 5.12");
                if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
                {
                    docRegister.LoadXml(Resources.LogRegisterMemoryMap60300);
                }
                else
                    docRegister.LoadXml(Resources.LogRegisterMemoryMap);
            }
            
            allRegNode = docRegister.SelectSingleNode("MemoryMap/LogRegisters");
            if (allRegNode.HasChildNodes)
            {
                totalReg += allRegNode.ChildNodes.Count;
            }
            return totalReg;
        }

        public static string GetRegisterHeaderPrefix(int fwFullVersion)
        {
            // Any value of 60207 or more passes, which already covers 70001 and above. The prefix
            // is therefore returned for exactly the versions that get "READERREGISTER," in
            // GetRegisterMemoryMapPath: 60207 and up, 60205, and 54554 to 54599. 60206 gets an
            // empty string.
            if (fwFullVersion >= 70001 || fwFullVersion >= 60207
                || fwFullVersion == 60205 || (fwFullVersion >= 54554 && fwFullVersion <= 54599))
            {
                return "READERREGISTER,";
            }
            else
                return string.Empty;
        }
        
        /// <summary>
        /// fwFullVersion 60300 to 60399 is checked first and wins whatever strFWVersion says. For
        /// other versions, a text comparison below "5.12" selects the pre-5.12 log map, and
        /// otherwise LogRegisterMemoryMap is used.
        /// </summary>
        public static string GetLogRegisterMemoryMapPath(string strFWVersion, int fwFullVersion)
        {
            string regMapPath = string.Empty;

            if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
            {
                regMapPath = Resources.LogRegisterMemoryMap60300;
            }
            else
            {
                regMapPath = Resources.LogRegisterMemoryMap;

                if (string.Compare(strFWVersion, "5.12") < 0)
                {
                    regMapPath = Resources.LogRegisterMemoryMapBefore512;
                }
            }
            return regMapPath;
        }
        /// <summary>
        /// Chooses by fwFullVersion alone: 60300 to 60399 gets the 60300 log map and every other
        /// value gets LogRegisterMemoryMap, with no pre-5.12 case.
        /// </summary>
        public static string GetLogRegisterMemoryMapPath(int fwFullVersion)
        {
            string regMapPath = string.Empty;

            if (fwFullVersion >= 60300 && fwFullVersion <= 60399)
            {
                regMapPath = Resources.LogRegisterMemoryMap60300;
            }
            else
            {
                regMapPath = Resources.LogRegisterMemoryMap;
            }
            return regMapPath;
        }
    }
}
