/*
 * Publishes received replies through one static event. Code that receives a message builds a
 * ReaderResponseEventArgs and passes it to RaiseTCPMessageReceivedEvent, which invokes the
 * subscribed handlers. The args carry the message and a status, plus an error code taken from body
 * byte 1 when the body has at least two bytes.
 */
using System;
using System.Collections.Generic;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public static class ResponseEvents
    {
        public static bool SubscribedToEvent = false;

        public static event TCPMessageEventHandler TCPMessage_ResponseReceived;
        
        /// <summary>
        /// With no subscribers the call does nothing; otherwise the handlers run synchronously on
        /// the caller's thread.
        /// </summary>
        public static void RaiseTCPMessageReceivedEvent(ReaderResponseEventArgs argSuccess)
        {
            
            //Publish the event
            // Safely raise the event for all subscribers
            if (TCPMessage_ResponseReceived != null)
                TCPMessage_ResponseReceived(argSuccess);
        }
    }
       

    public class ReaderResponseEventArgs : EventArgs
    {
        //This class is passed to any event subscribers

        public TCPMessage tcpMessage;
        public IResponse responseObject;
        public CommandErrorCode ErrorNo;
        public List<TCPMessage> tcpMessageCollection;
        public ResponseStatus respStatus;        

        /// <summary>
        /// This constructor sets only the status; ErrorNo stays at its default value.
        /// </summary>
        public ReaderResponseEventArgs(ResponseStatus pRespStatus)
        {
            tcpMessage         = null;
            responseObject     = null;
            tcpMessageCollection = null;
            respStatus = pRespStatus;
            
        }


        public ReaderResponseEventArgs( TCPMessage paramTcpMessage, ResponseStatus pRespStatus)
        {
            try
            {
                //this doesn't throw error here because it might be 130 response.. we want command type returned successfully.
                tcpMessage = paramTcpMessage;
                responseObject = null;
                tcpMessageCollection = null;
                respStatus = pRespStatus;

                // A body shorter than two bytes leaves ErrorNo at its default; when byte 1 is 5,
                // ErrorNo becomes the CommandErrorCode with value 5.
                if (paramTcpMessage.messageBody.Count >= 2)
                    ErrorNo = (CommandErrorCode)paramTcpMessage.messageBody[1];                    
            }
            catch (Exception ex)
            {
                // A null message throws at the Count check; the error is logged, and the fields
                // already assigned, including the status, are kept.
                CommLibraryLogger.ErrorDump(ex, "");
            }
        }
    }
}
