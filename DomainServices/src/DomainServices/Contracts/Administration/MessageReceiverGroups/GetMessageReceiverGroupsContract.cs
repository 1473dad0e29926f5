/*
 * Grid row for a receiver group. Receivers joins the members, sorted by email, into one
 * comma-separated string, showing the email for a direct member and the role name for a role
 * member.
 */
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class GetMessageReceiverGroupsContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public string Receivers { get; set; }

    public GetMessageReceiverGroupsContract(MessageReceiverGroup group)
    {
        Id = group.Id;
        Name = group.Name;
        Abbreviation = group.Abbreviation;
        Receivers = string.Join(", ", group.Members.OrderBy(f=>f.Email).Select(x => !x.RoleId.HasValue ? x.Email : x.Role?.Name).ToArray());
    }
}
