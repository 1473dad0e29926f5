/*
 * Batch of enforcement contacts to update in one request.
 */
namespace DomainServices.Contracts.Mission.Enforcement
{
    public class UpdateEnforcementContactsContract
    {
        public IEnumerable<UpdateEnforcementContactContract> EnforcementContactContracts { get; set; }
    }
}
