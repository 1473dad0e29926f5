/*
 * Exposes resource types to a REST API by converting between the API contract and the domain form
 * contract. Writes go through the resource type domain service, and reads query the repository
 * directly. Add checks any supplied symbol id against the symbol service before handing over,
 * while Update does so only when a symbol id is supplied. All reads share one query builder that
 * filters by id, external id or type and projects the rows into API contracts.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Symbols;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace MiviZo.RestApi.Services;
public class ResourceTypeRestApiService : IResourceTypeRestApiService
{
    private readonly IRepository<ResourceType> resourceTypeRepository;
    private readonly IResourceTypeService resourceTypeService;
    private readonly ISymbolService symbolService;

    public ResourceTypeRestApiService(IRepository<ResourceType> resourceTypeRepository, IResourceTypeService resourceTypeService, ISymbolService symbolService)
    {
        this.resourceTypeRepository = resourceTypeRepository;
        this.resourceTypeService = resourceTypeService;
        this.symbolService = symbolService;
    }

    /// <summary>
    /// Validation runs before the mapping, so an unknown symbol id throws InvalidOperationException
    /// and nothing reaches the domain service. ServiceType is cast by its underlying numeric value
    /// from the API enum to ResourceServicesEnum.
    /// </summary>
    public async Task<AddOperationResultContract> Add(ResourceTypeRestApiContract contract)
    {
        await ValidateResourceTypeContract(contract);
        return await resourceTypeService.Add(new FormResourceTypeInputContract()
        {
            Description = contract.Description,
            ServiceType = (ResourceServicesEnum)contract.ServiceType,
            Type = contract.Type,
            ExternalId = contract.ExternalId,
            RequiredGroupLeaderCount = contract.GroupLeaderCount,
            RequiredResourceLeaderCount = contract.ResourceLeaderCount,
            RequiredStaffCount = contract.StaffCount,
            SymbolId = contract.SymbolId,
        });
    }

    /// <summary>
    /// The shared query returns an empty list when no entity has this id, so FirstOrDefault yields
    /// null.
    /// </summary>
    public async Task<ResourceTypeRestApiContract?> Get(Guid id)
    {
        return (await GetResourceTypesForRestApi(id: id)).FirstOrDefault();
    }

    public async Task<List<ResourceTypeRestApiContract>> Get(ResourceTypeFilterModel filterModel)
    {
        return await GetResourceTypesForRestApi(filterModel: filterModel);
    }

    public async Task<ResourceTypeRestApiContract?> GetByExternalId(string externalId)
    {
        return (await GetResourceTypesForRestApi(externalId: externalId)).FirstOrDefault();
    }

    /// <summary>
    /// Returns true only when no stored resource type has exactly this external id. The check runs
    /// as an Any query against the repository.
    /// </summary>
    public async Task<bool> IsExternalIdUnique(string externalId)
    {
        return !await resourceTypeRepository.AnyAsync(o => o.ExternalId == externalId);
    }

    public async Task<OperationResultContract> Update(Guid id, ResourceTypeRestApiContract contract)
    {
        // When the caller sends a symbol id, it is validated. Otherwise the stored symbol id is
        // reloaded, so omitting it keeps the current symbol instead of clearing it.
        if (contract.SymbolId.HasValue)
        {
            await ValidateResourceTypeContract(contract);
        }
        else
        {
            // If no resource type has this id, SingleOrDefaultAsync gives null and SymbolId stays
            // null.
            contract.SymbolId = await resourceTypeRepository.GetAll().Where(o => o.Id == id).Select(o => o.SymbolId).SingleOrDefaultAsync();
        }

        return await resourceTypeService.Edit(new FormResourceTypeInputContract()
        {
            Description = contract.Description,
            ServiceType = (ResourceServicesEnum)contract.ServiceType,
            Type = contract.Type,
            Id = id,
            RequiredGroupLeaderCount = contract.GroupLeaderCount,
            RequiredResourceLeaderCount = contract.ResourceLeaderCount,
            RequiredStaffCount = contract.StaffCount,
            SymbolId = contract.SymbolId,
            UpdateConnectedEntities = true
        });
    }

    /// <summary>
    /// Each supplied filter narrows the query further, so the filters combine with AND. With no
    /// arguments, every resource type is returned.
    /// </summary>
    private async Task<List<ResourceTypeRestApiContract>> GetResourceTypesForRestApi(
        Guid? id = null,
        string? externalId = null,
        ResourceTypeFilterModel? filterModel = null
    )
    {
        var items = this.resourceTypeRepository.GetAll().Include(x => x.RoleResourceTypes).AsQueryable();
        if (id.HasValue)
        {
            items = items.Where(r => r.Id == id);
        }
        // An empty external id is treated as absent. For example, GetByExternalId("") returns the
        // first resource type rather than filtering.
        if (!string.IsNullOrEmpty(externalId))
        {
            items = items.Where(r => r.ExternalId == externalId);
        }
        // Both a null filter model and a whitespace-only type skip this filter.
        if (!string.IsNullOrWhiteSpace(filterModel?.ResourceType))
        {
            items = items.Where(r => r.Type == filterModel.ResourceType);
        }
        // The projection casts ServiceType back to the API enum by numeric value and maps the
        // Required counts to the shorter contract names.
        return await items.Select(s => new ResourceTypeRestApiContract()
        {
            Type = s.Type,
            ExternalId = s.ExternalId,
            Id = s.Id,
            Description = s.Description,
            ServiceType = (RestApiResourceServicesEnum)s.ServiceType,
            GroupLeaderCount = s.RequiredGroupLeaderCount,
            ResourceLeaderCount = s.RequiredResourceLeaderCount,
            StaffCount = s.RequiredStaffCount,
            SymbolId = s.SymbolId,
        }).ToListAsync();
    }

    private async Task ValidateResourceTypeContract(ResourceTypeRestApiContract contract)
    {
        // A null SymbolId passes validation, because only supplied ids are checked for existence.
        if (contract.SymbolId.HasValue && !await symbolService.DoesSymbolExist(contract.SymbolId.Value))
        {
            throw new InvalidOperationException($"Symbol with ${nameof(contract.SymbolId)}: ${contract.SymbolId} does not exists in system");
        }
    }
}
