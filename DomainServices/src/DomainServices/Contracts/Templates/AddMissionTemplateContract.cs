/*
 * Carries one settable mission Guid.
 */
namespace DomainServices.Contracts.Templates;
public class AddMissionTemplateContract
{
    public Guid MissionId { get; set; }
}
