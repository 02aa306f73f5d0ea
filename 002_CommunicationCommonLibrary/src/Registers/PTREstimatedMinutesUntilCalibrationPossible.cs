/*
 * Text box register control with no overrides, so reading, showing and writing all follow
 * RegisterTextBox; the constructor forwards its argument to the base.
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
    public class PTREstimatedMinutesUntilCalibrationPossible : RegisterTextBox
    {        
        public PTREstimatedMinutesUntilCalibrationPossible(Object paramArg)
            : base(paramArg)
        {
        }        
    }
}
