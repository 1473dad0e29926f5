using MiviZo.AgentsApi.Contracts.Configuration;

namespace MiviZo.AgentsApi.Contracts.AgentConfiguration
{
    /// <summary>
    /// Settings for this agent: websocket address, message REST address, API credentials and
    /// reading position.
    /// </summary>
    public class IgnisACPConfigurationContract : BaseAgentConfigurationContract
    {
        /// <summary>
        /// Websocket access address
        /// </summary>
        public string WebSocketAddress { get; set; }

        /// <summary>
        /// Messages Write Rest Api Address (Https Api Url)
        /// </summary>
        public string IgnisACPMessageRestApiAddress { get; set; }

        /// <summary>
        /// Ignis API key
        /// </summary>
        public string IgnisACPRestApiKey { get; set; }

        /// <summary>
        /// Ignis API Token
        /// </summary>
        public string IgnisACPRestApiToken { get; set; }

        /// <summary>
        /// Offset
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        public int Timestamp { get; set; }

        /// <summary>
        /// Access Token
        /// </summary>
        public string AcceessToken { get; set; }

        /// <summary>
        /// Partition
        /// </summary>
        public int Partition { get; set; }
    }
}
