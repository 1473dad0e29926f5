/*
 * Returns the ids of the files saved when attachments are added to a task, stored as passed in.
 */
namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskAttachmentAddResultContract
{
    public List<Guid> IdsOfSavedFiles { get; set; }

    public LandmarkObjectManagerTaskAttachmentAddResultContract(List<Guid> idsOfSavedFiles)
    {
        IdsOfSavedFiles = idsOfSavedFiles;
    }
}
