/*
 * One role receiver of a group, optionally narrowed to a department station, with both names kept
 * for display.
 */
namespace DomainServices.Contracts.Administration.MessageReceiverGroups;
public class MessageReceiverGroupRoleMemberContract
{
    public Guid? RoleId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public string RoleName { get; set; }
    public string DepartmentStationName { get; set; }
    public Guid? Id { get; set; }
}
