/*
 * A department choice for a role, keyed by DepartmentStationId.
 */
namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class MessageReceiverGroupRoleDepartment
{
  public Guid DepartmentStationId { get; set; }
  public string Name { get; set; }
}
