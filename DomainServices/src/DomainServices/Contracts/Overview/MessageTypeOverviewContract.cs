/*
 * Carries a message type's id, name and enabled flag for an overview.
 */
namespace DomainServices.Contracts.Overview;

public class MessageTypeOverviewContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool IsEnabled { get; set; }
}
