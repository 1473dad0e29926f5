/*
 * Builds the per-map tree of object-visibility toggles, restores saved selections onto it, and
 * saves user changes to it as map layer events. Reading starts in GetMapObjectItems. It resolves
 * the map's object layer and a mission, then builds a fresh default tree from fixed entries, the
 * non-deleted landmark object types, and the mission's organogram sectors and staging areas.
 * Finally it copies Selected flags from the last stored event onto that tree. Saving goes the
 * other way: SaveMapObjectItems stamps the incoming contract as an object-layer update and hands
 * it to the event facade. Stored JSON is matched back to the rebuilt tree by visibility option,
 * and also by Id where an option repeats among siblings, because many generated nodes get new
 * Guids on every build.
 */
using EntityEnums = Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps;

using System.Linq.Expressions;
using global::Common;
using global::Common.Enums;
using global::Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.MapObjects.Objects;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Resources;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

internal class MapObjectsVisibilityService : IMapObjectsVisibilityService
{
    private readonly IMapEventFacade mapEventFacade;
    private readonly IResourceOrganogramSubservice resourceOrganogramSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<MapLayer> mapLayerRepository;
    private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;

    public MapObjectsVisibilityService(
        IMapEventFacade mapEventFacade,
        IResourceOrganogramSubservice resourceOrganogramSubservice,
        IUserSessionManager userSessionManager,
        IRepository<MapLayer> mapLayerRepository,
        IRepository<LandmarkObjectType> landmarkObjectTypeRepository)
    {
        this.mapEventFacade = mapEventFacade;
        this.resourceOrganogramSubservice = resourceOrganogramSubservice;
        this.userSessionManager = userSessionManager;
        this.mapLayerRepository = mapLayerRepository;
        this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
    }

    /// <summary>
    /// Stamps the caller's contract in place before storing it, so any event type and layer type
    /// the caller sent are overwritten. The returned result is a freshly constructed
    /// OperationResultContract with no values set here.
    /// </summary>
    public async Task<OperationResultContract> SaveMapObjectItems(MapLayerEventContract contract)
    {
        contract.EventType = EntityEnums.MapEventType.Update;
        contract.LayerType = EntityEnums.MapLayerType.ObjectLayer;

        await this.mapEventFacade.AddEventAsync(contract);

        return new OperationResultContract();
    }

    /// <summary>
    /// Walks the freshly built tree and the stored tree side by side, level by level, and copies
    /// only Selected. Names, ids and structure of the current tree are kept, and nodes with no
    /// stored counterpart keep their default selection. Both lists must be non-null, and children
    /// are visited only when both sides have a child list.
    /// </summary>
    public void ApplyObjectVisibilitySelection(
        List<MapObjectItemContract> currentObjectsVisibilityOptions,
        List<MapObjectItemContract> storedObjectsVisibilityOptions)
    {
        foreach (var item in currentObjectsVisibilityOptions)
        {
            // This is a deferred query. It is enumerated again by Count and FirstOrDefault below
            // and may be narrowed before use.
            var storedTreeItems = storedObjectsVisibilityOptions
                .Where(x => x.ObjectVisibilityOption == item.ObjectVisibilityOption);

            // The option alone identifies a node only when it is unique on both sides. When it
            // repeats, as with landmark object types or organogram entries that share one option,
            // the stored node must also have the same Id. Example: stored LandmarkObjectType
            // entries with ids A and B and a current entry with id B give a Count of 2, so the
            // filter keeps only B. Fixed nodes such as the Missions children get new Guids on each
            // build and rely on the option-only path.
            if (storedTreeItems.Count() > 1
                || currentObjectsVisibilityOptions.Count(x => x.ObjectVisibilityOption == item.ObjectVisibilityOption) > 1)
                storedTreeItems = storedTreeItems.Where(x => x.Id == item.Id);

            // If the Id filter removes every candidate, such as a landmark type created after the
            // state was saved, the item keeps its default Selected.
            var storedTreeItem = storedTreeItems.FirstOrDefault();
            if (storedTreeItem != null)
            {
                item.Selected = storedTreeItem.Selected;
                // Recursion descends only where both trees have children at this node; deeper
                // stored selections under a node missing on either side are ignored.
                if (item.Children != null && storedTreeItem.Children != null)
                {
                    this.ApplyObjectVisibilitySelection(
                        item.Children,
                        storedTreeItem.Children);
                }
            }
        }
    }

