/*
 * Supplies the symbol picker with categories and selectable symbols, drawn from one of three
 * sources chosen by search scope. The sources are the symbol library together with landmark object
 * types, preconfigured resources and resource group templates, or the resources, damages and
 * organogram areas already placed in a mission. Categories come from a fixed table per purpose and
 * scope, and an injected mapping service translates between selectable categories, stored symbol
 * categories, resource service types and translated names. GetSymbols dispatches to one source,
 * removes symbols whose symbol definition is soft-deleted, sorts the rest and attaches images for
 * at most twenty of the most referenced symbol ids. Where an entry has no symbol of its own, the
 * base resource symbol of its service type, or the predefined damage symbol, supplies the id.
 */
using MiviZo.SymbolBuilder.Entities;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Symbols;
using DomainServices.Security;
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Symbols;

public partial class SelectableSymbolService : ISelectableSymbolService
{
    /// <summary>
    /// Each field is set once by the constructor. The repositories' queries are composed in the
    /// methods below and run with the EF Core async operators.
    /// </summary>
    private readonly IRepository<Symbol> symbolRepository;
    private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly ILocalizationProvider localizationProvider;
    private readonly IMapSessionManager mapSessionManager;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository;
    private readonly IRepository<Damage> damageRepository;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService;
    private readonly ILicenseManager licenseManager;
    private readonly IRepository<ResourceGroupTemplate> resourceGroupRepository;
    private readonly IRepository<SymbolDefinition> symbolDefinitionRepository;

    /// <summary>
    /// Caps how many distinct symbol ids GetImagesOfMostUsedSymbols returns images for. With 25
    /// distinct ids referenced, only the 20 referenced most often get an image.
    /// </summary>
    private const int MaximumNumberOfPrefetchedImagesOfMostUsedSymbols = 20;

    /// <summary>
    /// Only stores the injected dependencies; no argument is checked here.
    /// </summary>
    public SelectableSymbolService(
        IRepository<Symbol> symbolRepository,
        IRepository<LandmarkObjectType> landmarkObjectTypeRepository,
        IRepository<Resource> resourceRepository,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<Mission> missionRepository,
        ILocalizationProvider localizationProvider,
        IMapSessionManager mapSessionManager,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<MissionResourceStaticMapPosition> missionResourceStaticMapPositionRepository,
        IRepository<Damage> damageRepository,
        IRepository<OrganogramArea> organogramAreaRepository,
        ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService,
        ILicenseManager licenseManager,
        IRepository<ResourceGroupTemplate> resourceGroupRepository,
        IRepository<SymbolDefinition> symbolDefinitionRepository)
    {
        this.symbolRepository = symbolRepository;
        this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
        this.resourceRepository = resourceRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.localizationProvider = localizationProvider;
        this.missionRepository = missionRepository;
        this.mapSessionManager = mapSessionManager;
        this.dataContextProvider = dataContextProvider;
        this.missionResourceStaticMapPositionRepository = missionResourceStaticMapPositionRepository;
        this.damageRepository = damageRepository;
        this.organogramAreaRepository = organogramAreaRepository;
        this.selectableSymbolEnumMappingService = selectableSymbolEnumMappingService;
        this.licenseManager = licenseManager;
        this.resourceGroupRepository = resourceGroupRepository;
        this.symbolDefinitionRepository = symbolDefinitionRepository;
    }

    public async Task<GetGetSelectableSymbolCategoriesContract> GetCategories(SelectableSymbolPurposeEnum purpose, SelectableSymbolSearchScopeEnum searchScope, ResourceServicesEnum? resourceServicesEnum)
    {
        // Fixed category list for this purpose and scope. It must hold at least one value, because
        // index 0 is read below whenever the police default does not apply.
        var enumValues = this.GetCategoryEnumValues(purpose, searchScope, resourceServicesEnum);

        var license = await licenseManager.GetLicense();
        var isEnforcement = license.IsForPolice;

        // A police license makes the enforcement vehicle category the default when it is offered;
        // otherwise the first category of the list is. Example: purpose Incident in the library
        // scope starts with EnforcementFinding, so a non-police license defaults to that.
        var defaultSelectableCategoryValue = isEnforcement && enumValues.Contains(SelectableSymbolCategoryEnum.EnforcementResourceVehicle) ? SelectableSymbolCategoryEnum.EnforcementResourceVehicle : enumValues[0];

        // Each category carries its first mapped resource service type (null when unmapped) and
        // its translated name.
        var categories = enumValues.Distinct()
            .Select(selectableCategory => new
                SelectableSymbolCategoryContract(
                    selectableCategory,
                    selectableSymbolEnumMappingService.SelectableSymbolCategory_To_ResourceServices.GetValueOrDefault(selectableCategory)?.FirstOrDefault(),
                    selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(selectableCategory),
                    selectableCategory == defaultSelectableCategoryValue))
            .GroupBy(c => c.ResourceServicesEnum)
            .SelectMany(gc =>
            {
                // Marks the first category of each service-type group as that group's default by
                // mutating the contract. Categories with no service type share the null group, so
                // one of them is marked too. The flag is set inside the lazy SelectMany, so it
                // takes effect only because ToList enumerates the sequence.
                gc.First().IsDefaultForResourceServicesEnum = true;
                return gc;
            })
            .OrderBy(c => c.TranslatedName)
            .ToList();

        return new GetGetSelectableSymbolCategoriesContract
        {
            Categories = categories,
        };
    }

