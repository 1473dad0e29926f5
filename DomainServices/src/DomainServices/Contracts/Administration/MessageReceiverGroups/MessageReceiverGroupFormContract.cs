/*
 * Data for the receiver group form: the roles that can be picked, each with its departments, and
 * the group's current email and role members. The constructor sets only RoleDefinitions.
 */
using System.Collections.Generic;
namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class MessageReceiverGroupFormContract
{
  public string Name { get; set; }
  public string Abbreviation { get; set; }
  public IEnumerable<MessageReceiverGroupRoleDefinition> RoleDefinitions { get; set; }
  public IEnumerable<MessageReceiverGroupEmailMemberContract> EmailMembers { get; set; }

  public IEnumerable<MessageReceiverGroupRoleMemberContract> RoleMembers { get; set; }

  public MessageReceiverGroupFormContract(List<MessageReceiverGroupRoleDefinition> roleDefinition)
  {
    RoleDefinitions = roleDefinition;
  }
}
