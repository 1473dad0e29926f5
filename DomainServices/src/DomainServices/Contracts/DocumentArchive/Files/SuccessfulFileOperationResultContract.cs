namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class SuccessfulFileOperationResultContract
    {
        public Guid CreatedFileId { get; set; }

        public string Name { get; set; }

        // null means that it is in the root folder.
        public string? ParentDirectoryPath { get; set; }

        /// <summary>
        /// The internal setter means only this assembly can fill the extension.
        /// </summary>
        public string Extension { get; internal set; }
    }
}
