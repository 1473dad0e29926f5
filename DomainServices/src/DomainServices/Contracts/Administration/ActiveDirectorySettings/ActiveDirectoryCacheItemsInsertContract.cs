/*
 * Wraps a batch of items for the bulk add methods for user and group caches. The parameterless
 * constructor leaves Items null.
 */
namespace DomainServices.Contracts.Administration.ActiveDirectorySettings
{
    public class ActiveDirectoryCacheItemsInsertContract<T>
    {
        public List<T> Items { get; set; }

        public ActiveDirectoryCacheItemsInsertContract()
        {
        }

        public ActiveDirectoryCacheItemsInsertContract(List<T> items)
        {
            Items = items;
        }
    }
}
