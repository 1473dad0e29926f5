/*
 * Role change request carrying the id of a role substitution.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmChangeRoleSubstitutionContract: BaseCrmChangeRoleContract
{
    public Guid RoleSubstitutionId { get; set; }
}
