/*
 * Query for the active CRM roles list, optionally scoped to a mission.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmActiveRolesListGetContract
{
    public Guid? MissionId { get; set; }
}