    /// <summary>
    /// Returns the layer's ClientId, or a new random one when the map has no object layer yet,
    /// together with the rebuilt tree. When missionId is omitted, the current session's mission is
    /// used, and it must be non-null by the time Value is read below.
    /// </summary>
    public async Task<MapObjectItemsContract> GetMapObjectItems(Guid mapId, Guid? missionId = null)
    {
        var mapLayer = await this.mapLayerRepository.GetFirstOrDefaultAsync(
            s => s.MapId == mapId && s.LayerType == EntityEnums.MapLayerType.ObjectLayer);

        var result = new MapObjectItemsContract
        {
            ClientId = mapLayer?.ClientId ?? Guid.NewGuid(),
        };

        if (missionId == null)
        {
            var currentSession = await this.userSessionManager.GetCurrentUserSession();
            missionId = currentSession.CurrentMissionId;
        }

        // The tree is rebuilt from current data on every call, so landmark types or organogram
        // entries that no longer exist drop out even if a stored selection still mentions them.
        var sourceObjectTreeState = await this.GetDefaultObjectTreeState(missionId.Value);

        // The layer's own JsonData only gates this step. The selection actually applied is the
        // JsonData of the last event fetched for this map and the layer's ClientId.
        if (!string.IsNullOrWhiteSpace(mapLayer?.JsonData))
        {
            var storedVisibilityOptions = await this.mapEventFacade.GetLastMapLayerEventAsync(
                new GetLastMapLayerEventContract
                {
                    MapId = mapId,
                    ClientId = mapLayer.ClientId,
                });

            // Deserialized into the same contract type as the default tree so the two can be
            // compared item by item.
            var storedObjectsVisibilityOptions = JsonConvert.DeserializeObject<List<MapObjectItemContract>>(storedVisibilityOptions.JsonData);
            this.ApplyObjectVisibilitySelection(sourceObjectTreeState, storedObjectsVisibilityOptions);
        }

        result.ObjectVisibilityOptions = sourceObjectTreeState;

        return result;
    }

    /// <summary>
    /// Staging subtree. A fixed no-area node comes first, then one node per staging-area key with
    /// its value list turned into nested children. All staging nodes are tagged
    /// ResourceManagementStagingAll, so siblings are told apart by organogram Id when selections
    /// are restored.
    /// </summary>
    private List<MapObjectItemContract> PrepareOrganorgamStagingObjectVisibilitySubTree(Dictionary<Dto.Mission.Organogram.GetOrganogramItemTreeDto, List<Dto.Mission.Organogram.GetOrganogramItemTreeDto>> stagings)
    {
        var stagingsTree = new List<MapObjectItemContract>
        {
            new()
            {
                // This node's option is unique among its siblings, so its stored selection is
                // restored by option alone.
                Id = EnumHelper.ConvertEnumValueToGuid(ObjectVisibilityOptionEnum.ResourceManagementStagingNoArea),
                TranslationKey = "MapObjectItemContract_StagingNoArea",
                ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStagingNoArea,
            },
        };

        // Each dictionary key becomes a node and its value list becomes that node's children; the
        // dictionary's enumeration order sets the sibling order.
        stagingsTree.AddRange(stagings?.Select(s => new MapObjectItemContract
        {
            Id = s.Key.Id,
            Name = s.Key.Name,
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStagingAll,
            Children = this.GetChildren(s.Value, ObjectVisibilityOptionEnum.ResourceManagementStagingAll),
        }));
        return stagingsTree;
    }

