/*
 * Requests a new map address and optional coordinates for a message, optionally for a role and
 * applied across its message group.
 */
namespace DomainServices.Contracts.Messages;

public class MessageLocationUpdateContract
{
    public Guid MessageId { get; set; }
    
    public Guid? RoleId { get; set; }

    public string MapAddress { get; set; }
    
    public double? Longitude { get; set; }
    
    public double? Latitude { get; set; }
    
    public bool UpdateForMessageGroup { get; set; }
}
