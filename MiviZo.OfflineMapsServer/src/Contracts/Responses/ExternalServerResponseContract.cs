/*
 * Holds raw bytes together with the content type to send with them.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Responses
{
    public class ExternalServerResponseContract
    {
        public byte[] Content { get; set; }
        public string MimeType { get; set; }
    }
}
