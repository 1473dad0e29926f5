/*
 * Read shape for a predefined task hint, copying Id and Text straight from the entity.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;

public class GetPredefinedTaskContract
{
    public Guid Id { get; set; }

    public string? Text { get; set; }

    public GetPredefinedTaskContract(LandmarkObjectManagerTaskNoteHint task)
    {
        Id = task.Id;
        Text = task.Text;
    }
}
