/*
 * Bridges REST contracts and the radio channel domain. Writes are copied into a form input
 * contract and handed to the domain service, while reads query the repository directly. All three
 * Get methods share one private query builder that optionally filters by id or external id and
 * projects rows into the REST contract.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class RadioChannelRestApiService : IRadioChannelRestApiService
{
    private readonly IRadioChannelService radioChannelService;
    private readonly IRepository<RadioChannel> radioChannelRepository;

    public RadioChannelRestApiService(IRadioChannelService radioChannelService,
        IRepository<RadioChannel> radioChannelRepository)
    {
        this.radioChannelService = radioChannelService;
        this.radioChannelRepository = radioChannelRepository;
    }

    public async Task<AddOperationResultContract> Add(RadioChannelRestApiContract contract)
    {
        return await radioChannelService.Add(new RadioChannelFormInputContract
        {
            Description = contract.Description,
            Explanation = contract.Explanation,
            GroupName = contract.GroupName,
            Name = contract.Name,
            Type = contract.Type,
            ExternalId = contract.ExternalId
        });
    }

    public async Task<List<RadioChannelRestApiContract>> Get()
    {
        return await GetRadioChannelForRestApi();
    }

    public async Task<RadioChannelRestApiContract> Get(Guid id)
    {
        // SingleOrDefault yields null when no channel has this id, and throws if more than one row
        // matches.
        return (await GetRadioChannelForRestApi(id)).SingleOrDefault();
    }

    public async Task<RadioChannelRestApiContract> GetByExternalId(string externalId)
    {
        // Returns null when nothing matches and throws when several channels share the external
        // id.
        return (await GetRadioChannelForRestApi(externalId: externalId)).SingleOrDefault();
    }

    public async Task<bool> IsExternalIdUnique(string externalId)
    {
        // Returns true only when no stored channel already carries this external id.
        return !await radioChannelRepository.AnyAsync(o => o.ExternalId == externalId);
    }

    /// <summary>
    /// Unlike Add, ExternalId is not copied into the form input, so it is not passed to Edit.
    /// </summary>
    public async Task<OperationResultContract> Update(Guid id, RadioChannelRestApiContract contract)
    {
        return await radioChannelService.Edit(new RadioChannelFormInputContract()
        {
            Id = id,
            Description = contract.Description,
            Explanation = contract.Explanation,
            GroupName = contract.GroupName,
            Name = contract.Name,
            Type = contract.Type
        });
    }

    /// <summary>
    /// When both arguments are given, both filters apply together. A null or empty externalId adds
    /// no filter, the same as a null id.
    /// </summary>
    private async Task<List<RadioChannelRestApiContract>> GetRadioChannelForRestApi(Guid? id = null, string? externalId = null)
    {
        var radioChannels = radioChannelRepository.GetAll();

        if (id.HasValue)
            radioChannels = radioChannels.Where(m => m.Id == id);

        if (!string.IsNullOrEmpty(externalId))
            radioChannels = radioChannels.Where(m => m.ExternalId == externalId);

        // The projection runs inside the query, so EF Core fetches only the mapped columns instead
        // of whole entities.
        return await radioChannels.Select(o => new RadioChannelRestApiContract
        {
            ExternalId = o.ExternalId,
            Id = o.Id,
            Description = o.Description,
            Name = o.Name,
            Explanation = o.Explanation,
            GroupName = o.GroupName,
            Type = o.Type,
        }).ToListAsync();
    }
}
