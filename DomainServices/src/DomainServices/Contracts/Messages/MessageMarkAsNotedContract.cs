/*
 * Identifies a message and the role marking it as noted; both ids are non-nullable.
 */
namespace DomainServices.Contracts.Messages;

public class MessageMarkAsNotedContract
{
    public Guid MessageId { get; set; }
    
    public Guid RoleId { get; set; }
}
