using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Renvozo.Turin.Agent.LocalhostService
{
    /// <summary>
    /// Lets the web page (another origin) call the local web API: every reply carries the CORS
    /// headers, and an OPTIONS preflight is answered with an empty 200 reply.
    /// </summary>
    public class CorsSupportBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsMessageInspector());
            endpointDispatcher.DispatchRuntime.OperationSelector = new PreflightOperationSelector(endpointDispatcher.DispatchRuntime.OperationSelector);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        /// Sends a preflight to GetAgentInfo, which only reads the agent version, so that it never
        /// runs the operation it names (Mono's webHttp selector ignores the method, and the
        /// unhandled operation skips the inspector); every other request goes to the webHttp selector.
        /// </summary>
        private class PreflightOperationSelector : IDispatchOperationSelector
        {
            private readonly IDispatchOperationSelector selector;

            public PreflightOperationSelector(IDispatchOperationSelector selector)
            {
                this.selector = selector;
            }

            public string SelectOperation(ref Message message)
            {
                object property;
                if (message.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property) &&
                    ((HttpRequestMessageProperty)property).Method == "OPTIONS")
                {
                    return "GetAgentInfo";
                }
                return selector.SelectOperation(ref message);
            }
        }

        private class CorsMessageInspector : IDispatchMessageInspector
        {
            /// <summary>
            /// Returns true for a preflight, which BeforeSendReply receives as correlation state.
            /// </summary>
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                object property;
                return request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property) &&
                    ((HttpRequestMessageProperty)property).Method == "OPTIONS";
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                if ((bool)correlationState)
                {
                    reply = Message.CreateMessage(MessageVersion.None, null);
                }

                object property;
                HttpResponseMessageProperty httpResponse;
                if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
                {
                    httpResponse = (HttpResponseMessageProperty)property;
                }
                else
                {
                    httpResponse = new HttpResponseMessageProperty();
                    reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);
                }

                if ((bool)correlationState)
                {
                    httpResponse.StatusCode = HttpStatusCode.OK;
                    httpResponse.SuppressEntityBody = true;
                }
                httpResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                httpResponse.Headers.Add("Access-Control-Allow-Methods", "GET, POST, OPTIONS");
                httpResponse.Headers.Add("Access-Control-Allow-Headers", "Content-Type, Accept, Authorization");
            }
        }
    }
}
