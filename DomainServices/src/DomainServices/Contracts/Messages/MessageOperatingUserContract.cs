/*
 * Holds the acting role, user and department station ids, any of which may be null; the
 * constructor copies them unchanged.
 */
namespace DomainServices.Contracts.Messages;

public class MessageOperatingUserContract
{
    public Guid? RoleId { get; set; }
    
    public Guid? UserId { get; set; }
    
    public Guid? DepartmentStationId { get; set; }

    public MessageOperatingUserContract(Guid? roleId, Guid? userId, Guid? departmentStationId)
    {
        RoleId = roleId;
        UserId = userId;
        DepartmentStationId = departmentStationId;
    }
}
