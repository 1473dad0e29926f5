/*
 * Carries a template Guid and a flag for ignoring resource usage.
 */
namespace DomainServices.Contracts.Templates;

public class UseMissionTemplateContract
{
    public Guid TemplateId { get; set; }

    public bool IgnoreResourceUsage { get; set; }
}
