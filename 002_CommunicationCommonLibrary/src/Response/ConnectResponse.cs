/*
 * Wraps the reply to a connect request. The constructor hands the TCP message to ResponseBase and
 * adds no fields, parsing or overrides of its own, so everything callers read comes from the base
 * class.
 */
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{  
    public class ConnectResponse : ResponseBase, IResponse
    {  
        
        #region Private Members
            #region Begin Private Members
        #endregion End Private Members
        #endregion Private Members
        #region Public Members
            #region Properties
                #region Begin Properties
                #endregion End Properties
            #endregion Public Members
        #endregion Public 
        #region Constructors
            #region Begin Constructors
            /// <summary>
            /// Nothing beyond base construction happens here, so any failure comes from the
            /// ResponseBase constructor.
            /// </summary>
            public ConnectResponse(TCPMessage tcpMessage)
            : base(tcpMessage)
            {
            }
            #endregion End Constructors
        #endregion Constructors
        #region Methods
            #region Begin Methods
        #endregion End Methods
        #endregion Methods
    }
}
