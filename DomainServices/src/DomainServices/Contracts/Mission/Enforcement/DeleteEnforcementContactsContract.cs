/*
 * Ids of the enforcement contacts to delete in one request.
 */
namespace DomainServices.Contracts.Mission.Enforcement
{
    public class DeleteEnforcementContactsContract
    {
        public IEnumerable<Guid> Ids { get; set; }
    }
}
