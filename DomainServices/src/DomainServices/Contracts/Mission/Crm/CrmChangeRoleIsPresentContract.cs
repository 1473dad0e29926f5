/*
 * Role change request marking the role as present or absent.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmChangeRoleIsPresentContract: BaseCrmChangeRoleContract
{
    public bool IsPresent { get; set; }
}
