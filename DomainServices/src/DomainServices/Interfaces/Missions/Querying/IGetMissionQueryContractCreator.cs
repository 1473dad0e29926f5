/*
 * Builds a GetMissionQueryContract from a search contract. The user session defaults to null, and
 * default sorting is off unless requested.
 */
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Missions.Querying
{
    public interface IGetMissionQueryContractCreator
    {
        Task<GetMissionQueryContract> Create(GetMissionSearchContract searchContract, UserSessionContract userSession = null, bool useDefaultSortingIfNotProvided = false);
    }
}
