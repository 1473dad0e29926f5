/*
 * Declares one asynchronous call that records history for a single OrganogramArea entity.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Mission.Organogram
{
    public interface IOrganogramHistorySubservice
    {
        Task AddHistory(OrganogramArea organogramArea);
    }
}
