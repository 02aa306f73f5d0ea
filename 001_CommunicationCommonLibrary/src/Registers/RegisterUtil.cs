/*
 * Turns the collection attributes of a register's XML node into a list of key/value pairs for a
 * control to show. The node either names a shared list in
 * RegisterControlFactory.registerFlagMapping, which is copied, or spells the pairs out inline,
 * which are parsed. Any exception during this makes the method return null instead of reaching the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary;
using System.Resources;

namespace CommunicationCommonLibrary.Registers
{
    public class RegisterUtil  
    {
          /// <summary>
          /// Attributes are checked in a fixed order: Collection, then CollectionRaw, then
          /// CollectionString. Only the first one present is used, and a node with none of them
          /// returns null. The result is typed object, so the caller must cast it back to the list
          /// type that the chosen branch builds.
          /// </summary>
          public static Object GetRegisterControlData(XmlNode xNode)
         {
             object myObject = null;
            try
            {
                if (xNode.Attributes["Collection"] != null)
                {
                    // The EnableDisableCollection key maps to a list keyed by ushort. Every other
                    // Collection key is cast as a list keyed by BitSetting, so a mapping of any
                    // other shape fails the cast and ends in null.
                    if (xNode.Attributes["Collection"].Value == "EnableDisableCollection")
                    {
                        List<KeyValuePair<ushort, string>> retAray = new List<KeyValuePair<ushort, string>>();
                        List<KeyValuePair<ushort, string>> objAry = (List<KeyValuePair<ushort, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["Collection"].Value];
                        // Copying the shared list into a new one lets the caller add or remove
                        // entries without changing the mapping that other controls read.
                        for (int loopIndex = 0; loopIndex < objAry.Count; loopIndex++)
                        {
                            retAray.Add(objAry[loopIndex]);
                        }
                        myObject = (object)retAray;
                    }
                    else
                    {
                        List<KeyValuePair<CommunicationCommonLibrary.Util.BitSetting, string>> retAray = new List<KeyValuePair<CommunicationCommonLibrary.Util.BitSetting, string>>();
                        List<KeyValuePair<CommunicationCommonLibrary.Util.BitSetting, string>> objAry = (List<KeyValuePair<CommunicationCommonLibrary.Util.BitSetting, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["Collection"].Value];
                        for (int loopIndex = 0; loopIndex < objAry.Count; loopIndex++)
                        {
                            retAray.Add(objAry[loopIndex]);
                        }
                        myObject = (object)retAray;
                    }

                }
                else if (xNode.Attributes["CollectionRaw"] != null)
                {
                    List<KeyValuePair<string, string>> retAray = new List<KeyValuePair<string, string>>();
                    // CollectionRaw holds comma-separated key|value pairs, e.g. "0|Off,1|On" gives
                    // ("0","Off") and ("1","On"). Spaces are not trimmed, so "0|Off, 1|On" gives
                    // the key " 1". An entry with no '|' throws on values[1], and the whole call
                    // returns null.
                    foreach (string item in (xNode.Attributes["CollectionRaw"].Value.ToString()).Split(',')) { string[] values = item.Split('|'); retAray.Add(new KeyValuePair<string, string>(values[0], values[1])); }
                    myObject = (object)retAray;
                }
                else if (xNode.Attributes["CollectionString"] != null)
                {
                    List<KeyValuePair<string, string>> retAray = new List<KeyValuePair<string, string>>();
                    List<KeyValuePair<string, string>> objAry = (List<KeyValuePair<string, string>>)RegisterControlFactory.registerFlagMapping[xNode.Attributes["CollectionString"].Value];
                    for (int loopIndex = 0; loopIndex < objAry.Count; loopIndex++)
                    {
                        retAray.Add(objAry[loopIndex]);
                    }
                    myObject = (object)retAray;
                }
                return myObject;
            }
             catch
            {
                // A missing attribute collection, a missing or mistyped mapping entry and
                // malformed raw text all land here. myObject is still null at that point, because
                // each branch assigns it only as its last step.
                return myObject;
            }
         }  
    }
}
