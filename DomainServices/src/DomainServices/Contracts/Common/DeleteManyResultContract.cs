/*
 * Operation result with an added Confirm flag, which the caller sets alongside success and
 * message.
 */
namespace DomainServices.Contracts.Common;

public class DeleteManyResultContract : OperationResultContract
{
    public bool Confirm { get; set; }

    public DeleteManyResultContract(bool success, bool confirm, string message="") : base(success,message)
    {
        Confirm = confirm;
    }
}
