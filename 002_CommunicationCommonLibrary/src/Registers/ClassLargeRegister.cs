/*
 * Reads device registers over the shared Transmitter Port and shows or exports each value through
 * register text-box controls. The buffer start and end classes add nothing to RegisterHexTextBox
 * and take all their behaviour from it. The lowest and highest record classes let RegisterTextBox
 * do the read, then replace a Text of 65535 (0xFFFF, all sixteen bits set) with 0. For CSV export
 * they also copy the raw payload bytes out of Port.tcpMessage, so the read must come right before
 * that copy, with no other exchange on Port in between. LRSensorGlucoseDataLogLowestRecord skips
 * the base read: it issues its own flash read, parses the reply as hex and shows 16777215
 * (0xFFFFFF) as 0. Every override turns an exception into a false return, with the exception text
 * in errorMessage.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using static CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Registers
{
    #region Mathematical Model
    #region Mathematical Model Highest Record Number

    /// <summary>
    /// Decimal register control: RegisterTextBox does the read, and this class then rewrites 65535
    /// in Text as 0, both on screen and in the CSV line.
    /// </summary>
    public class LRMathematicalModelHighestRecordNumber : RegisterTextBox
    {
        #region Constructor
        public LRMathematicalModelHighestRecordNumber(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Returns true only when the base read succeeds and its Text then converts to a UInt32.
        /// The 65535 swap is made in place on Text, so the control itself displays 0 afterwards.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                // The base read fills Text and errorMessage; on failure its message is passed back
                // unchanged.
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    // Convert.ToUInt32 throws on text that is not a whole number in the UInt32
                    // range (for example an empty string, a 0x-prefixed value or a negative
                    // number). The catch below then turns a read the base called good into a false
                    // return.
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                // Replaces whatever message the base call left in errorMessage with the exception
                // text.
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds a two-column line: the raw payload bytes as 0x-prefixed hex, a comma, then the
        /// displayed value after the 65535 swap. CSV is empty if the read fails.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // Calls the base read, not this class's own ReadData, so the swap is done once,
                // further down, after the raw bytes have been copied.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Where the payload sits in messageBody depends on its width. Reads of 1, 2 or 4
                // bytes start at index 4; any other width starts at index 6. For example,
                // noOfBytes 2 takes indices 4–5 and noOfBytes 3 takes indices 6–8. If the body is
                // too short for that range, GetRange throws and the catch reports it.
                if (noOfBytes==1 || noOfBytes==2 || noOfBytes==4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
               
                // The swap comes after the hex column is written. So when Text is 65535, the first
                // column still shows the raw bytes while the second reads 0, and the control's
                // displayed Text changes as well.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                // The second column is the control's Text, so it follows whatever formatting the
                // base read gave it.
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Sensor Glucose Alert Log
    #region Sensor Glucose Alert Log Buffer Start
    /// <summary>
    /// Hex register control with no overrides; reading, display and CSV all come from
    /// RegisterHexTextBox, with paramArg passed through as given.
    /// </summary>
    public class LRSensorGlucoseAlertLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRSensorGlucoseAlertLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Sensor Glucose Alert Log Buffer End
    /// <summary>
    /// Adds nothing to RegisterHexTextBox beyond passing paramArg to its constructor.
    /// </summary>
    public class LRSensorGlucoseAlertLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRSensorGlucoseAlertLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Sensor Glucose Alert Log Lowest Record
    /// <summary>
    /// Same read-then-swap pattern as LRMathematicalModelHighestRecordNumber: the base fills Text,
    /// then 65535 becomes 0.
    /// </summary>
    public class LRSensorGlucoseAlertLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRSensorGlucoseAlertLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Succeeds only if the base read succeeds and Text converts to UInt32. A conversion
        /// exception turns an otherwise good read into false, with the exception message.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    // The comparison is on the converted number, so a Text of "065535" also
                    // becomes "0".
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// CSV holds the raw hex bytes, a comma, then the possibly swapped Text; it stays empty
        /// when the base read fails.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Offset 4 for widths 1, 2 and 4, offset 6 for every other width. A 4-byte read
                // therefore copies messageBody[4..7].
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // Done after the hex column so that column keeps the device's raw bytes even when
                // the decimal column shows 0.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Sensor Glucose Alert Log Highest Record
    /// <summary>
    /// Decimal record control; like the lowest-record class, it post-processes the base read so
    /// that 65535 reads as 0.
    /// </summary>
    public class LRSensorGlucoseAlertLogHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRSensorGlucoseAlertLogHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// The base read fills Text first; the override then only checks and possibly rewrites that
        /// Text.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    // Text that cannot be converted throws here, and the catch makes the whole
                    // call return false.
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // The raw bytes copied below are taken from Port.tcpMessage as the base read
                // leaves it, so this read must be the last exchange on Port before the copy.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Example: noOfBytes 1 copies only messageBody[4]; noOfBytes 8 copies
                // messageBody[6..13].
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // Any exception from here on, including a failed conversion, is reported through
                // errorMessage with a false return. In that case CSV keeps the hex column already
                // appended.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Error Log
    #region Error Log Buffer Start
    /// <summary>
    /// Inherits all behaviour from RegisterHexTextBox; the constructor only forwards paramArg.
    /// </summary>
    public class LRErrorLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRErrorLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Error Log Buffer End
    /// <summary>
    /// No members beyond a constructor that passes paramArg to RegisterHexTextBox.
    /// </summary>
    public class LRErrorLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRErrorLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Error Log Lowest Record
    /// <summary>
    /// Decimal record control that shows 65535 as 0 after the base read.
    /// </summary>
    public class LRErrorLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRErrorLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Returns the base result unchanged, except that Text of 65535 is rewritten to "0" and a
        /// non-numeric Text makes the call fail.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Exports raw payload hex plus the displayed value; errorMessage and CSV start empty so
        /// both are set on every path.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // The width test picks the payload start: 4 for 1-, 2- and 4-byte reads, 6
                // otherwise.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // The rewrite changes the control's Text as a side effect, so after an export the
                // screen also shows 0.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Error Log Highest Record
    /// <summary>
    /// Same pattern as the other record classes: base read, then 65535 becomes 0 in Text.
    /// </summary>
    public class LRErrorLogHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRErrorLogHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// The override keeps the base read's errorMessage when that read fails and only adds the
        /// swap on success.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // Must run immediately before the bytes are taken from Port.tcpMessage, since that
                // shared message holds the data copied below.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // Example: if the base read leaves Text as 65535, the line ends in ",0", while the
                // first column still has the raw bytes from messageBody.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Blood Glucose Data Log
    #region Blood Glucose Data Log Buffer Start
    /// <summary>
    /// Pure RegisterHexTextBox; nothing is overridden.
    /// </summary>
    public class LRBloodGlucoseDataLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRBloodGlucoseDataLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Blood Glucose Data Log Buffer End
    /// <summary>
    /// Forwards paramArg to RegisterHexTextBox and adds nothing else.
    /// </summary>
    public class LRBloodGlucoseDataLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRBloodGlucoseDataLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Blood Glucose Data Log Lowest Record
    /// <summary>
    /// Decimal record control whose displayed and exported value turns 65535 into 0.
    /// </summary>
    public class LRBloodGlucoseDataLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRBloodGlucoseDataLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Returns false on a failed base read, or on a Text that Convert.ToUInt32 rejects;
        /// otherwise true after the swap.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Two columns: hex bytes straight from messageBody, then Text after the swap.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Widths other than 1, 2 or 4 (for example 3) read from index 6 instead of index
                // 4.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";

                // Any other value, for example 65534, is left in Text untouched.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Blood Glucose Data Log Highest Record
    /// <summary>
    /// Record control using the base read plus the 65535-to-0 rewrite.
    /// </summary>
    public class LRBloodGlucoseDataLogHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRBloodGlucoseDataLogHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// The swap is applied to Text after every successful read, so the control never keeps
        /// 65535 once a read succeeds.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// The CSV line is produced by a fresh base read rather than from the control's current
        /// Text.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Copies noOfBytes bytes from index 4 or 6 of the shared message body; the width
                // decides which.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // The rewrite follows the hex copy, so the raw column is unaffected by it.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Patient Event Log
    #region Patient Event Log Buffer Start
    /// <summary>
    /// Hex register control with behaviour entirely from RegisterHexTextBox.
    /// </summary>
    public class LRPatientEventLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRPatientEventLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Patient Event Log Buffer End
    /// <summary>
    /// Constructor-only subclass of RegisterHexTextBox.
    /// </summary>
    public class LRPatientEventLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRPatientEventLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Patient Event Log Lowest Record
    /// <summary>
    /// Record control: the base read fills Text, then 65535 is shown as 0.
    /// </summary>
    public class LRPatientEventLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRPatientEventLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// True only after a good base read and a Text that converts to UInt32.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds "0x" plus the raw bytes, a comma, then the displayed value; a failed read leaves
        /// CSV empty.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // The payload offset is 4 for 1-, 2- and 4-byte reads and 6 for any other width.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Patient Event Log Highest Record
    /// <summary>
    /// Record control that applies the same 65535-to-0 rewrite after the base read.
    /// </summary>
    public class LRPatientEventLogHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRPatientEventLogHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// A conversion failure after a good read still returns false, with the exception message.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // The base read must precede the byte copy below, since both work on the shared
                // Port.tcpMessage.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // The swap happens after the hex column, so both the raw and the displayed value
                // appear in the line.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Battery Log
    #region Battery Log Buffer Start
    /// <summary>
    /// Inherits everything from RegisterHexTextBox.
    /// </summary>
    public class LRBatteryLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRBatteryLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Battery Log Buffer End
    /// <summary>
    /// Forwards paramArg; no further behaviour.
    /// </summary>
    public class LRBatteryLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRBatteryLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Battery Log Lowest Record
    /// <summary>
    /// Decimal record control; a Text of 65535 after a read becomes 0.
    /// </summary>
    public class LRBatteryLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRBatteryLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// The base read supplies Text and errorMessage; this override only checks and swaps.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Exports the raw payload hex and the displayed value, comma-separated.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // Example: noOfBytes 4 copies messageBody[4..7] into the hex column.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Battery Log Highest Record
    /// <summary>
    /// Same base-read-and-swap behaviour as the lowest-record class above.
    /// </summary>
    public class LRBatteryLogHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRBatteryLogHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Any exception, including one from the conversion, ends in a false return with the
        /// exception text.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // A failed read returns false at once with the base's message and an empty CSV.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // Text is changed in place, so the control shows 0 after an export too.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Miscellaneous Event
    #region Miscellaneous Event Buffer Start
    /// <summary>
    /// RegisterHexTextBox subclass with no members but a constructor.
    /// </summary>
    public class LRMiscellaneousEventBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRMiscellaneousEventBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Miscellaneous Event Buffer End
    /// <summary>
    /// Adds only a constructor forwarding paramArg.
    /// </summary>
    public class LRMiscellaneousEventBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRMiscellaneousEventBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Miscellaneous Event Lowest Record
    /// <summary>
    /// Record control rewriting 65535 as 0 after the base read.
    /// </summary>
    public class LRMiscellaneousEventLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRMiscellaneousEventLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// Returns the base result, except that a non-numeric Text fails and 65535 becomes "0".
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }


        /// <summary>
        /// Hex column first, then the swapped Text, separated by a comma.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                // 1-, 2- and 4-byte payloads start at index 4; others at index 6.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";

                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion

    #region Miscellaneous Event Highest Record
    /// <summary>
    /// Last of the 65535-swapping record controls; same read, swap and export steps.
    /// </summary>
    public class LRMiscellaneousEventHighestRecord : RegisterTextBox
    {
        #region Constructor
        public LRMiscellaneousEventHighestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        /// <summary>
        /// The swap is applied only when the base read succeeds.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            try
            {
                if (base.ReadData(regAddress, noOfBytes, out errorMessage))
                {
                    if (Convert.ToUInt32(Text) == 65535) Text = "0";
                    return true;
                }
                else return false;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV, out string errorMessage)
        {
            errorMessage = "";
            CSV = "";

            try
            {
                // The raw bytes below come from the message this read leaves in Port.tcpMessage,
                // so nothing else may use Port in between.
                if (!base.ReadData(regAddress, noOfBytes, out errorMessage)) return false;

                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                // When Text is 65535, the decimal column becomes 0 while the hex column keeps the
                // raw bytes.
                if (Convert.ToUInt32(Text) == 65535)
                    Text = "0";
                CSV += Text;

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
    #endregion
    #endregion

    #region Sensor Glucose Data Log (Large Flash)

    #region Sensor Glucose Data Log Buffer Start
    /// <summary>
    /// Hex register control with all behaviour from RegisterHexTextBox.
    /// </summary>
    public class LRSensorGlucoseDataLogBufferStart : RegisterHexTextBox
    {
        #region Constructor
        public LRSensorGlucoseDataLogBufferStart(object paramArg)
            : base(paramArg) 
        {
        }
        #endregion
    }
    #endregion

    #region Sensor Glucose Data Log Buffer End
    /// <summary>
    /// Only forwards paramArg to RegisterHexTextBox.
    /// </summary>
    public class LRSensorGlucoseDataLogBufferEnd : RegisterHexTextBox
    {
        #region Constructor
        public LRSensorGlucoseDataLogBufferEnd(object paramArg) : base(paramArg) 
        {  
        }
        #endregion
    }
    #endregion

    #region Sensor Glucose Data Log Lowest Record
    /// <summary>
    /// Unlike the other record classes, reads flash memory itself instead of calling
    /// RegisterTextBox.ReadData. Its all-ones value is the 24-bit 16777215 (0xFFFFFF), not 65535.
    /// </summary>
    public class LRSensorGlucoseDataLogLowestRecord : RegisterTextBox
    {
        #region Constructor
        public LRSensorGlucoseDataLogLowestRecord(object paramArg) : base(paramArg) 
        {  
        }
        #endregion

        #region Read data
        /// <summary>
        /// Issues a flash read and decodes the reply as hex. The decimal string goes to ShowData,
        /// whose result becomes the return value. Any status other than OK returns false with the
        /// reader error message.
        /// </summary>
        public override bool ReadData(string regAddress, int noOfBytes, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                ResponseStatus status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes,
                        CommandTimeout.CMD_ALL);

                if (status == ResponseStatus.OK)
                {
                    uint UIntRegValue;
                    // The response is built from a new TCPMessage made from Port.tcpMessage, the
                    // shared message the read above works on, so no other exchange may run on Port
                    // between the two lines.
                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));

                    // Any 0x in the BytesToString output is removed before parsing as hex. If
                    // parsing fails, TryParse leaves UIntRegValue at 0, and that 0 is what gets
                    // shown.
                    Boolean Success = uint.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""),
                        System.Globalization.NumberStyles.HexNumber, null, out UIntRegValue);

                    // Example: a reply whose hex string is FFFFFF parses to 16777215 and is shown
                    // as 0; FFFFFE parses to 16777214 and is shown unchanged.
                    if (UIntRegValue == 16777215)
                    {
                        UIntRegValue = 0;
                    }

                    // ShowData receives the decimal string, noOfBytes and a true flag; its
                    // errorMessage is passed back as is.
                    if (!ShowData(UIntRegValue.ToString(), noOfBytes, out errorMessage, true))
                        return false;
                    else
                        return true;
                }
                else
                {
                    // Turns the non-OK status into the reader error text.
                    errorMessage = Helper.GetReaderErrorMessage(status, false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
        #endregion;

        #region Get CSV File from Tx
        /// <summary>
        /// Same flash read and decoding as ReadData, but it also builds the CSV line itself: raw
        /// payload hex, a comma, then Text as ShowData leaves it.
        /// </summary>
        public override bool GetCSVLine(string regAddress, int noOfBytes, out string CSV,out string errorMessage)
        {
            // Starts at ERROR, so the status is non-OK until the read assigns it.
            ResponseStatus status = ResponseStatus.ERROR;
            errorMessage = "";
            CSV = "";

            try
            {
                status = QuickCommands.ReadFlashRegisterMemory(regAddress, noOfBytes, CommandTimeout.CMD_ALL);

                // The hex column is taken from Port.tcpMessage before status is checked, using the
                // same offsets as the other classes (4 for 1, 2 or 4 bytes, 6 otherwise). When
                // status is not OK, the method returns false and CSV keeps only this column.
                if (noOfBytes == 1 || noOfBytes == 2 || noOfBytes == 4)
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(4, noOfBytes).ToArray()) + ",";
                else
                    CSV += "0x" + Helper.BytesToString(Port.tcpMessage.messageBody.GetRange(6, noOfBytes).ToArray()) + ",";
                
                if (status == ResponseStatus.OK)
                {
                    uint lLastRecord = 0;

                    ReadNByteSerialFlashRegisterResponse response = new ReadNByteSerialFlashRegisterResponse(new CommunicationCommonLibrary.Connection.TCPMessage(Port.tcpMessage));

                    Boolean Success = uint.TryParse(Helper.BytesToString(response.RegValue).Replace("0x", ""),
                        System.Globalization.NumberStyles.HexNumber, null, out lLastRecord);

                    // Only the decoded value is zeroed; the hex column already written keeps the
                    // raw bytes.
                    if (lLastRecord == 16777215)
                    {
                        lLastRecord = 0;
                    }

                    // On a ShowData failure, returns false with CSV still holding the hex column.
                    if (!ShowData(lLastRecord.ToString(), noOfBytes, out errorMessage, true))
                        return false;

                    // Appends Text, not lLastRecord, so the second column is whatever ShowData
                    // left on display.
                    CSV += Text;

                    return true;
                }
                else
                {
                    // Reached on a non-OK status after the hex column was already appended.
                    errorMessage = Helper.GetReaderErrorMessage(status, false);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }
        #endregion

    }
    #endregion
    #endregion
}
