using System;
using System.Linq;

namespace CommunicationCommonLibrary.Connection
{
    /// <summary>
    /// Carries the outcome of one serial exchange; received holds the bytes read and message
    /// explains a failed status.
    /// </summary>
    public class SerialResponse
    {
        #region Class Variables
        /// <summary>
        /// Status of the serial transaction
        /// </summary>
        public Status status;

        /// <summary>
        /// Error message for any errors in the serial transaction.
        /// </summary>
        public string message;

        /// <summary>
        /// Byte array received from the serial transaction
        /// </summary>
        public byte[] received;
        #endregion
    }
}
