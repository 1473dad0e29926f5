/*
 * Wraps a file list; the constructor starts Files as an empty list, so a fresh result never holds
 * null.
 */
namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class GetFilesResultContract
    {
        public GetFilesResultContract()
        {
            Files = new List<GetFileMetadataResultContract>();
        }

        public IEnumerable<GetFileMetadataResultContract> Files { get; set; }
    }
}
