/*
 * Update form of an enforcement contact, declaring its own non-nullable Id over the inherited one.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class UpdateEnforcementContactContract : AddEnforcementContactContract
    {
        public Guid Id { get; set; }
    }
}
