/*
 * Request body naming a site and the files whose extents are requested.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Requests
{
    public class GetOfflineMapsExtentsContract
    {
        public string SiteCode { get; set; }
        public string[] FileNamesWithExtensions { get; set; }
    }
}
