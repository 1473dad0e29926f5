/*
 * Declares a single member that saves a resource SSR search response.
 */
using MiviZo.RestApi.Contracts.ResourceSSR;

namespace MiviZo.RestApi.Interfaces;

public interface IResourceSSRRestApiService
{
    Task SaveSearchResult(ResourceSSRSearchResponseRestApiContract contract);
}