    /// <summary>
    /// Looks up the stored category of an undeleted symbol and maps it to its selectable category.
    /// When the symbol is absent, the default value of the selected column is looked up instead.
    /// </summary>
    public async Task<SelectableSymbolCategoryEnum?> GetCategoryEnumValue(Guid symbolId)
    {
        var symbolCategory = await symbolRepository.GetMany(s => s.Id == symbolId && s.DeleteDate == null)
            .Select(s => s.SymbolCategoryEnum)
            .FirstOrDefaultAsync();

        // Categories the mapping does not know yield the dictionary's default value.
        var selectableCategory = selectableSymbolEnumMappingService.SymbolCategory_To_SelectableSymbolCategory.GetValueOrDefault(symbolCategory);

        return selectableCategory;
    }

    /// <summary>
    /// Picks the first selectable category mapped to the service type, so the order of the
    /// mapping's list decides which one wins when a service maps to several.
    /// </summary>
    public SelectableSymbolCategoryEnum GetCategoryEnumValue(ResourceServicesEnum resourceServicesEnum)
    {
        var categories = selectableSymbolEnumMappingService.ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(resourceServicesEnum);

        return categories.FirstOrDefault();
    }

    public async Task<GetSelectableSymbolsContract> GetSymbols(SelectableSymbolPurposeEnum purpose, IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, SelectableSymbolSearchScopeEnum searchScope, Guid? missionId = null, Guid? mapId = null)
    {
        // The group category is removed before dispatch, so no source below receives
        // MissionResourceGroup in its category list.
        if (selectableCategories.Contains(SelectableSymbolCategoryEnum.MissionResourceGroup))
        {
            selectableCategories = selectableCategories.Where(q => q != SelectableSymbolCategoryEnum.MissionResourceGroup);
        }

        var hasMission = missionId.HasValue;
        var hasMap = mapId.HasValue;

        IEnumerable<SelectableSymbolContract>? symbols;

        // A scope runs only when its ids are present: preconfigured resources need a mission, and
        // in-mission symbols need both a mission and a map. Any other combination leaves the
        // result null, which ends as an empty list.
        switch (searchScope)
        {
            case SelectableSymbolSearchScopeEnum.PreconfiguredResources when hasMission:
                symbols = await this.GetSymbolsFromPreconfiguredResources(selectableCategories, missionId.Value);
                break;

            case SelectableSymbolSearchScopeEnum.InMission when hasMission && hasMap:
                symbols = await GetSymbolsInMission(selectableCategories, missionId!.Value, mapId!.Value);
                break;

            case SelectableSymbolSearchScopeEnum.SymbolLibrary:
                symbols = await this.GetSymbolsFromLibrary(selectableCategories, purpose);
                break;

            default:
                symbols = null;
                break;
        }

        // Symbol ids of symbol definitions that carry a delete date. Entries pointing at one of
        // them are removed in the next step.
        var symbolDefinitions = await symbolDefinitionRepository.GetAll().Where(sd => sd.DeleteDate.HasValue).Select(sd => sd.SymbolId).ToListAsync();

        // Materialized once, so the image ranking and the final sort enumerate the same list
        // instead of re-running the deferred source sequences.
        symbols = symbols?.Where(x => !symbolDefinitions.Contains(x.Id)).ToList();

        // Computed from the filtered list, so removed symbols never count toward the most-used
        // ranking.
        var imagesOfMostUsedSymbols = await GetImagesOfMostUsedSymbols(symbols);

        // Null from an unmatched scope becomes an empty list. Entries are ordered by translated
        // category name, then by symbol name.
        return new GetSelectableSymbolsContract
        {
            Symbols = (symbols ?? []).OrderBy(s => s.TranslatedSelectableSymbolCategoryName).ThenBy(s => s.SymbolName)
                .ToList(),
            ImagesOfMostUsedSymbols = imagesOfMostUsedSymbols,
        };
    }

    /// <summary>
    /// Reads every resource base symbol and tags it with its service type through the mapping
    /// service's fallback lookup. The image column is selected only when includeImage is true, so
    /// callers that pass false avoid loading image data.
    /// </summary>
    public async Task<List<SelectableDefaultResourceSymbolContract>> GetDefaultResourceSymbols(bool includeImage)
    {
        var query = this.symbolRepository.GetMany(s => s.IsResourceBaseSymbol);

        if (includeImage)
        {
            var symbols = await query.Select(s => new { s.Id, s.SymbolCategoryEnum, s.Image }).ToListAsync();

            return symbols.Select(s => new SelectableDefaultResourceSymbolContract()
            {
                Id = s.Id,
                ResourceServicesEnum = this.selectableSymbolEnumMappingService.GetResourceServiceWithFallback(s.SymbolCategoryEnum),
                Image = s.Image,
            }).ToList();
        }
        else
        {
            var symbols = await query.Select(s => new { s.Id, s.SymbolCategoryEnum }).ToListAsync();

            return symbols.Select(s => new SelectableDefaultResourceSymbolContract()
            {
                Id = s.Id,
                ResourceServicesEnum = this.selectableSymbolEnumMappingService.GetResourceServiceWithFallback(s.SymbolCategoryEnum),
            }).ToList();
        }
    }

