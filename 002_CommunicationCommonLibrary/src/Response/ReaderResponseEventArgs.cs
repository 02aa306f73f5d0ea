/*
 * Event data that carries a reader reply's status and, when one is given, the TCP message it
 * arrived in. The status-only constructor leaves the message and response object null. The other
 * constructor stores the message and reads an error code from it.
 */
using System;
using System.Collections.Generic;

using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class ReaderResponseEventArgs : EventArgs
    {
        #region Constructors

        public ReaderResponseEventArgs(ResponseStatus pRespStatus)
        {
            this.tcpMessage = null;
            this.responseObject = null;
            this.tcpMessageCollection = null!=tcpMessageCollection ? tcpMessageCollection : null;
            this.respStatus = pRespStatus;
        }

        public ReaderResponseEventArgs(TCPMessage paramTcpMessage, ResponseStatus pRespStatus)
        {
            try
            {
                this.tcpMessage = paramTcpMessage;
                this.responseObject = null;
                this.tcpMessageCollection = null != tcpMessageCollection ? tcpMessageCollection : null;
                this.respStatus = pRespStatus;
                // ResponseBase reads byte 0 of the body as the response ID, so the error code
                // comes from byte 1. A body shorter than two bytes leaves ErrorNo at its default.
                if (paramTcpMessage.messageBody.Count >= 2)
                {
                    this.ErrorNo = (CommandErrorCode)paramTcpMessage.messageBody[1];
                }
            }
            catch (Exception ex)
            {
                // A null message throws only after the status has been assigned; the exception is
                // logged and not rethrown.
                CommLibraryLogger.ErrorDump(ex, "");
                
            }
        }

        #endregion

        #region Public Fields

        public TCPMessage tcpMessage;

        public IResponse responseObject;

        public CommandErrorCode ErrorNo;

        public List<TCPMessage> tcpMessageCollection;

        public ResponseStatus respStatus;

        #endregion
    }
}
