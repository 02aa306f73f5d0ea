/*
 * Uses the firmware version register logic for a second register: every read, write, display and
 * CSV method comes unchanged from PMRTransmitterFirmwareVersion.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterFirmwareVersionExtension : PMRTransmitterFirmwareVersion
    {
        public PMRTransmitterFirmwareVersionExtension(Object paramArg)
            : base(paramArg)
        {            
        }
    }
}
