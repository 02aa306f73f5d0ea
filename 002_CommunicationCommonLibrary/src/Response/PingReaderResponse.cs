/*
 * Reply to a ping. The constructor only forwards the TCP message to ResponseBase, and
 * GetResponseBytes just returns the base result, so this class adds no parsing or data.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class PingReaderResponse : ResponseBase, IResponse
    {
        #region Constructors
        #region Begin Constructors
        public PingReaderResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
        #endregion
        #endregion
        #region Begin GetResponseBytes method
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion End GetResponseBytes method
    }
}
