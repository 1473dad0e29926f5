/*
 * IgnisACP agent options on top of AgentSettings: WebSocket and REST addresses, their key, token
 * and access token, device id, timestamp and partition numbers, and sender and receiver names.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class IgnisACPSettings : AgentSettings
    {
        public string IgnisACPWebSocketAddress { get; set; }
        public string IgnisACPMessageRestApiAddress { get; set; }
        public string IgnisACPRestApiKey { get; set; }
        public string IgnisACPRestApiToken { get; set; }
        public string AcceessToken { get; set; }
        public int DeviceId { get; set; }
        public int Timestamp { get; set; }
        public int Partition { get; set; }
        public string SenderName { get; set; }
        public string ReceiverName { get; set; }
    }
}
