/*
 * A role offered in the receiver group form, listing its departments to choose from.
 */
namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class MessageReceiverGroupRoleDefinition
{
  public string ShortDescription { get; set; }
  public Guid Id { get; set; }

  public string Name { get; set; }

  public List<MessageReceiverGroupRoleDepartment> Departments { get; set; }
}