    /// <summary>
    /// Same shape as the staging subtree, built from sectors with the mission options, with the
    /// no-area node first.
    /// </summary>
    private List<MapObjectItemContract> PrepareOrganorgamSectorsObjectVisibilitySubTree(Dictionary<Dto.Mission.Organogram.GetOrganogramItemTreeDto, List<Dto.Mission.Organogram.GetOrganogramItemTreeDto>> sectors)
    {
        var sectorsTree = new List<MapObjectItemContract>
        {
            new()
            {
                Id = EnumHelper.ConvertEnumValueToGuid(ObjectVisibilityOptionEnum.ResourceManagementMissionNoArea),
                TranslationKey = "MapObjectItemContract_MissionNoArea",
                ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementMissionNoArea,
            },
        };

        sectorsTree.AddRange(sectors?.Select(s => new MapObjectItemContract
        {
            Id = s.Key.Id,
            Name = s.Key.Name,
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementMissionAll,
            Children = this.GetChildren(s.Value, ObjectVisibilityOptionEnum.ResourceManagementMissionAll),
        }));
        return sectorsTree;
    }

    /// <summary>
    /// Turns each non-deleted landmark object type into a node keyed by its stored Id, with three
    /// fixed status children.
    /// </summary>
    private async Task<List<MapObjectItemContract>> GetCurrentLandmarkObjectTypesContract()
    {
        // The projection limits the database query to three columns; the mapping to contracts runs
        // in memory after ToListAsync.
        var landmarkObjectTypes = await this.landmarkObjectTypeRepository
          .GetMany(x => x.DeleteDate == null)
          .Select(x => new
          {
              x.Id,
              x.Name,
              SystemType = x.SystemType,
          })
          .ToListAsync();

        // Built-in types, those with SystemType set, carry a translation key and no Name;
        // user-defined types carry their Name and no key. Every node starts unselected.
        return landmarkObjectTypes
            .Select(x => new MapObjectItemContract
            {
                Id = x.Id,
                Name = x.SystemType == null ? x.Name : null,
                TranslationKey = x.SystemType != null ? new EnumContract<SystemLandmarkObjectTypeEnum>(x.SystemType!.Value).TranslationKey : null,
                ObjectVisibilityOption = ObjectVisibilityOptionEnum.LandmarkObjectType,
                Selected = false,
                Children = new List<MapObjectItemContract>
                {
                    new()
                    {
                        // Status children get new Guids on each build, but within one type their
                        // options are distinct, so their stored selection is restored by option.
                        Id = Guid.NewGuid(),
                        TranslationKey = "LandmarkObjectStatus_Operating",
                        ObjectVisibilityOption = ObjectVisibilityOptionEnum.LandmarkObjectOperating,
                        Selected = false,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        TranslationKey = "LandmarkObjectStatus_Planned",
                        ObjectVisibilityOption = ObjectVisibilityOptionEnum.LandmarkObjectPlanned,
                        Selected = false,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        TranslationKey = "LandmarkObjectStatus_Construction",
                        ObjectVisibilityOption = ObjectVisibilityOptionEnum.LandmarkObjectConstruction,
                        Selected = false,
                    },
                },
            })
            .ToList();
    }

