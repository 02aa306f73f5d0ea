/*
 * Declares six reply types for reader commands that carry no payload fields of their own. Each
 * class only forwards the TCP message to ResponseBase. All of them except
 * ReadAllAvailableSensorIdsResponse override GetResponseBytes just to call the base version, so
 * every class behaves the same as ResponseBase.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public class LinkReaderToSensorResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        /// <summary>
        /// All six constructors rely only on ResponseBase to split the TCP message.
        /// </summary>
        public LinkReaderToSensorResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
        #endregion
        #endregion
        #region Begin GetResponseBytes method
        /// <summary>
        /// Overriding only to call base keeps the result equal to ResponseBase.GetResponseBytes.
        /// The same pattern repeats in the classes below.
        /// </summary>
        public override byte[] GetResponseBytes()
        {
            return base.GetResponseBytes();
        }
        #endregion End GetResponseBytes method
    }
    public class ResetReaderResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        public ResetReaderResponse(TCPMessage tcpMessage)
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
    public class ClearErrorFlagsResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        public ClearErrorFlagsResponse(TCPMessage tcpMessage)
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
    public class StartSelfTestSequenceResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        public StartSelfTestSequenceResponse(TCPMessage tcpMessage)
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
    /// <summary>
    /// Unlike the other classes here, this one does not override GetResponseBytes. The result is
    /// the same, because the other overrides only call base. No sensor IDs are parsed here; any IDs
    /// stay in the base payload.
    /// </summary>
    public class ReadAllAvailableSensorIdsResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        public ReadAllAvailableSensorIdsResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
        {
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// As with the other classes, construction only runs the ResponseBase constructor, so any
    /// failure there surfaces unchanged.
    /// </summary>
    public class SetCurrentReaderDateTimeUsbResponse : ResponseBase, IResponse
    {  
        #region Constructors
        #region Begin Constructors
        public SetCurrentReaderDateTimeUsbResponse(TCPMessage tcpMessage)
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
