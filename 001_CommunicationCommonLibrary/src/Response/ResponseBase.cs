/*
 * Holds a received TCP message, splits its body into a response ID and a payload for derived
 * response classes, and can rebuild the full frame.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using System.Collections.Generic;


namespace CommunicationCommonLibrary.Response
{
    public class ResponseBase
    {

        public ResponseHeader responseHeader = new ResponseHeader();

        protected List<byte> responseMessageBytes = new List<byte>();
        protected TCPMessage responseTCPMessage = new TCPMessage();

        public ResponseBase()
        {

        }

        public ResponseBase(TCPMessage paramTcpMessage)
        {
            try
            {
                responseTCPMessage = paramTcpMessage;
                responseHeader.ResponseID = (ResponseID)paramTcpMessage.messageBody[0]; //ParseResponseID
                // Everything after the ID byte is copied into responseMessageBytes, so derived
                // offsets start at zero; an empty body throws on index 0, which is logged and
                // swallowed, leaving the payload empty.
                responseMessageBytes = paramTcpMessage.messageBody.GetRange(1, paramTcpMessage.messageBody.Count - 1);
            }
            catch (System.Exception Ex)
            {
                CommLibraryLogger.ErrorDump(Ex);
            }
        }

        public virtual void ProcessReaderResponse()
        {
        }


        /// <summary>
        /// Frame order is the 0x55 marker, length bytes, body and CRC, all taken from the stored
        /// message rather than recomputed.
        /// </summary>
        public virtual byte[] GetResponseBytes()
        {
            List<byte> messageBytes = new List<byte>();


            //Add communication ID
            messageBytes.Add(0x55);

            //Add message length
            messageBytes.AddRange(Helper.GetMessageLengthBytes(responseTCPMessage.messageLength));

            //Add message body
            messageBytes.AddRange(responseTCPMessage.messageBody);

            //Add CRC
            messageBytes.AddRange(System.BitConverter.GetBytes(responseTCPMessage.CRC));

            return messageBytes.ToArray();
        }
    }
}
