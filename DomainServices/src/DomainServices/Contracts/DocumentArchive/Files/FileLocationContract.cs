using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    /// <summary>
    /// Identifies a file by id within a directory. FileId is required.
    /// </summary>
    public class FileLocationContract
    {
        [TranslatedRequired]
        public Guid? FileId { get; set; }

        // null means that it is in the root folder.
        public string? ParentDirectoryPath { get; set; }
    }
}
