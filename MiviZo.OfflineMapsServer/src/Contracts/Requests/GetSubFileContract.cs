/*
 * Identifies a sub-file by site code, the owning file's name and a path relative to that file.
 */
namespace MiviZo.OfflineMapsServer.Contracts.Requests
{
    public class GetSubFileContract
    {
        public string SiteCode { get; set; }
        public string FileNameWithExtension { get; set; }
        public string SubFileRelativePath { get; set; }
    }
}
