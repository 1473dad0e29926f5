/*
 * Result of deleting several entities at once, listing the Ids that were removed and the Ids that
 * were not. No message is passed to the base result.
 */
namespace DomainServices.Contracts.Common;

public class DeleteManyOperationResultContract : OperationResultContract
{
    public List<Guid> RemovedEntities { get; set; }

    public List<Guid> InvalidEntities { get; set; }

    public DeleteManyOperationResultContract(bool result, List<Guid> removedEntities, List<Guid> invalidEntities) : base(result, "")
    {
        RemovedEntities = removedEntities;
        InvalidEntities = invalidEntities;
    }
}
