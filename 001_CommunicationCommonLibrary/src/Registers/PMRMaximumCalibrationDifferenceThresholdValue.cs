/*
 * Edits this register in a RegisterTextBox; the class adds no members, so all behaviour comes from
 * the base.
 */
using System;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMaximumCalibrationDifferenceThresholdValue : RegisterTextBox
    {
        public PMRMaximumCalibrationDifferenceThresholdValue(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
