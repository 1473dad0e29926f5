/*
 * Request body listing the file locations to delete in one call; the list itself is required.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class DeleteMultipleFilesContract
    {
        [TranslatedRequired]
        public IEnumerable<FileLocationContract> FileLocations { get; set; }
    }
}
