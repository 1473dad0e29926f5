/*
 * Declares a contract for storing repository item DTOs grouped by site code, where callers fetch
 * or remove one item by site code and object id, or clear a whole site.
 */
using MiviZo.OfflineMapsServer.Dto;

namespace MiviZo.OfflineMapsServer.Interfaces.Services.Repositories
{
    public interface IOfflineMapsServerRepository
    {
        void AddItem(string siteCode, OfflineMapsServerRepositoryItemDto repositoryObject);
        OfflineMapsServerRepositoryItemDto GetItem(string siteCode, string objectId);
        void RemoveItem(string siteCode, string objectId);
        void RemoveAllItemsForSite(string siteCode);
    }
}