    /// <summary>
    /// Builds the full default tree in a fixed display order. Each top-level option appears once,
    /// so the random Ids do not affect restoring selection. Entries without an explicit Selected
    /// keep the contract's default value.
    /// </summary>
    private async Task<List<MapObjectItemContract>> GetDefaultObjectTreeState(Guid missionId)
    {
        // Organogram data is loaded first because the Resource Management node further down embeds
        // it.
        var organogramStructure = await this.GetOrganogramStructures(missionId);

        var defaultObjectsVisibilityOption = new List<MapObjectItemContract>();

        // The landmark query is awaited inside the initializer, so it completes before this node
        // is added and the list order stays as written.
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.LandmarkObjects)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.LandmarkObjects,
            Selected = false,
            Children = await this.GetCurrentLandmarkObjectTypesContract(),
        });

        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.AreasShapes)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.AreasShapes,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.DrawingsArrows)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.DrawingsArrows,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Highlight)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Highlight,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Text)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Text,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Pictures)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Pictures,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Symbols)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Symbols,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.MessagesAndTasks)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.MessagesAndTasks,
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Organogram)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Organogram,
        });
        // Nine fixed mission categories, each with its own option, restored by option rather than
        // by their fresh Ids.
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Missions)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Missions,
            Children = new List<MapObjectItemContract>
            {
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Standard",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionStandard,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_SpecialOperation",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionSpecialOperation,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Training",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionTraining,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Fire",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionFire,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Technical",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionTechnical,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Hazmat",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionHazmat,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_EMS",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionEMS,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Other",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionOther,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Simulation",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.MissionSimulation,
                },
            },
        });
        // Seven children that reuse the Missions translation keys but have separate ELS options,
        // so their selections are stored independently of the Missions branch.
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = "MapObjectItemContract_ElsMissions",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissions,
            Children = new List<MapObjectItemContract>
            {
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Standard",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionStandard,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_SpecialOperation",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionSpecialOperation,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Fire",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionFire,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Technical",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionTechnical,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Hazmat",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionHazmat,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_EMS",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionEMS,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Other",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ELSMissionOther,
                },
            },
        });
        // This is the only branch that depends on the mission: its Staging and Mission children
        // come from the organogram fetched at the start.
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = "MapObjectItemContract_ResourceManagement",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagement,
            Children = new List<MapObjectItemContract>
            {
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Available",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementAvailable,
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Staging",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStaging,
                    Children = this.PrepareOrganorgamStagingObjectVisibilitySubTree(organogramStructure?.Stagings),
                },
                new()
                {
                    Id = Guid.NewGuid(),
                    TranslationKey = "MapObjectItemContract_Mission",
                    ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementMission,
                    Children = this.PrepareOrganorgamSectorsObjectVisibilitySubTree(organogramStructure?.Sectors),
                },
            },
        });
        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Victims)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Victims,
        });

        defaultObjectsVisibilityOption.Add(new()
        {
            Id = Guid.NewGuid(),
            TranslationKey = $"MapObjectItemContract_{nameof(ObjectVisibilityOptionEnum.Departments)}",
            ObjectVisibilityOption = ObjectVisibilityOptionEnum.Departments,
        });

        return defaultObjectsVisibilityOption;
    }

    /// <summary>
    /// Two sequential awaits, sectors then staging areas, both for the same mission; the returned
    /// dictionaries are passed through unchanged.
    /// </summary>
    private async Task<MapObjectItemOrganogramCurrentStructuresContract> GetOrganogramStructures(Guid missionId)
    {
        var sectors = await this.resourceOrganogramSubservice.GetOrganogramSectorsTree(missionId);
        var stagings = await this.resourceOrganogramSubservice.GetOrganogramStagingAreasTree(missionId);

        return new MapObjectItemOrganogramCurrentStructuresContract
        {
            Sectors = sectors,
            Stagings = stagings,
        };
    }

    /// <summary>
    /// Recursively converts organogram tree items, and every descendant gets the same option as its
    /// top-level entry. A null list yields null rather than an empty list, so a null child list
    /// ends the recursion and leaves that node's Children null.
    /// </summary>
    private List<MapObjectItemContract> GetChildren(List<Dto.Mission.Organogram.GetOrganogramItemTreeDto> sectors, ObjectVisibilityOptionEnum objectVisibilityOption)
    {
        return sectors?.Select(s => new MapObjectItemContract
        {
            Id = s.Id,
            Name = s.Name,
            Children = this.GetChildren(s.Children, objectVisibilityOption),
            ObjectVisibilityOption = objectVisibilityOption,
        })
        .ToList();
    }
}
