/*
 * Role change request setting when the role is expected back.
 */
namespace DomainServices.Contracts.Mission.Crm;

public class CrmChangeRoleExpectedReturnDateContract: BaseCrmChangeRoleContract
{
    public DateTime ExpectedReturnDate { get; set; }
}
