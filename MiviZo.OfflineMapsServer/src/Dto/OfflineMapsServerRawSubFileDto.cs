/*
 * Holds the raw bytes of a sub-file together with its MIME type.
 */
namespace MiviZo.OfflineMapsServer.Dto
{
	public class OfflineMapsServerRawSubFileDto
	{
		public byte[] Content { get; set; }

		public string MimeType { get; set; }
	}
}
