/*
 * Serializable data-contract reply holding a success flag, a status message and the agent version.
 */
using System.Runtime.Serialization;

namespace Renvozo.Turin.Agent.LocalhostService.Responses
{
    [DataContract]
    public class GetAgentInfoResponse
    {
        /// <summary>
        /// Starts as a success with an empty, non-null message; AgentVersion stays null until it is
        /// assigned.
        /// </summary>
        public GetAgentInfoResponse()
        {
            Success = true;
            StatusMessage = string.Empty;
        }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string StatusMessage { get; set; }

        [DataMember]
        public string AgentVersion { get; set; }
    }
}
