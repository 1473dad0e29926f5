/*
 * Holds one text hint that is offered for the task note.
 */
namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskNoteHintContract
{
    public string Text { get; set; }
}
