/*
 * Appends timestamped lines to one debug log file and one error log file per day, both in the
 * folder named by AppGlobals.sDebugErrorLogPath. The two DebugDump overloads write only when
 * Settings.Default.DebugLevel is 1; the two ErrorDump overloads always write. Each call creates
 * the folder if needed and writes a header when the day's file does not exist yet. It then names
 * the calling method and that method's caller from the stack trace, and opens, appends to, flushes
 * and closes the file. Failures after the folder step are caught and dropped, so a failed write
 * loses the line without reaching the caller.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Renvozo.Turin.Agent.Properties;

namespace Renvozo.Turin.Agent.Utility
{
    public class DMSLogger
    {
        //For Debug Log, if we do want fully simple log file path name then sending a string to this function
        public static void DebugDump(string message = "")
        {
            //1- Debug
            //2- Simple
            if (Settings.Default.DebugLevel != 1) return;

            // Folder creation sits outside the try, so an exception from Directory.Exists or
            // CreateDirectory reaches the caller.
            if (!Directory.Exists(AppGlobals.sDebugErrorLogPath))
                Directory.CreateDirectory(AppGlobals.sDebugErrorLogPath);

            // The MMddyyyy stamp starts a new file each local day. Because the month comes first,
            // a folder listing sorts these files by month before year.
            string logDate = DateTime.Today.ToString("MMddyyyy");
            string logFilePathName = AppGlobals.sDebugErrorLogPath + "\\DMS_Agent_DebugLog_" + logDate + ".txt";
            StreamWriter errDumpWriter = null;
            String errMethodName = "";
            StackTrace stackTrace = new StackTrace();

            try
            {
                // The header is written only when the day's file is missing, and that writer is
                // closed before the append below reopens the file.
                if (!File.Exists(logFilePathName))
                {
                    errDumpWriter = File.CreateText(logFilePathName);
                    errDumpWriter.WriteLine("Debug Log for DMS Agent");
                    errDumpWriter.WriteLine("____________________________________________________________");
                    errDumpWriter.WriteLine("");
                    errDumpWriter.Flush();
                    errDumpWriter.Close();
                }
                try
                {
                    // Frame 0 is this method, so frame 1 is its caller and frame 2 is that
                    // caller's caller. Each frame adds "Method:Type". A missing frame or declaring
                    // type throws inside its own try, which leaves only the text built so far.
                    errMethodName = stackTrace.GetFrame(1).GetMethod().Name + ":" + stackTrace.GetFrame(1).GetMethod().ReflectedType.Name + ":";
                }
                catch (Exception) { }
                try
                {
                    errMethodName += stackTrace.GetFrame(2).GetMethod().Name + ":" + stackTrace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception) { }

                // Each line holds the local time in the current thread's culture, the caller text
                // and the message, joined by "| ". The file is reopened and closed on every call,
                // so no handle is held between calls.
                errDumpWriter = File.AppendText(logFilePathName);
                errDumpWriter.WriteLine(DateTime.Now.ToString() + "| " + errMethodName + "| " + message);
                errDumpWriter.Flush();
                errDumpWriter.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Follows the same steps as the message-only overload and adds the exception text as a
        /// final field.
        /// </summary>
        public static void DebugDump(Exception ex, string message = "")
        {
            //1- Debug
            //2- Simple
            if (Settings.Default.DebugLevel != 1) return;

            if (!Directory.Exists(AppGlobals.sDebugErrorLogPath))
                Directory.CreateDirectory(AppGlobals.sDebugErrorLogPath);

            string logDate = DateTime.Today.ToString("MMddyyyy");
            string logFilePathName = AppGlobals.sDebugErrorLogPath + "\\DMS_Agent_DebugLog_" + logDate + ".txt";
            StreamWriter errDumpWriter = null;
            String errMethodName = "";
            StackTrace stackTrace = new StackTrace();

            try
            {
                if (!File.Exists(logFilePathName))
                {
                    errDumpWriter = File.CreateText(logFilePathName);
                    errDumpWriter.WriteLine("Debug Log for DMS Agent");
                    errDumpWriter.WriteLine("____________________________________________________________");
                    errDumpWriter.WriteLine("");
                    errDumpWriter.Flush();
                    errDumpWriter.Close();
                }
                try
                {
                    errMethodName = stackTrace.GetFrame(1).GetMethod().Name + ":" + stackTrace.GetFrame(1).GetMethod().ReflectedType.Name + ":";
                }
                catch (Exception) { }
                try
                {
                    errMethodName += stackTrace.GetFrame(2).GetMethod().Name + ":" + stackTrace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception) { }

                errDumpWriter = File.AppendText(logFilePathName);
                // A null ex throws here inside the try, so the line is dropped even though the
                // header may already have been written.
                errDumpWriter.WriteLine(DateTime.Now.ToString() + "| " + errMethodName + "| " + message + "| " + ex.Message);
                errDumpWriter.Flush();
                errDumpWriter.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Unlike DebugDump, this overload has no DebugLevel check, so errors are logged at every
        /// level.
        /// </summary>
        public static void ErrorDump(Exception ex, string message = "")
        {
            if (!Directory.Exists(AppGlobals.sDebugErrorLogPath))
                Directory.CreateDirectory(AppGlobals.sDebugErrorLogPath);

            string logDate = DateTime.Today.ToString("MMddyyyy");
            // Error lines go to a separate DMS_Agent_ErrorLog_ file, using the same folder and
            // daily naming as the debug log.
            string logFilePathName = AppGlobals.sDebugErrorLogPath + "\\DMS_Agent_ErrorLog_" + logDate + ".txt";
            StreamWriter errDumpWriter = null;
            String errMethodName = "";
            StackTrace stackTrace = new StackTrace();

            try
            {
                if (!File.Exists(logFilePathName))
                {
                    errDumpWriter = File.CreateText(logFilePathName);
                    errDumpWriter.WriteLine("Error Log for DMS Agent");
                    errDumpWriter.WriteLine("____________________________________________________________");
                    errDumpWriter.WriteLine("");
                    errDumpWriter.Flush();
                    errDumpWriter.Close();
                }
                try
                {
                    errMethodName = stackTrace.GetFrame(1).GetMethod().Name + ":" + stackTrace.GetFrame(1).GetMethod().ReflectedType.Name + ":";
                }
                catch (Exception) { }
                try
                {
                    errMethodName += stackTrace.GetFrame(2).GetMethod().Name + ":" + stackTrace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception) { }

                errDumpWriter = File.AppendText(logFilePathName);
                errDumpWriter.WriteLine(DateTime.Now.ToString() + "| " + errMethodName + "| " + message + "| " + ex.Message);
                errDumpWriter.Flush();
                errDumpWriter.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Message-only form of the error log, with the same file and line layout as the overload
        /// above but without the exception field.
        /// </summary>
        public static void ErrorDump(string message = "")
        {
            if (!Directory.Exists(AppGlobals.sDebugErrorLogPath))
                Directory.CreateDirectory(AppGlobals.sDebugErrorLogPath);

            string logDate = DateTime.Today.ToString("MMddyyyy");
            string logFilePathName = AppGlobals.sDebugErrorLogPath + "\\DMS_Agent_ErrorLog_" + logDate + ".txt";
            StreamWriter errDumpWriter = null;
            String errMethodName = "";
            StackTrace stackTrace = new StackTrace();

            try
            {
                if (!File.Exists(logFilePathName))
                {
                    errDumpWriter = File.CreateText(logFilePathName);
                    errDumpWriter.WriteLine("Error Log for DMS Agent");
                    errDumpWriter.WriteLine("____________________________________________________________");
                    errDumpWriter.WriteLine("");
                    errDumpWriter.Flush();
                    errDumpWriter.Close();
                }
                try
                {
                    errMethodName = stackTrace.GetFrame(1).GetMethod().Name + ":" + stackTrace.GetFrame(1).GetMethod().ReflectedType.Name + ":";
                }
                catch (Exception) { }
                try
                {
                    errMethodName += stackTrace.GetFrame(2).GetMethod().Name + ":" + stackTrace.GetFrame(2).GetMethod().ReflectedType.Name;
                }
                catch (Exception) { }

                errDumpWriter = File.AppendText(logFilePathName);
                errDumpWriter.WriteLine(DateTime.Now.ToString() + "| " + errMethodName + "| " + message);
                errDumpWriter.Flush();
                errDumpWriter.Close();
            }
            catch (Exception) { }
        }
    }
}
