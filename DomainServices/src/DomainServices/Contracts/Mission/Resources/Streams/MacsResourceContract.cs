/*
 * Minimal resource reference holding a resource id and an optional name.
 */
namespace DomainServices.Contracts.Mission.Resources.Streams;

public class MacsResourceContract {
    public Guid ResourceId { get; set; }
    public string? Name { get; set; }
}
