using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// Holds patient info fields that callers fill in; nothing is parsed from a message.
    /// </summary>
    public class GetPatientInfoResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// rules say dob is in the format of mm/dd/yyyy -- not enough room to 
        /// store a date object with time, so we'll use a string to hold this 
        /// information.
        /// </summary>
        public string dob = string.Empty;

        /// <summary>
        /// specifies in the rules that language can only be 3 chars.
        /// </summary>
        public string language = string.Empty;

        /// <summary>
        /// this indicates how many characters long idText is going to be
        /// </summary>
        public byte idLength = 0;


        /// <summary>
        /// Can only be 99 chars.
        /// </summary>
        public string idText = string.Empty;


        /// <summary>
        /// Uses no TCPMessage, so every field keeps its empty default until it is set.
        /// </summary>
        public GetPatientInfoResponse()
        {
        }
    }
}
