#region using
using CommunicationCommonLibrary.Connection;
#endregion


namespace CommunicationCommonLibrary.Response
{
    /// <summary>
    /// response to AssertSnoozeAgainstAlarm command
    /// </summary>
    public class AssertSnoozeAgainstAlarmsResponse : ResponseBase, IResponse
    {
        /// <summary>
        /// Constructor for the response
        /// </summary>
        /// <param name="tcpMessage"></param>
        public AssertSnoozeAgainstAlarmsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
            // no members expected
        }
    }
}
