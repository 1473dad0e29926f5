/*
 * File identifier plus the number of the part being uploaded.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Requests
{
    public class UploadPartFileRequestContract : OfflineMapsServerFileIdentifierContract
    {
        public int PartNumber { get; set; }
    }
}
