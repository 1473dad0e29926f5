/*
 * Holds the loaded map items for each site in memory, keyed first by site code and then by file
 * name with extension. Items are added once, looked up or removed by that name, and a whole site
 * can be dropped at once. Looking up, adding or removing a single item creates an empty dictionary
 * for the site when none exists.
 */
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Repositories;
using System.Collections.Concurrent;

namespace MiviZo.OfflineMapsServer.Services.Repositories
{
    public class OfflineMapsServerRepository : IOfflineMapsServerRepository
    {
        protected ConcurrentDictionary<string, ConcurrentDictionary<string, OfflineMapsServerRepositoryItemDto>> repositoryItemsPerSite;

        public OfflineMapsServerRepository()
        {
            repositoryItemsPerSite = new ConcurrentDictionary<string, ConcurrentDictionary<string, OfflineMapsServerRepositoryItemDto>>();
        }

        private ConcurrentDictionary<string, OfflineMapsServerRepositoryItemDto> GetRepositoryItemsPerSite(string siteCode)
        {
            // GetOrAdd is atomic: concurrent first-calls for the same siteCode return the same inner dictionary.
            return repositoryItemsPerSite.GetOrAdd(siteCode, new ConcurrentDictionary<string, OfflineMapsServerRepositoryItemDto>());
        }

        public void AddItem(string siteCode, OfflineMapsServerRepositoryItemDto repositoryItem)
        {
            var repositoryItemsPerSite = GetRepositoryItemsPerSite(siteCode);
            // A second item with the same file name for a site is rejected with an exception
            // instead of replacing the first.
            if (!repositoryItemsPerSite.TryAdd(repositoryItem.FileNameWithExtension, repositoryItem))
            {
                var message = $"FileName has been already added to repository. " +
                                $"{repositoryItem.FileNameWithExtension}: {repositoryItem.FileNameWithExtension}.";
                throw new OfflineMapsServerException(message, siteCode);
            }
        }

        public OfflineMapsServerRepositoryItemDto GetItem(string siteCode, string repositoryItemId)
        {
            var repositoryItemsPerSite = GetRepositoryItemsPerSite(siteCode);

            // Returns null when no item has that name.
            repositoryItemsPerSite.TryGetValue(repositoryItemId, out var offlineMapsServerRepositoryItem);

            return offlineMapsServerRepositoryItem;
        }

        public void RemoveItem(string siteCode, string repositoryItemId)
        {
            var repositoryItemsPerSite = GetRepositoryItemsPerSite(siteCode);

            // Removing a name that is not present does nothing.
            repositoryItemsPerSite.TryRemove(repositoryItemId, out var offlineMapsServerRepositoryItem);
        }

        public void RemoveAllItemsForSite(string siteCode)
        {
            // Throws only when the site has no entry at all. A site that was only queried still
            // has an empty entry, so removing it succeeds.
            if (!repositoryItemsPerSite.TryRemove(siteCode, out var items))
            {
                throw new OfflineMapsServerException("Error during remove all site items from offline maps server repository.", siteCode);
            }
        }
    }
}
