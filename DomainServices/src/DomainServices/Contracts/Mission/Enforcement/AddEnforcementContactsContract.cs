/*
 * Batch of enforcement contacts to add in one request.
 */
namespace DomainServices.Contracts.Mission.Enforcement
{
    public class AddEnforcementContactsContract
    {
        public IEnumerable<AddEnforcementContactContract> EnforcementContactContracts { get; set; }
    }
}
