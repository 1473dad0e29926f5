/*
 * Declares two asynchronous enforcement queries that take the same search contract: Get and
 * GetTree, each with its own result type.
 */
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Interfaces.Mission.Organogram.Querying
{
    public interface IEnforcementQueryingService
    {
        Task<GetEnforcementContract> Get(GetOrganogramSearchContract getOrganogramSearchContract);
        Task<GetEnforcementTreeContract> GetTree(GetOrganogramSearchContract getOrganogramSearchContract);
    }
}
