/*
 * Date-time register control that adds no members to RegisterDateTime; the constructor forwards
 * its argument and has an empty body.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRNextCalibrationDateTime : RegisterDateTime
    {                
        public PTRNextCalibrationDateTime(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
