/*
 * Requests that one message flag be set to FlagValue within a mission, optionally for a role and
 * for the whole message group.
 */
namespace DomainServices.Contracts.Messages;

public class MessageFlagUpdateContract
{
    public Guid? RoleId { get; set; }
    
    public Guid MessageId { get; set; }
    
    public Guid MissionId { get; set; }
    
    public bool FlagValue { get; set; }
    
    public bool UpdateForMessageGroup { get; set; }
}
