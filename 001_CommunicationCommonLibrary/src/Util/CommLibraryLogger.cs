/*
 * Writes timestamped, single-line entries to day-stamped text files under one fixed folder. There
 * are two families of methods: DebugDump overloads, which write only when the DebugLevel setting
 * is 1, and ErrorDump overloads, which always write. Each call follows the same steps. It ensures
 * the folder exists, creates the day's file with a header if it is new, and records its caller and
 * that caller's caller from the stack. It then appends one entry and closes the file. No state is
 * kept between calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using CommunicationCommonLibrary.Properties;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Every member is static. Each call opens, writes and closes the day's file itself, so callers
    /// need no setup and no disposal.
    /// </summary>
    public class CommLibraryLogger
    {
        /// <summary>
        /// Root folder for both the debug and error logs. Each dump method creates it on demand
        /// before building that day's file name.
        /// </summary>
        public const string errorPath = "C:\\TransmitterCommLibrary\\DebugErrorLogs";

        /// <summary>
        /// Writes the caller trail, the message and the bytes as formatted by
        /// Helper.FormatBytesToString. It does nothing unless Settings.Default.DebugLevel is
        /// exactly 1, so a level of 0 or 2 both silence it.
        /// </summary>
        public static void DebugDump(byte[] messageBytes, string message = "")
        {
            if (Settings.Default.DebugLevel != 1) return;
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);

            // The name carries the local date as MMddyyyy, so entries roll into a new file at
            // local midnight and each day has its own file.
            var logPath = errorPath + "\\CommLibrary_DebugLog_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
            StreamWriter file = null;
            var callInfo = string.Empty;
            // The trace is captured inside the dump method. Frame 0 is this method, frame 1 is its
            // caller and frame 2 is the caller's caller.
            var trace = new StackTrace();

            // Any exception from opening or writing the file is caught at the end and discarded,
            // so a failed log write does not reach the caller.
            try
            {
                // The header goes in only when the day's file is new. Its writer is closed before
                // AppendText reopens the file, so only one writer holds the file at a time.
                if (!File.Exists(logPath))
                {
                    file = File.CreateText(logPath);
                    file.WriteLine("Debug Log for Communication Library");
                    file.WriteLine("____________________________________________________________");
                    file.WriteLine(string.Empty);
                    file.Flush();
                    file.Close();
                }

                try
                {
                    // Frame 1 contributes "Method:Type:". If this step throws, for example on a
                    // null ReflectedType, callInfo stays empty and the entry is still written.
                    callInfo = trace.GetFrame(1).GetMethod().Name + ":" +
                               trace.GetFrame(1).GetMethod().ReflectedType.Name +
                               ":";
                }
                catch (Exception)
                {
                }

                try
                {
                    // Frame 2 is appended as "Method:Type". When the stack has no second caller,
                    // GetFrame returns null, the call throws, and callInfo keeps only the frame 1
                    // part.
                    callInfo = callInfo + trace.GetFrame(2).GetMethod().Name + ":" +
                               trace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception)
                {
                }

                file = File.AppendText(logPath);
                var sMessage = Helper.FormatBytesToString(messageBytes);
                // Entry layout is timestamp, callInfo, message and formatted bytes, joined by "|
                // ". DateTime.Now is rendered with the current culture's format.
                file.WriteLine(DateTime.Now + "| " + callInfo + "| " + message + "| " + sMessage);
                file.Flush();
                file.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same steps as the byte overload, minus the payload field, so the line ends after the
        /// message.
        /// </summary>
        public static void DebugDump(string message = "")
        {
            if (Settings.Default.DebugLevel != 1) return;
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);

            var logPath = errorPath + "\\CommLibrary_DebugLog_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
            StreamWriter file = null;
            var callInfo = string.Empty;
            var trace = new StackTrace();

            try
            {
                if (!File.Exists(logPath))
                {
                    file = File.CreateText(logPath);
                    file.WriteLine("Debug Log for Communication Library");
                    file.WriteLine("____________________________________________________________");
                    file.WriteLine(string.Empty);
                    file.Flush();
                    file.Close();
                }

                try
                {
                    callInfo = trace.GetFrame(1).GetMethod().Name + ":" +
                               trace.GetFrame(1).GetMethod().ReflectedType.Name +
                               ":";
                }
                catch (Exception)
                {
                }

                try
                {
                    callInfo = callInfo + trace.GetFrame(2).GetMethod().Name + ":" +
                               trace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception)
                {
                }

                file = File.AppendText(logPath);
                file.WriteLine(DateTime.Now + "| " + callInfo + "| " + message);
                file.Flush();
                file.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Debug entry for an exception. It is gated by the same DebugLevel check and goes to the
        /// same debug file as the other DebugDump overloads.
        /// </summary>
        public static void DebugDump(Exception ex, string message = "")
        {
            if (Settings.Default.DebugLevel != 1) return;
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);

            var logPath = errorPath + "\\CommLibrary_DebugLog_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
            StreamWriter file = null;
            var callInfo = string.Empty;
            var trace = new StackTrace();

            try
            {
                if (!File.Exists(logPath))
                {
                    file = File.CreateText(logPath);
                    file.WriteLine("Debug Log for Communication Library");
                    file.WriteLine("____________________________________________________________");
                    file.WriteLine(string.Empty);
                    file.Flush();
                    file.Close();
                }

                try
                {
                    callInfo = trace.GetFrame(1).GetMethod().Name + ":" +
                               trace.GetFrame(1).GetMethod().ReflectedType.Name +
                               ":";
                }
                catch (Exception)
                {
                }

                try
                {
                    callInfo = callInfo + trace.GetFrame(2).GetMethod().Name + ":" +
                               trace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception)
                {
                }

                file = File.AppendText(logPath);
                // The exception is concatenated through its ToString, which includes type, message
                // and stack trace, so one entry can span several physical lines.
                file.WriteLine(DateTime.Now + "| " + callInfo + "| " + message + "| " + ex);
                file.Flush();
                file.Close();
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// Unlike DebugDump, there is no DebugLevel check, so errors are always written. They go to
        /// a separate CommLibrary_ErrorLog_ file for the day, which gets its own header.
        /// </summary>
        public static void ErrorDump(Exception ex, string message = "")
        {
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);

            var logPath = errorPath + "\\CommLibrary_ErrorLog_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
            StreamWriter file = null;
            var callInfo = string.Empty;
            var trace = new StackTrace();

            try
            {
                if (!File.Exists(logPath))
                {
                    file = File.CreateText(logPath);
                    file.WriteLine("Error Log for Communication Library");
                    file.WriteLine("____________________________________________________________");
                    file.WriteLine(string.Empty);
                    file.Flush();
                    file.Close();
                }

                try
                {
                    callInfo = trace.GetFrame(1).GetMethod().Name + ":" +
                               trace.GetFrame(1).GetMethod().ReflectedType.Name +
                               ":";
                }
                catch (Exception)
                {
                }

                try
                {
                    callInfo = callInfo + trace.GetFrame(2).GetMethod().Name + ":" +
                               trace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception)
                {
                }

                file = File.AppendText(logPath);
                // Same layout as the debug exception entry, and it can likewise run over several
                // lines because of the exception's stack trace.
                file.WriteLine(DateTime.Now + "| " + callInfo + "| " + message + "| " + ex);
                file.Flush();
                file.Close();
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// Message-only error entry, with the same steps and layout as the exception overload but
        /// without the trailing field.
        /// </summary>
        public static void ErrorDump(string message = "")
        {
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);

            var logPath = errorPath + "\\CommLibrary_ErrorLog_" + DateTime.Today.ToString("MMddyyyy") + ".txt";
            StreamWriter file = null;
            var callInfo = string.Empty;
            var trace = new StackTrace();

            try
            {
                if (!File.Exists(logPath))
                {
                    file = File.CreateText(logPath);
                    file.WriteLine("Error Log for Communication Library");
                    file.WriteLine("____________________________________________________________");
                    file.WriteLine(string.Empty);
                    file.Flush();
                    file.Close();
                }

                try
                {
                    callInfo = trace.GetFrame(1).GetMethod().Name + ":" +
                               trace.GetFrame(1).GetMethod().ReflectedType.Name +
                               ":";
                }
                catch (Exception)
                {
                }

                try
                {
                    callInfo = callInfo + trace.GetFrame(2).GetMethod().Name + ":" +
                               trace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception)
                {
                }

                file = File.AppendText(logPath);
                file.WriteLine(DateTime.Now + "| " + callInfo + "| " + message);
                file.Flush();
                file.Close();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