    /// <summary>
    /// Keeps one base symbol per service type. When several base symbols map to the same type, the
    /// first one returned wins, and the query sets no order. Each group holds at least one symbol,
    /// so the stored values are not null even though the type allows it.
    /// </summary>
    public async Task<Dictionary<ResourceServicesEnum, SelectableDefaultResourceSymbolContract?>> GetDefaultResourceSymbolsDict(bool includeImage)
    {
        return (await this.GetDefaultResourceSymbols(includeImage))
            .GroupBy(s => s.ResourceServicesEnum)
            .Select(s => new
            {
                Symbol = s.FirstOrDefault(),
                ResourceServicesEnum = s.Key,
            })
            .ToDictionary(s => s.ResourceServicesEnum, s => s.Symbol);
    }

    /// <summary>
    /// Returns the id of the first symbol whose predefined code equals the default damage symbol,
    /// comparing both sides as integers.
    /// </summary>
    public async Task<Guid?> GetDefaultDamageSymbolId()
    {
        var id = await symbolRepository.GetMany(s => ((int?)s.PredefinedSymbol) == (int)PredefinedSymbolEnum.DamageDefaultSymbol)
            .Select(s => s.Id)
            .FirstOrDefaultAsync();

        return id;
    }

    /// <summary>
    /// Builds the whole service-type dictionary without images and reads one entry. Returns null
    /// when no base symbol maps to the service type.
    /// </summary>
    public async Task<Guid?> GetDefaultResourceSymbolId(ResourceServicesEnum resourceServicesEnum)
    {
        var id = (await GetDefaultResourceSymbolsDict(false))
            .GetValueOrDefault(resourceServicesEnum)?.Id;

        return id;
    }

    /// <summary>
    /// Collects library symbols in two independent passes that both append to one list. The first
    /// pass takes stored symbols whose category maps from a requested selectable category. The
    /// second, when requested, takes the symbol of each undeleted landmark object type.
    /// </summary>
    private async Task<IEnumerable<SelectableSymbolContract>> GetSymbolsFromLibrary(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, SelectableSymbolPurposeEnum purpose)
    {
        var allSelectedCategoriesSymbols = new List<SelectableSymbolContract>();

        // Each selectable category can stand for several stored symbol categories; unmapped ones
        // contribute nothing.
        var categoryEnumValues =
            selectableCategories?.SelectMany(selectableCategory => selectableSymbolEnumMappingService.SelectableSymbolCategory_To_SymbolCategory.GetValueOrDefault(selectableCategory)
                                                                   ?? [])
                .ToArray();
        // With no stored categories to match, the first pass skips its database query entirely.
        if (categoryEnumValues?.Any() == true)
        {
            var predicate = GetSymbolFilterPredicate(categoryEnumValues, purpose);

            // Only the columns the contract needs are selected. The filter comes from
            // GetSymbolFilterPredicate as an expression, so it becomes part of the database query.
            var symbolQuery = symbolRepository
                .GetMany(predicate)
                .Select(s =>
                    new
                    {
                        s.Id,
                        s.Image,
                        s.SymbolCategoryEnum,
                        s.SymbolName,
                        s.PredefinedSymbol,
                        HasLabel = s.HasLabel,
                        s.SymbolRenderer,
                        s.IsResourceBaseSymbol,
                    });

            var symbolResult = await symbolQuery.ToListAsync();

            // Maps the stored category back to a selectable one for the contract and its
            // translated name. Symbols whose category has no mapping get the dictionary default.
            var symbolWithCategories = symbolResult.Select(s => new
            {
                Symbol = s,
                SelectableSymbolCategoryEnum = selectableSymbolEnumMappingService.SymbolCategory_To_SelectableSymbolCategory.GetValueOrDefault(s.SymbolCategoryEnum),
            });

            var symbols = symbolWithCategories.Select(s => new SelectableSymbolContract
            {
                Id = s.Symbol.Id,
                Image = s.Symbol.Image,
                SelectableSymbolCategoryEnum = s.SelectableSymbolCategoryEnum,
                SymbolName = s.Symbol.SymbolName,
                PredefinedSymbolCodeEnum = s.Symbol.PredefinedSymbol,
                IsLabelAllowed = s.Symbol.HasLabel,
                SymbolRendererEnum = s.Symbol.SymbolRenderer,
                ResourceServicesEnum = selectableSymbolEnumMappingService.GetResourceServiceWithFallback(s.Symbol.SymbolCategoryEnum),
                TranslatedSelectableSymbolCategoryName = selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(s.SelectableSymbolCategoryEnum),
            });

            allSelectedCategoriesSymbols.AddRange(symbols);
        }

        // Landmark object types are filtered only by their own delete date. The library predicate
        // is not applied, so the delete date and mission flag of the linked symbol are not checked
        // here.
        if (selectableCategories.Contains(SelectableSymbolCategoryEnum.MissionResourceLandmarkObjectType))
        {
            var landmarkObjectTypes = await this.landmarkObjectTypeRepository.GetAll().Where(lot => !lot.DeleteDate.HasValue).Select(lot => new
            {
                lot.Symbol.Id,
                lot.Symbol.Image,
                lot.SystemType,
                lot.Name,
                HasLabel = lot.Symbol.HasLabel,
                lot.Symbol.SymbolRenderer,
                lot.SkipInitialSynchronization,
            }).ToListAsync();

            // The display name comes from the landmark extension, which receives the system type,
            // the stored name, the synchronization flag and the localization provider.
            var symbols = landmarkObjectTypes.Select(s => new SelectableSymbolContract
            {
                Id = s.Id,
                Image = s.Image,
                SelectableSymbolCategoryEnum = SelectableSymbolCategoryEnum.MissionResourceLandmarkObjectType,
                SymbolName = LandmarkObjectTypeEntityExtensions.GetName(s.SystemType,
                s.Name,
                s.SkipInitialSynchronization,
                this.localizationProvider),
                IsLabelAllowed = s.HasLabel,
                SymbolRendererEnum = s.SymbolRenderer,
                TranslatedSelectableSymbolCategoryName = selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(SelectableSymbolCategoryEnum.MissionResourceLandmarkObjectType),
            });

            allSelectedCategoriesSymbols.AddRange(symbols);
        }

        return allSelectedCategoriesSymbols;
    }

