/*
 * Contract for querying landmark object history with a search contract and for loading the filter
 * options offered for that search.
 */
using DomainServices.Contracts.ObjectManagement.History;
using DomainServices.Services.ObjectManagement.History;

namespace DomainServices.Interfaces.ObjectManagement.History;

public interface ILandmarkObjectHistoryService
{
    Task<List<LandmarkObjectHistoryResultContract>> GetHistory(LandmarkObjectHistorySearchContract searchContract);
    Task<LandmarkObjectHistoryFiltersContract> GetHistoryFilters();
}
