using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{

    /// <summary>
    /// Common parsing for reader replies: byte 0 of the body is the response ID, and the rest is
    /// the payload in responseMessageBytes.
    /// </summary>
    public class ResponseBase
    {
        #region Public Fields

        /// <summary>
        /// Describes what's in TCP message body.
        /// </summary>
        public ResponseHeader responseHeader = new ResponseHeader();        

        #endregion

        #region Protected/Private Fields

        protected List<Byte> responseMessageBytes = new List<Byte>();

        protected TCPMessage responseTCPMessage = new TCPMessage();

        #endregion

        #region Constructor

        /// <summary>
        /// A parameterless constructor to not force the initialization. 
        /// Intended to be used for template for determining message to be sent.
        /// </summary>
        public ResponseBase()
        {
        }
    
        /// <summary>
        /// Constructor called by factory for resposes belonging to its derived classes.
        /// </summary>
        public ResponseBase(TCPMessage paramTcpMessage)
        {
            // Failures are logged and swallowed, so a bad message leaves the default header and an
            // empty byte list in place.
            try
            {
                this.responseTCPMessage = paramTcpMessage;
                this.responseHeader.ResponseID = (ResponseID)paramTcpMessage.messageBody[0];
                // Drops the ID byte. For a 3-byte body the payload is bytes 1 and 2, count 2.
                this.responseMessageBytes = paramTcpMessage.messageBody.GetRange(1, paramTcpMessage.messageBody.Count - 1);
            }
            catch (Exception ex)
            {
                CommLibraryLogger.ErrorDump(ex, "");                
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty definition for the method of the base class to be used by derived classes.
        /// </summary>
        public virtual void ProcessReaderResponse()
        {
        }

        /// <summary>
        /// Rebuilds the frame as 0x55 start byte, length bytes, body, then CRC in machine byte
        /// order.
        /// </summary>
        public virtual Byte[] GetResponseBytes()
        {
            List<Byte> allBytes = new List<byte>();
            allBytes.Add(0x55);
            allBytes.AddRange(Helper.GetMessageLengthBytes(responseTCPMessage.messageLength));
            allBytes.AddRange(responseTCPMessage.messageBody);
            allBytes.AddRange(BitConverter.GetBytes(responseTCPMessage.CRC));
            return allBytes.ToArray();
        }

        #endregion
    }
}
