/*
 * Contract for listing landmark objects through a search contract, loading the list filters,
 * resolving a nullable id from a name and checking whether an id exists.
 */
using DomainServices.Contracts.ObjectManagement;
namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectService
{
    Task<List<ManagerLandmarkObjectContract>> GetList(GetLandmarkObjectSearchContract searchContract);
    Task<GetLandmarkObjectListFiltersContract> GetFilters();
    public Task<Guid?> GetIdByNameAsync(string s);
    public bool Any(Guid id);
}
