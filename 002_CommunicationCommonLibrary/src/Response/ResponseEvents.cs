using System;

using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    #region Delegate Declaration

    /// <summary>
    /// This delegate is used in sending data to reader.
    /// </summary>
    /// <param name="argReaderMessageReceived">ReaderResponseEventArgs</param>
    public delegate void TCPMessageEventHandler(ReaderResponseEventArgs argReaderMessageReceived);

    #endregion

    /// <summary>
    /// Process-wide event hub; handlers are static, so they stay attached until removed and every
    /// subscriber sees every reply.
    /// </summary>
    public static class ResponseEvents
    {
        #region Events

        /// <summary>
        /// User subscribed to this event
        /// </summary>
        public static Boolean SubscribedToEvent = false;

        /// <summary>
        /// Send response to the user
        /// </summary>
        public static event TCPMessageEventHandler TCPMessage_ResponseReceived = null;

        #endregion

        #region Methods

        /// <summary>
        /// This method is for receivers to raise events.
        /// </summary>
        /// <param name="argSuccess"></param>
        public static void RaiseTCPMessageReceivedEvent(ReaderResponseEventArgs argSuccess)
        {
            // Without subscribers the event is null, and raising it would throw
            // NullReferenceException.
            if (TCPMessage_ResponseReceived != null)
            {
                // Handlers run synchronously on the caller's thread, so a slow or throwing handler
                // blocks or breaks the receiver.
                TCPMessage_ResponseReceived(argSuccess);
            }
        }

        #endregion
    }
}
