/*
 * One email receiver of a message receiver group, with an optional Id.
 */
namespace DomainServices.Contracts.Administration.MessageReceiverGroups;

public class MessageReceiverGroupEmailMemberContract
{
    public string Email { get; set; }
    public Guid? Id { get; set; }
}