    /// <summary>
    /// Lists preconfigured entries for a mission picker: resource group templates that have a
    /// symbol, then resources of the requested service types. Each entry is tagged with its first
    /// mapped selectable category and filtered by the requested categories at the end.
    /// </summary>
    private async Task<IEnumerable<SelectableSymbolContract>> GetSymbolsFromPreconfiguredResources(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, Guid missionId)
    {
        var allSelectedCategoriesSymbols = new List<SelectableSymbolContract>();

        // FirstAsync requires the mission to exist; an unknown id throws instead of giving an
        // empty result. The mission's category and type feed the group clause of the resource
        // query below.
        var missionCategoryAndTypeValues = await this.missionRepository
            .GetMany(m => m.Id == missionId)
            .Select(m => new
            {
                CategoryEnum = m.MissionCategory,
                TypeEnum = m.MissionType,
            })
            .FirstAsync();

        // Resource group templates carry no mission category or type, so every template is taken.
        // These ids are not used further here.
        var existingGrpsInCurrentMission = await this.resourceGroupRepository.GetAll().Select(c => c.Id).ToArrayAsync();

        // Only templates that have a symbol are included, and only when groups, or the template's
        // service category, were requested.
        var resournceGroups = await this.resourceGroupRepository.GetMany(c => c.Symbol != null && (selectableCategories.Contains(SelectableSymbolCategoryEnum.MissionResourceGroup)|| selectableCategories.Contains(selectableSymbolEnumMappingService.GetSRCategoryEnumForSelectableSymbolResourceServices(c.ServiceType)))).Select(r => new 
        { 
            r.Id, 
            SymbolId = r.Symbol == null?((Guid?)null):r.Symbol.Id, 
            r.Name, 
            r.ServiceType 
        }).ToListAsync();

        // Requested categories expanded to resource service types, excluding the group category.
        var resourceServiceEnumValues = selectableCategories.Where(c => c != SelectableSymbolCategoryEnum.MissionResourceGroup).SelectMany(selectableCategory =>
            this.selectableSymbolEnumMappingService.SelectableSymbolCategory_To_ResourceServices.GetValueOrDefault(selectableCategory) ?? []).ToList();

        // Resource ids, not restricted to this mission. A resource qualifies when it is active and
        // of a requested service type. Every resource qualifies when the group service type is
        // requested and the mission has the mission category and the standard type, because &&
        // binds tighter than ||.
        var existingResourceIdsInMission = await this.resourceRepository
            .GetMany(x => x.IsActive && resourceServiceEnumValues.Contains(x.ServiceType) || resourceServiceEnumValues.Contains(ResourceServicesEnum.MissionResourceGroup)&& missionCategoryAndTypeValues.CategoryEnum == MissionCategoryEnum.Mission && missionCategoryAndTypeValues.TypeEnum == MissionTypeEnum.Standard)
            .Select(x => x.Id)
            .ToArrayAsync();

        // One flag shared by every returned entry. It is true when more than one top-level
        // (ungrouped) mission resource of this mission refers to a qualifying resource. Example:
        // two such mission resources make it true for all entries, and one makes it false.
        bool showIsUsedInOtherMission = (await this.missionResourceRepository.GetMany(x => x.MissionId == missionId && existingResourceIdsInMission.Contains(x.ResourceId) && x.GroupingMissionResourceId == null).CountAsync()) > 1;

        // Fallback symbol per service type, for templates and resources that have no symbol of
        // their own.
        var defaultSymbols = await this.GetDefaultResourceSymbolsDict(false);

        // Template entries carry the template id as PreconfiguredResourceId and are always marked
        // as grouping resources. Their symbol id falls back to the service type's base symbol.
        allSelectedCategoriesSymbols.AddRange(resournceGroups.Select(g => new
        {
            Res = g,
            Category = selectableSymbolEnumMappingService.ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(g.ServiceType).FirstOrDefault()
        }
        ).Select(s => new SelectableSymbolContract
        {
            Id = s.Res.SymbolId ?? defaultSymbols.GetValueOrDefault(s.Res.ServiceType)?.Id,
            SelectableSymbolCategoryEnum = s.Category,
            SymbolName = s.Res.Name,
            ResourceServicesEnum = s.Res.ServiceType,
            PreconfiguredResourceId = s.Res.Id,
            IsPreconfiguredResourceUsedInOtherMission = showIsUsedInOtherMission,
            TranslatedSelectableSymbolCategoryName = selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(s.Category),
            IsGroupingResource = true
        }));

        // Reloads the qualifying resources by id to get their symbol, name, service type and
        // grouping flag.
        var results = await this.resourceRepository
            .GetMany(r => existingResourceIdsInMission.Contains(r.Id))
            .Select(r => new
            {
                r.SymbolId,
                r.Id,
                r.Name,
                r.ServiceType,
                r.IsGroupingResource
            })
            .ToListAsync();

        // Unlike templates, resources keep their own grouping flag.
        allSelectedCategoriesSymbols.AddRange(results.Select(r => new
        {
            Res = r, Category = selectableSymbolEnumMappingService.ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(r.ServiceType).FirstOrDefault()
        }).Select(s => new SelectableSymbolContract
        {
            Id = s.Res.SymbolId ?? defaultSymbols.GetValueOrDefault(s.Res.ServiceType)?.Id,
            SelectableSymbolCategoryEnum = s.Category,
            SymbolName = s.Res.Name,
            ResourceServicesEnum = s.Res.ServiceType,

            PreconfiguredResourceId = s.Res.Id,
            IsPreconfiguredResourceUsedInOtherMission = showIsUsedInOtherMission,
            TranslatedSelectableSymbolCategoryName = selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(s.Category),
            IsGroupingResource = s.Res.IsGroupingResource
        }));

        // Drops entries whose first mapped category was not requested. The filter is lazy and runs
        // when the caller enumerates. Example: a resource matched through a requested service type
        // is still omitted if that service type maps first to a category outside the request.
        return allSelectedCategoriesSymbols.Where(symbol => selectableCategories.Contains(symbol.SelectableSymbolCategoryEnum));
    }

