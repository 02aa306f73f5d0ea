using System;
using System.Linq;

using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Reply to a hash key read; the reader signals a match with a single status byte after the
    /// response ID.
    /// </summary>
    public class ReadHashKeyResponse : ResponseBase, IResponse
    {
        public bool HashKeyMatched = false;
        //Constructor
        public ReadHashKeyResponse(TCPMessage tcpMessage)
            :base(tcpMessage)
        {            
            // Index 0 here is the first byte after the response ID, since the base constructor
            // strips that ID; an empty payload throws here.
            byte firstByte = this.responseMessageBytes.ToArray()[0];
            // Only 0xAA counts as a match; every other value leaves HashKeyMatched false.
            if (firstByte == 0xAA)
            {
                this.HashKeyMatched = true;
            }            
        }
        
        #region Private Classes

        /// <summary>
        /// Static class having offset values for various request parameters.
        /// </summary>
        private static class Offset
        {
            /// <summary>
            /// 0
            /// </summary>
            public const UInt16 HashKeyMatched = 0;            
        }

        /// <summary>
        /// Static class having size values for various request parameters.
        /// </summary>
        private static class Size
        {
            /// <summary>
            /// 1
            /// </summary>
            public const UInt16 HashKeyMatched = 1;
        }

        #endregion
    }
}
