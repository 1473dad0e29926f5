/*
 * Forwards a REST-layer search result to the injected data service, converting it into the domain
 * contract type and awaiting the save.
 */
using MiviZo.RestApi.Contracts.ResourceSSR;
using DomainServices.Interfaces.Mission;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Resources;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Services;

public class ResourceSSRRestApiService : IResourceSSRRestApiService
{
    public IResourceSSRDataService resourceSSRDataService;

    public ResourceSSRRestApiService(IResourceSSRDataService resourceSSRDataService)
    {
        this.resourceSSRDataService = resourceSSRDataService;
    }

    public async Task SaveSearchResult(ResourceSSRSearchResponseRestApiContract contract)
    {
        // Any exception from the save surfaces through the returned task to the caller.
        await resourceSSRDataService.SaveSSRResult(new ResourceSSRSearchResponseContract(contract));
    }
}