    /// <summary>
    /// Lists the top-level mission resources of the requested service types for one map. Marker
    /// visibility comes from the mission resource on geolocated maps and from its static map
    /// position otherwise.
    /// </summary>
    private async Task<List<SelectableSymbolContract>> GetSymbolsFromResourcesInMission(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, Guid missionId, Guid mapId)
    {
        var isMapSupportingGeolocation = await this.mapSessionManager.CheckMapGeolocationSupportAsync(missionId, mapId);

        // A null answer from the session manager ends the lookup with an empty list; only true or
        // false continue.
        if (!isMapSupportingGeolocation.HasValue)
        {
            return new();
        }

        var resourceServiceEnumValues = selectableCategories.SelectMany(selectableCategory =>
            this.selectableSymbolEnumMappingService.SelectableSymbolCategory_To_ResourceServices.GetValueOrDefault(selectableCategory) ?? [])
        .Distinct()
        .ToList();

        // Loaded before the shared scope opens. It supplies the symbol when a mission resource has
        // none.
        var defaultSymbols = await this.GetDefaultResourceSymbolsDict(false);

        // The shared data context scope stays open until the method returns, covering both queries
        // composed below.
        using var dataContext = this.dataContextProvider.CreateSharedDataContextScope();

        // Undeleted mission resources of this mission whose resource is active and of a requested
        // service type. Members of a group, those with a grouping mission resource, are left out.
        var missionResources = this.missionResourceRepository.GetMany(mr => mr.DeleteDate == null && mr.MissionId == missionId && mr.Resource.IsActive && resourceServiceEnumValues.Contains(mr.Resource.ServiceType) && mr.GroupingMissionResourceId == null);

        var joinedStaticMapPositions = this.missionResourceStaticMapPositionRepository.GetMany(x => x.MapId == mapId && x.DeleteDate == null);

        // GroupJoin followed by SelectMany with DefaultIfEmpty forms a left outer join. A mission
        // resource with no position on this map still yields one row, with static visibility
        // false. One with several positions yields one row per position.
        var symbolContracts = await missionResources
            .GroupJoin(
                joinedStaticMapPositions,
                missionResource => missionResource.Id,
                staticMapPositions => staticMapPositions.MissionResourceId,
                (missionResource, joinedStaticMapPositions) => new
                {
                    missionResource,
                    joinedStaticMapPositions,
                })
            .SelectMany(
                h => h.joinedStaticMapPositions.DefaultIfEmpty(),
                (h, staticMapPositions) => new
                {
                    Id = h.missionResource.Id,
                    SymbolId = h.missionResource.SymbolId,
                    Name = h.missionResource.Name,
                    ServiceType = h.missionResource.Resource.ServiceType,
                    MissionResourceIsVisibleOnMap = h.missionResource.IsVisibleOnMap,
                    StaticMapPositionsIsVisibleOnMap = staticMapPositions != null && staticMapPositions.IsVisibleOnMap,
                })
            .ToListAsync();

        // Category is the first one mapped for the service type. ShowMarker takes the mission
        // resource flag when the map supports geolocation and the joined static position flag when
        // it does not.
        var symbol = symbolContracts.Select(r => new
        {
            Resource = r,
            Category = this.selectableSymbolEnumMappingService.ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(r.ServiceType).FirstOrDefault()
        })
            .Select(s => new SelectableSymbolContract
            {
                Id = s.Resource.SymbolId ?? defaultSymbols.GetValueOrDefault(s.Resource.ServiceType)?.Id,
                SelectableSymbolCategoryEnum = s.Category,
                SymbolName = s.Resource.Name,
                ResourceServicesEnum = s.Resource.ServiceType,

                MissionResourceId = s.Resource.Id,
                ShowMarker = isMapSupportingGeolocation.Value ? s.Resource.MissionResourceIsVisibleOnMap : s.Resource.StaticMapPositionsIsVisibleOnMap,
                TranslatedSelectableSymbolCategoryName = this.selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(s.Category),
            })
            .ToList();

        return symbol;
    }

