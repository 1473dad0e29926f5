/*
 * Holds a file's bytes, content type and name for returning to a caller. The private setters fix
 * these references after construction, though the byte array contents can still be changed.
 */
namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskTemplateFileContract
{
    public byte[] FileContents { get; private set; }
    public string ContentType { get; private set; }
    public string FileName { get; private set; }

    public LandmarkObjectManagerTaskTemplateFileContract(byte[] fileContents, string contentType, string fileName)
    {
        FileContents = fileContents;
        ContentType = contentType;
        FileName = fileName;
    }
}
