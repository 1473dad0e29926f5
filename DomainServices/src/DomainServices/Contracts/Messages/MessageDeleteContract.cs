/*
 * Identifies a message to delete, its mission, an optional role and a group-wide flag.
 */
namespace DomainServices.Contracts.Messages;

public class MessageDeleteContract
{
    public Guid MessageId { get; set; }
    
    public Guid? RoleId { get; set; }
    
    public Guid MissionId { get; set; }
    
    public bool DeleteForMessageGroup { get; set; }
}
