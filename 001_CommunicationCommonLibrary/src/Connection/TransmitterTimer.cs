/*
 * Runs one shared timeout for a transmission: StartTimer clears TimedOut and
 * Transmitter.CancelCommand and arms the timer, and the callback sets TimedOut and disarms it, so
 * callers poll TimedOut.
 */
using System.Threading;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Connection
{
    public static class TransmitterTimer
    {
        #region Class Variables
        public static bool TimedOut;
        private static TimerCallback tcb = new TimerCallback(MessageTimedOut);
        private static Timer ReceiverTimer = new Timer(new TimerCallback(MessageTimedOut), null, Timeout.Infinite, Timeout.Infinite);
        #endregion

        #region Class Methods
        private static void MessageTimedOut(object stateInfo)
        {
            TimedOut = true;
            StopTimer();
        }

        public static void StartTimer(CommandTimeout timeout = CommandTimeout.CMD_ALL)
        {
            TimedOut = false;
            // The enum value is the due time in milliseconds; the first callback cancels the
            // one-second repeat.
            ReceiverTimer.Change((int)timeout, 1000);
            Transmitter.CancelCommand = false;
        }

        public static void StopTimer()
        {
            ReceiverTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        #endregion
    }
}