    /// <summary>
    /// Returns nothing unless Damage was requested. Otherwise it lists undeleted damages whose area
    /// belongs to the mission, each named after that area.
    /// </summary>
    private async Task<List<SelectableSymbolContract>> GetSymbolsFromDamagesInMission(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, Guid missionId)
    {
        if (!selectableCategories.Contains(SelectableSymbolCategoryEnum.Damage))
        {
            return [];
        }

        // Used for damages that have no symbol of their own.
        var defaultSymbolId = await this.GetDefaultDamageSymbolId();

        var selectableSymbol = await this.damageRepository
            .GetMany(d => d.DeleteDate == null && d.Area.MissionId == missionId)
            .Select(d => new
            {
                d.Id,
                d.SymbolId,
                symbolCategory = (SymbolCategoryEnum?)d.Symbol.SymbolCategoryEnum,
                areaName = d.Area.Name,
                d.IsVisibleOnMap,
            })
            .ToListAsync();

        // A damage whose area has no name gets an empty name rather than null.
        var symbols = selectableSymbol.Select(s => new SelectableSymbolContract
        {
            Id = s.SymbolId ?? defaultSymbolId,
            SelectableSymbolCategoryEnum = SelectableSymbolCategoryEnum.Damage,
            SymbolName = s.areaName ?? string.Empty,
            DamageId = s.Id,
            ShowMarker = s.IsVisibleOnMap,
            TranslatedSelectableSymbolCategoryName = this.selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(SelectableSymbolCategoryEnum.Damage),
        }).ToList();

        return symbols;
    }

    /// <summary>
    /// Returns nothing unless OrganogramArea was requested. Otherwise it lists undeleted organogram
    /// areas of the mission that have a symbol, including their symbol label and renderer.
    /// </summary>
    private async Task<List<SelectableSymbolContract>> GetSymbolsFromOrganogramAreasInMission(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, Guid missionId)
    {
        if (!selectableCategories.Contains(SelectableSymbolCategoryEnum.OrganogramArea))
        {
            return new();
        }

        var selectableSymbol = await this.organogramAreaRepository
            .GetMany(oa => oa.DeleteDate == null
                && oa.MissionId == missionId
                && oa.SymbolId.HasValue)
            .Select(oa => new
            {
                oa.Id,
                oa.SymbolId,
                oa.Symbol.SymbolCategoryEnum,
                oa.Name,
                oa.SymbolLabel,
                oa.IsVisibleOnMap,
                oa.Symbol.SymbolRenderer,
            })
            .ToListAsync();

        // The null-forgiving Value is backed by the HasValue filter in the query. The symbol label
        // carried here keeps labelled areas out of the ranking in GetImagesOfMostUsedSymbols.
        var symbols = selectableSymbol.Select(oa => new SelectableSymbolContract
        {
            Id = oa.SymbolId!.Value,
            SelectableSymbolCategoryEnum = SelectableSymbolCategoryEnum.OrganogramArea,
            SymbolName = oa.Name ?? string.Empty,
            DamageId = oa.Id,
            ShowMarker = oa.IsVisibleOnMap,
            SymbolRendererEnum = oa.SymbolRenderer,
            OrganogramAreaId = oa.Id,
            SymbolLabel = oa.SymbolLabel,
            TranslatedSelectableSymbolCategoryName = this.selectableSymbolEnumMappingService.SelectableSymbolCategory_To_TranslatedName.GetValueOrDefault(SelectableSymbolCategoryEnum.OrganogramArea),
        })
            .ToList();

        return symbols;
    }

