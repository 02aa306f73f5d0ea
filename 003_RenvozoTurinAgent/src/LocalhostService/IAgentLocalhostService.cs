/*
 * JSON service contract for the local agent, where all operations are GET requests. With no
 * UriTemplate, WCF takes each operation name as the path and binds each parameter from a
 * query-string value of the same name, so every argument, the password included, travels in the
 * URL.
 */
using Renvozo.Turin.Agent.LocalhostService.Responses;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Renvozo.Turin.Agent.LocalhostService
{
    [ServiceContract]
    public interface IAgentLocalhostService
    {
        #region [AgentLocalhostService APIs]
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAgentInfoResponse GetAgentInfo();

        /// <summary>
        /// Returns only a success flag; deviceType picks the device, and updateMeterDateTime asks
        /// for the meter clock to be set.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        bool ReadAndUploadDeviceData(string userName, string pw, string deviceType, string serverUploadURL, bool updateMeterDateTime);

        /// <summary>
        /// Takes a siteUrl rather than an upload URL, and also reports only success.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        bool DownloadDeviceData(string userName, string pw, string deviceType, string siteUrl);
        #endregion

    }


}
