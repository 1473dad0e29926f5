namespace DomainServices.Interfaces.Messages;

/// <summary>
/// Records that a message has been noted.
/// </summary>
public interface IMessageMarkAsNotedService
{
    Task<OperationResultContract> MarkAsNoted(MessageMarkAsNotedContract contract);
}