    /// <summary>
    /// Runs the three mission sources one after another and merges their results.
    /// </summary>
    private async Task<IEnumerable<SelectableSymbolContract>> GetSymbolsInMission(IEnumerable<SelectableSymbolCategoryEnum> selectableCategories, Guid missionId, Guid mapId)
    {
        var symbolsFromResourcesInMission = await GetSymbolsFromResourcesInMission(selectableCategories, missionId, mapId);
        var symbolsFromDamagesInMission = await GetSymbolsFromDamagesInMission(selectableCategories, missionId);
        var symbolsFromOrganogramAreasInMission = await GetSymbolsFromOrganogramAreasInMission(selectableCategories, missionId);

        // Union drops entries that compare equal under the contract's equality. The damage and
        // organogram sources already return nothing for unrequested categories, but resource
        // entries can fall outside the request through their first mapped category, so the final
        // filter still matters.
        var symbols = symbolsFromResourcesInMission
        .Union(symbolsFromDamagesInMission)
        .Union(symbolsFromOrganogramAreasInMission)
        .Where(symbol => selectableCategories.Contains(symbol.SelectableSymbolCategoryEnum));

        return symbols;
    }

    /// <summary>
    /// Built as an expression rather than a delegate so the repository query can translate it. It
    /// keeps undeleted symbols that are not mission symbols and whose stored category is in the
    /// array.
    /// </summary>
    private static System.Linq.Expressions.Expression<Func<Symbol, bool>> GetSymbolFilterPredicate(SymbolCategoryEnum[] categoryEnumValues, SelectableSymbolPurposeEnum purpose)
    {
        return symbol => symbol.DeleteDate == null && !symbol.IsMissionSymbol && categoryEnumValues.Contains(symbol.SymbolCategoryEnum);
    }

