/*
 * Declares the standard organogram queries Get and GetTree, which take the same search contract
 * and return standard and tree contracts.
 */
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Interfaces.Mission.Organogram.Querying
{
    public interface IOrganogramQueryingService
    {
        Task<GetOrganogramStandardContract> Get(GetOrganogramSearchContract getOrganogramSearchContract);
        Task<GetOrganogramStandardTreeContract> GetTree(GetOrganogramSearchContract getOrganogramSearchContract);
    }
}
