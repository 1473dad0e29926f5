/*
 * Request holding the required name text for a file search.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class SearchFileContract
    {
        [TranslatedRequired]
        public string SearchName { get; set; }
    }
}
