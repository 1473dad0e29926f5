namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class FailedFileOperationResultContract
    {
        // If file is directory, type of directory item must be set as Name. Otherwise filename without extension must be set.
        public string Name { get; set; }
    }
}