    /// <summary>
    /// Maps purpose and scope to the fixed category list offered in the picker; combinations not
    /// listed give an empty array.
    /// </summary>
    private SelectableSymbolCategoryEnum[] GetCategoryEnumValues(SelectableSymbolPurposeEnum purpose, SelectableSymbolSearchScopeEnum searchScope, ResourceServicesEnum? resourceServicesEnum)
    {
        // ForResourceSymbol in the library scope needs a service type, since its Value is read,
        // and offers that type's mapped categories.
        var collectableCategories = purpose switch
        {
            SelectableSymbolPurposeEnum.Incident when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[]{ SelectableSymbolCategoryEnum.EnforcementFinding,
                        SelectableSymbolCategoryEnum.EnforcementCrimeScene,
                        SelectableSymbolCategoryEnum.ExceptionalSituation,
                        SelectableSymbolCategoryEnum.EnforcementResourceVehicle,
                        SelectableSymbolCategoryEnum.EnforcementResourcePerson,
                        SelectableSymbolCategoryEnum.EnforcementResourceAnimal,
                        SelectableSymbolCategoryEnum.Damage,
                        SelectableSymbolCategoryEnum.OrganogramArea,
                        SelectableSymbolCategoryEnum.EnforcementFeatures },

            SelectableSymbolPurposeEnum.ForResourceSymbol when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => this.selectableSymbolEnumMappingService.ResourceServices_To_SelectableSymbolCategory.GetValueOrDefault(resourceServicesEnum!.Value),

            SelectableSymbolPurposeEnum.ResourceFinder when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[]
                    {
                        SelectableSymbolCategoryEnum.EnforcementFinding,
                        SelectableSymbolCategoryEnum.EnforcementCrimeScene,
                        SelectableSymbolCategoryEnum.ExceptionalSituation,
                        SelectableSymbolCategoryEnum.EnforcementResourceVehicle,
                        SelectableSymbolCategoryEnum.EnforcementResourcePerson,
                        SelectableSymbolCategoryEnum.EnforcementResourceAnimal,
                        SelectableSymbolCategoryEnum.Damage,
                        SelectableSymbolCategoryEnum.OrganogramArea,
                        SelectableSymbolCategoryEnum.EnforcementFeatures,
                        SelectableSymbolCategoryEnum.RittmeisterArea,
                    },

            SelectableSymbolPurposeEnum.ForDamageSymbol when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[]
                    {
                        SelectableSymbolCategoryEnum.Damage,
                        SelectableSymbolCategoryEnum.EnforcementFeatures,
                    },

            SelectableSymbolPurposeEnum.ForMapSymbol when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[] { SelectableSymbolCategoryEnum.NavigationRoute },

            SelectableSymbolPurposeEnum.ForLandmarkObjectTypeSymbol when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[] { SelectableSymbolCategoryEnum.MissionResourceLandmarkObjectType },

            SelectableSymbolPurposeEnum.HeatMap when searchScope == SelectableSymbolSearchScopeEnum.SymbolLibrary
                => new[] {  SelectableSymbolCategoryEnum.EnforcementFinding,
                        SelectableSymbolCategoryEnum.EnforcementCrimeScene,
                        SelectableSymbolCategoryEnum.ExceptionalSituation,
                        SelectableSymbolCategoryEnum.EnforcementResourceVehicle,
                        SelectableSymbolCategoryEnum.EnforcementResourcePerson,
                        SelectableSymbolCategoryEnum.EnforcementResourceAnimal,
                        SelectableSymbolCategoryEnum.Damage,
                        SelectableSymbolCategoryEnum.OrganogramArea,
                        SelectableSymbolCategoryEnum.EnforcementFeatures,
                        SelectableSymbolCategoryEnum.RittmeisterArea },

            SelectableSymbolPurposeEnum.HeatMap when searchScope == SelectableSymbolSearchScopeEnum.InMission
                => new[] {  SelectableSymbolCategoryEnum.EnforcementFinding,
                        SelectableSymbolCategoryEnum.EnforcementCrimeScene,
                        SelectableSymbolCategoryEnum.ExceptionalSituation,
                        SelectableSymbolCategoryEnum.EnforcementResourceVehicle,
                        SelectableSymbolCategoryEnum.EnforcementResourcePerson,
                        SelectableSymbolCategoryEnum.EnforcementResourceAnimal,
                        SelectableSymbolCategoryEnum.Damage,
                        SelectableSymbolCategoryEnum.OrganogramArea },

            SelectableSymbolPurposeEnum.HeatMap when searchScope == SelectableSymbolSearchScopeEnum.PreconfiguredResources
                => new[] {  SelectableSymbolCategoryEnum.EnforcementFinding,
                        SelectableSymbolCategoryEnum.EnforcementCrimeScene,
                        SelectableSymbolCategoryEnum.ExceptionalSituation,
                        SelectableSymbolCategoryEnum.EnforcementResourceVehicle,
                        SelectableSymbolCategoryEnum.EnforcementResourcePerson,
                        SelectableSymbolCategoryEnum.EnforcementResourceAnimal },
            _ => [],
        };

        // Lists of two or more categories also offer the group category, and single-category lists
        // do not. Example: ForDamageSymbol yields Damage, EnforcementFeatures and
        // MissionResourceGroup, while ForMapSymbol yields only NavigationRoute.
        if (collectableCategories.Length > 1)
        {
            collectableCategories =  collectableCategories.Append(SelectableSymbolCategoryEnum.MissionResourceGroup).ToArray();
        }

        // Distinct keeps the group category from appearing twice when a mapped list already
        // contains it.
        return collectableCategories.Distinct().ToArray();
    }

    /// <summary>
    /// Ranks the symbol ids referenced by the selectable entries. It returns the image of each of
    /// the most referenced ids together with how often that id occurs.
    /// </summary>
    private async Task<List<SelectableSymbolImageContract>> GetImagesOfMostUsedSymbols(IEnumerable<SelectableSymbolContract>? selectableSymbols)
    {
        // Null or empty input returns an empty list without a database call.
        if (selectableSymbols is null || !selectableSymbols.Any())
        {
            return new List<SelectableSymbolImageContract>();
        }

        // Entries without an id or with a symbol label are not counted. Groups are ordered by
        // size, largest first, and only the first 20 are kept. LINQ ordering is stable, so equal
        // counts keep first-appearance order. Example: ids A×3, B×1, C×3 rank as A, C, B.
        var groupedSelectableSymbols = selectableSymbols
            .Where(s => s.Id != null && s.SymbolLabel == null)
            .GroupBy(s => s.Id)
            .OrderByDescending(gr => gr.Count())
            .Take(MaximumNumberOfPrefetchedImagesOfMostUsedSymbols)
            .ToList();

        var idsOfGroupedSelectableSymbols = groupedSelectableSymbols
            .Where(gr => gr.Key != null)
            .Select(gr => gr.Key!.Value)
            .ToList();

        var groupedSelectableSymbolsQuery = groupedSelectableSymbols;

        // Loads the full symbol rows for the ranked ids in one query.
        var symbols = await symbolRepository.GetMany(s => idsOfGroupedSelectableSymbols.Contains(s.Id)).ToListAsync();

        // Inner join in memory, so a ranked id with no symbol row produces no image, and results
        // follow the ranking order. OccurrenceCount is the group size, for example 3 for A above.
        return groupedSelectableSymbolsQuery.Join(
            symbols,
            groupedSelectableSymbol => groupedSelectableSymbol.Key,
            symbol => (Guid?)symbol.Id,
            (groupedSelectableSymbol, symbol) => new SelectableSymbolImageContract
            {
                Id = symbol.Id,
                Image = symbol.Image,
                OccurrenceCount = groupedSelectableSymbol.Count(),
            })
        .ToList();
    }
}
