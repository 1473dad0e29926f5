/*
 * Form input for a message receiver group, converting between the entity and the form in both
 * directions. FillFromEntity splits the entity's Members into role members and email members.
 * GetEntity rebuilds Members from those two lists through GetReceivers, replacing whatever the
 * entity held. Name and Abbreviation map straight across, and Id is read from the entity but never
 * written back.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class MessageReceiverGroupsFormInputContract : IFormInputContract, IConvertableToEntity<MessageReceiverGroup>, IFillableFromEntity<MessageReceiverGroup>
{
    public Guid? Id { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }

    public List<MessageReceiverGroupRoleMemberContract> RoleMembers { get; set; }
    public List<MessageReceiverGroupEmailMemberContract> EmailMembers { get; set; }
    public MessageReceiverGroupsFormInputContract()
    {
    }

    public MessageReceiverGroupsFormInputContract(MessageReceiverGroup messageReceiverGroup)
    {
        FillFromEntity(messageReceiverGroup);
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? default, [Name]);
    }

    public MessageReceiverGroup GetEntity(MessageReceiverGroup entity = null)
    {
        entity ??= new MessageReceiverGroup();

        entity.Name = Name;
        entity.Abbreviation = Abbreviation;
        entity.Members = GetReceivers(EmailMembers, RoleMembers);

        return entity;
    }

    public void FillFromEntity(MessageReceiverGroup entity)
    {
        this.Id = entity.Id;
        Name = entity.Name;
        Abbreviation = entity.Abbreviation;
        // Members with a RoleId become role members; a null Members collection leaves both lists
        // null.
        this.RoleMembers = entity.Members?
            .Where(x => x.RoleId != null)
            .Select(x => new MessageReceiverGroupRoleMemberContract
            {
                RoleId = x.RoleId,
                RoleName = x.Role?.Name,
                DepartmentStationId = x.DepartmentStationId,
                DepartmentStationName = x.DepartmentStation?.Name

            }).ToList();

        // Members with a non-empty email become email members, filtered independently of the role
        // filter above; the member contracts' Id is never set here.
        this.EmailMembers = entity.Members?
            .Where(x => !string.IsNullOrEmpty(x.Email))
            .Select(x => new MessageReceiverGroupEmailMemberContract()
            {
                Email = x.Email

            }).ToList();
    }

    /// <summary>
    /// Builds fresh members, emails first and then roles, none with an Id. Both lists must be
    /// non-null, because enumerating null throws. For example, two emails and one role give three
    /// members in that order.
    /// </summary>
    private ICollection<MessageReceiverGroupMember> GetReceivers(IEnumerable<MessageReceiverGroupEmailMemberContract> emailMembers, IEnumerable<MessageReceiverGroupRoleMemberContract> roleMembers)
    {
        List<MessageReceiverGroupMember> receiverGroupMembers = [];

        foreach (var emailMember in emailMembers)
        {
            receiverGroupMembers.Add(new MessageReceiverGroupMember() { Email = emailMember.Email });
        }

        foreach (var roleMember in roleMembers)
        {
            receiverGroupMembers.Add(new MessageReceiverGroupMember()
            {
                RoleId = roleMember.RoleId,
                DepartmentStationId = roleMember.DepartmentStationId
            });
        }

        return receiverGroupMembers;
    }
}
