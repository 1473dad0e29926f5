/*
 * Adds the Ids produced by an add-many operation to the base operation result, stored exactly as
 * passed.
 */
namespace DomainServices.Contracts.Common;

public class AddManyOperationResultContract : OperationResultContract
{
    public IEnumerable<Guid> Ids { get; set; }
    public AddManyOperationResultContract(IEnumerable<Guid> ids, bool success, string message = "" ) : base(success, message)
    {
        Ids = ids;
    }
}
