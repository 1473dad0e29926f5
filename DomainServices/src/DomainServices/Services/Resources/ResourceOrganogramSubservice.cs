/*
 * Reads a mission's organogram areas through a repository and reshapes them for callers: nested
 * trees whose DTOs get their Children filled, maps from each root to a flat list of its
 * descendants, descendant Id lists, and lists of filter contracts grouped by area type. The async
 * methods query the repository once, project rows into GetOrganogramItemTreeDto, then walk the
 * loaded list in memory by matching ParentAreaId to Id. No state is kept between calls besides the
 * injected repository. The filter methods work only on a list of entities passed in by the caller
 * and can prepend two fixed All and Without items to their lists.
 */
namespace DomainServices.Services.Resources
{
    using global::Common;
    using global::Common.Enums.EntityEnums;
    using DomainModel.Entitites;
    using DomainServices.Contracts.Mission.Resources;
    using DomainServices.Dto.Mission.Organogram;
    using DomainServices.Interfaces.Resources;
    using Framework.DataAccess.DataContext.Repositories;
    using Microsoft.EntityFrameworkCore;

    public class ResourceOrganogramSubservice : IResourceOrganogramSubservice
    {
        /// <summary>
        /// Every database read in this class goes through GetMany on this repository, filtered by
        /// mission and, where given, by area type.
        /// </summary>
        private readonly IRepository<OrganogramArea> organogramAreaRepository;

        public ResourceOrganogramSubservice(IRepository<OrganogramArea> organogramAreaRepository)
        {
            this.organogramAreaRepository = organogramAreaRepository;
        }

        /// <summary>
        /// Loads the mission's areas of exactly one type with only Id, ParentAreaId, Name and
        /// Abbreviation set; the tree builders below link items through these two ids alone.
        /// </summary>
        private async Task<List<GetOrganogramItemTreeDto>> GetOrganogramAreaTreeItems(Guid missionId, OrganogramAreaTypeEnum organogramAreaTypeEnum)
        {
            return await this.organogramAreaRepository.GetMany(o => o.Type == organogramAreaTypeEnum && o.MissionId == missionId).Select(s => new GetOrganogramItemTreeDto
            {
                Id = s.Id,
                ParentAreaId = s.ParentAreaId,
                Name = s.Name,
                Abbreviation = s.Abbreviation,
            }).ToListAsync();
        }

        public async Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramSectorsTree(Guid missionId)
        {
            // The variable holds every Subsector area of the mission, not only roots; the full
            // list is needed so GetChildrenItems can find descendants at any depth.
            var roots = await this.GetOrganogramAreaTreeItems(missionId, OrganogramAreaTypeEnum.Subsector);

            // Keys are the areas with no parent, and each value is that root's direct children,
            // with deeper levels hanging off their Children property. A Subsector area whose
            // parent is of another type has a ParentAreaId, so it is neither a key nor reached
            // from one.
            return roots.Where(s => !s.ParentAreaId.HasValue).ToDictionary(x => x, y => this.GetChildrenItems(roots, y.Id));
        }

        public async Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramStagingAreasTree(Guid missionId)
        {
            var roots = await this.GetOrganogramAreaTreeItems(missionId, OrganogramAreaTypeEnum.Staging);

            // nebudeme vykreslovat pododdiely
            var emptyChildren = new List<GetOrganogramItemTreeDto>();

            // Every staging area becomes a key, whatever its ParentAreaId, and all keys share the
            // same empty list instance, so adding to one value changes all of them.
            return roots.ToDictionary(x => x, y => emptyChildren);
        }

        /// <summary>
        /// Returns the direct children of parentId and, as a side effect, sets Children on each of
        /// them recursively, so the DTO objects in flatSectorStructure end up linked into a tree.
        /// Example: A under root R and A1 under A gives [A] for R, with A.Children = [A1] and
        /// A1.Children empty.
        /// </summary>
        private List<GetOrganogramItemTreeDto> GetChildrenItems(List<GetOrganogramItemTreeDto> flatSectorStructure, Guid? parentId)
        {
            var result = flatSectorStructure.Where(s => s.ParentAreaId == parentId).ToList();
            foreach (var organogramItemTreeDto in result)
            {
                organogramItemTreeDto.Children = this.GetChildrenItems(flatSectorStructure, organogramItemTreeDto.Id);
            }

            return result;
        }

        /// <summary>
        /// Returns map of parent items and it's children for selected scope
        /// </summary>
        public async Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramAreaParentWithChildrenCollection(Guid missionId, OrganogramAreaTypeEnum organogramAreaTypeEnum)
        {
            // The argument is a non-nullable enum, so the private overload is chosen over the
            // nullable public one; its DTOs leave the Actual fields and MissionAsOrganogramAreaId
            // unset.
            var flatSectorStructure = await this.GetMissionOrganogramAreaFlatStructure(missionId, organogramAreaTypeEnum);

            // Each root maps to all its descendants in one flat list built by GetChildren, not to
            // its direct children only.
            return flatSectorStructure.Where(s => !s.ParentAreaId.HasValue).ToDictionary(x => x, y => this.GetChildren(flatSectorStructure, y.Id));
        }

        /// <summary>
        /// Returns flattern list of Id of all children
        /// </summary>
        public async Task<List<Guid>> GetOrganogramAreaChildrenList(Guid missionId, Guid organogramAreaId, OrganogramAreaTypeEnum? organogramAreaTypeEnum = null)
        {
            // This call resolves to the public nullable overload. Without a type it loads every
            // area of the mission, so descendants of any type are returned.
            var flatSectorStructure = await this.GetMissionOrganogramAreaFlatStructure(missionId, organogramAreaTypeEnum);
            // The area itself is not in the result; an Id absent from the loaded list, or one with
            // no children, gives an empty list. With a type given, an area of another type is not
            // loaded, so the walk stops there and anything below it is left out.
            return this.GetChildren(flatSectorStructure, organogramAreaId).Select(s => s.Id).ToList();
        }

        /// <summary>
        /// Depth-first: for each direct child, that child's own descendants are added first, and
        /// the direct children come last as one block. Example: R with children A and B, and A1
        /// under A, gives [A1, A, B].
        /// </summary>
        private List<GetOrganogramItemTreeDto> GetChildren(List<GetOrganogramItemTreeDto> flatSectorStructure, Guid? parentId)
        {
            var result = new List<GetOrganogramItemTreeDto>();
            var midResults = flatSectorStructure.Where(s => s.ParentAreaId == parentId).ToList();
            foreach (var organogramItemTreeDto in midResults)
            {
                result.AddRange(this.GetChildren(flatSectorStructure, organogramItemTreeDto.Id));
            }

            result.AddRange(midResults);

            return result;
        }

        /// <summary>
        /// Same query and projection as GetOrganogramAreaTreeItems; it is reached from
        /// GetOrganogramAreaParentWithChildrenCollection through overload resolution.
        /// </summary>
        private async Task<List<GetOrganogramItemTreeDto>> GetMissionOrganogramAreaFlatStructure(Guid missionId, OrganogramAreaTypeEnum organogramAreaTypeEnum)
        {
            return await this.organogramAreaRepository.GetMany(o => o.Type == organogramAreaTypeEnum && o.MissionId == missionId).Select(s => new GetOrganogramItemTreeDto
            {
                Id = s.Id,
                ParentAreaId = s.ParentAreaId,
                Name = s.Name,
                Abbreviation = s.Abbreviation,
            }).ToListAsync();
        }

        /// <summary>
        /// Public form of the GetChildren walk over a list the caller supplies, with the same
        /// ordering. With parentId null it starts from items without a parent, so items whose
        /// parent is missing from the list are never reached.
        /// </summary>
        public List<GetOrganogramItemTreeDto> GetFlatChildrenStructureForOrganogramItem(List<GetOrganogramItemTreeDto> flatSectorStructure, Guid? parentId)
        {
            var result = new List<GetOrganogramItemTreeDto>();
            var midResults = flatSectorStructure.Where(s => s.ParentAreaId == parentId).ToList();
            foreach (var organogramItemTreeDto in midResults)
            {
                result.AddRange(this.GetFlatChildrenStructureForOrganogramItem(flatSectorStructure, organogramItemTreeDto.Id));
            }

            result.AddRange(midResults);

            return result;
        }

        /// <summary>
        /// The only projection here that also fills ActualGroupLeader, ActualStaff,
        /// ActualResourceLeader, ActualScba and MissionAsOrganogramAreaId.
        /// </summary>
        public async Task<List<GetOrganogramItemTreeDto>> GetMissionOrganogramAreaFlatStructure(Guid missionId, OrganogramAreaTypeEnum? organogramAreaTypeEnum)
        {
            // When organogramAreaTypeEnum is null, areas of every type in the mission are returned.
            return await this.organogramAreaRepository.GetMany(o => o.MissionId == missionId && (organogramAreaTypeEnum == null || o.Type == organogramAreaTypeEnum.Value)).Select(s => new GetOrganogramItemTreeDto
            {
                Id = s.Id,
                ParentAreaId = s.ParentAreaId,
                Name = s.Name,
                Abbreviation = s.Abbreviation,
                ActualGroupLeader = s.ActualGroupLeader,
                ActualStaff = s.ActualStaff,
                ActualResourceLeader = s.ActualResourceLeader,
                ActualScba = s.ActualScba,
                MissionAsOrganogramAreaId = s.MissionAsOrganogramAreaId,
            }).ToListAsync();
        }

        /// <summary>
        /// Builds one list of filter contracts per area type, keyed Group, Sector, Subsector and
        /// Staging; all four keys are always present, possibly with empty lists. The Group and
        /// Sector lists are never narrowed by departmentIdToFilter or showSubsectors; only the
        /// Subsector and Staging lists depend on them.
        /// </summary>
        public Dictionary<OrganogramAreaTypeEnum, List<ResourceOrganogramContract>> GetFilteredResourceOrganogramsAreasByTypes(
            List<OrganogramArea> organogramAreas,
            bool addAdditionalFilterItems = false,
            bool showSubsectors = true,
            Guid? departmentIdToFilter = null)
        {
            var result = new Dictionary<OrganogramAreaTypeEnum, List<ResourceOrganogramContract>>();

            var stationsFilteredList = new List<ResourceOrganogramContract>();
            var sectorFilteredList = new List<ResourceOrganogramContract>();
            var subsectorFilteredList = new List<ResourceOrganogramContract>();
            var stagingAreaFilteredList = new List<ResourceOrganogramContract>();

            // The All and Without items go in before anything else so they lead each list; their
            // Ids are new random Guids on every call.
            if (addAdditionalFilterItems)
            {
                AddDefaultItems(stationsFilteredList);
                AddDefaultItems(sectorFilteredList);
                AddDefaultItems(subsectorFilteredList);
                AddDefaultItems(stagingAreaFilteredList);
            }

            var stationsDto = organogramAreas
                .Where(s => s.Type == OrganogramAreaTypeEnum.Group)
                .Select(o => new ResourceOrganogramContract
                {
                    Id = o.Id,
                    Name = FormatCompoundText.Format(": ", false, o.Abbreviation, o.Name),
                    FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                }).ToList();

            // The same contract objects are placed in both the stations list and the subsector
            // list.
            stationsFilteredList.AddRange(stationsDto);
            // Stations are added to the subsector list as well, so in both branches the Subsector filter
            // offers stations next to sectors.
            subsectorFilteredList.AddRange(stationsDto);

            var sectorDto = organogramAreas
                .Where(s => s.Type == OrganogramAreaTypeEnum.Sector)
                .Select(o => new ResourceOrganogramContract
                {
                    Id = o.Id,
                    Name = FormatCompoundText.Format(": ", false, o.Abbreviation, o.Name),
                    FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                }).ToList();

            sectorFilteredList.AddRange(sectorDto);

            // With a department given, Subsector and Staging areas whose DepartmentStationId
            // matches are taken directly without checking ParentAreaId, so showSubsectors does not
            // drop them in this branch.
            if (departmentIdToFilter != null)
            {
                // Holds the Subsector-type areas; the staging list below holds the Staging-type
                // ones.
                var sectors = organogramAreas.Where(s => s.Type == OrganogramAreaTypeEnum.Subsector).ToList();
                var stagingAreas = organogramAreas.Where(s => s.Type == OrganogramAreaTypeEnum.Staging).ToList();

                var sectorsFiltered = sectors.Where(s => s.DepartmentStationId == departmentIdToFilter).ToList();
                var stagingAreasFiltered = stagingAreas.Where(s => s.DepartmentStationId == departmentIdToFilter).ToList();

                RenderContractToListFromParentCollection(sectorsFiltered, subsectorFilteredList);
                RenderContractToListFromParentCollection(stagingAreasFiltered, stagingAreaFilteredList);

                if (showSubsectors)
                {
                    // Maps each parent Id to its Subsector children, so the walk below only steps
                    // through Subsector areas.
                    var map = sectors
                        .Where(s => s.ParentAreaId != null)
                        .GroupBy(s => s.ParentAreaId)
                        .ToDictionary(g => g.Key, g => g.ToList());

                    var allChildren = new List<OrganogramArea>();

                    // Breadth-first walk from every matched subsector, collecting Subsector
                    // descendants at any depth. Example: matched S with child T and grandchild U
                    // adds T, then U.
                    var queue = new Queue<OrganogramArea>(sectorsFiltered);

                    while (queue.Count > 0)
                    {
                        var current = queue.Dequeue();

                        if (map.TryGetValue(current.Id, out var children))
                        {
                            foreach (var child in children)
                            {
                                allChildren.Add(child);
                                queue.Enqueue(child);
                            }
                        }
                    }

                    // Descendants come after the stations and the directly matched areas, in walk
                    // order.
                    subsectorFilteredList.AddRange(
                        allChildren.Select(c => new ResourceOrganogramContract
                        {
                            Id = c.Id,
                            Name = FormatCompoundText.Format(": ", false, c.Abbreviation, c.Name),
                            FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                        }));

                    // The set holds every Id already in the Subsector list, stations included, so
                    // a staging area whose parent is a listed station, subsector or descendant is
                    // added next.
                    var sectorIds = new HashSet<Guid>(subsectorFilteredList.Select(s => s.Id!.Value));

                    var subSectorsToAddToStagingAreaArea = stagingAreas
                                            .Where(s => s.ParentAreaId != null && sectorIds.Contains(s.ParentAreaId.Value))
                                            .ToList();

                    stagingAreaFilteredList.AddRange(subSectorsToAddToStagingAreaArea.Select(s => new ResourceOrganogramContract
                    {
                        Id = s.Id,
                        Name = FormatCompoundText.Format(": ", false, s.Abbreviation, s.Name),
                        FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                    }));
                }
            }
            else
            {
                // Without a department, CreateResourceOrganogramContracts takes all areas of the
                // type, or only those without a parent when showSubsectors is false.
                subsectorFilteredList.AddRange(this.CreateResourceOrganogramContracts(organogramAreas, OrganogramAreaTypeEnum.Subsector, showSubsectors));
                stagingAreaFilteredList.AddRange(this.CreateResourceOrganogramContracts(organogramAreas, OrganogramAreaTypeEnum.Staging, showSubsectors));
            }

            result.Add(
                key: OrganogramAreaTypeEnum.Group,
                value: stationsFilteredList);

            result.Add(
                key: OrganogramAreaTypeEnum.Sector,
                value: sectorFilteredList);

            result.Add(
                key: OrganogramAreaTypeEnum.Subsector,
                value: subsectorFilteredList);

            result.Add(
                key: OrganogramAreaTypeEnum.Staging,
                value: stagingAreaFilteredList);

            return result;
        }

        /// <summary>
        /// The condition reduces to: showSubsectors is true, or the area has no ParentAreaId.
        /// Example: with showSubsectors false, a Staging area under a subsector is skipped while a
        /// top-level one stays.
        /// </summary>
        private List<ResourceOrganogramContract> CreateResourceOrganogramContracts(
            List<OrganogramArea> areas,
            OrganogramAreaTypeEnum type,
            bool showSubsectors)
        {
            return areas
              .Where(s => s.Type == type && (showSubsectors || (!showSubsectors && !s.ParentAreaId.HasValue)))
              .Select(s => new ResourceOrganogramContract
              {
                  Id = s.Id,
                  Name = FormatCompoundText.Format(": ", false, s.Abbreviation, s.Name),
                  FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
              }).ToList();
        }

        /// <summary>
        /// Group areas are always included, whether or not they have a parent; showSubsectors only
        /// limits areas of organogramAreaType. Items keep the order of organogramAreas and come
        /// after the two default items when those are requested.
        /// </summary>
        public List<ResourceOrganogramContract> GetResourceOrganogramsAreasByType(
            List<OrganogramArea> organogramAreas,
            OrganogramAreaTypeEnum organogramAreaType,
            bool addAdditionalFilterItems = false,
            bool showSubsectors = true)
        {
            var result = organogramAreas
                .Where(s => s.Type == OrganogramAreaTypeEnum.Group || (s.Type == organogramAreaType && (showSubsectors || (!showSubsectors && !s.ParentAreaId.HasValue))))
                .Select(o => new ResourceOrganogramContract
                {
                    Id = o.Id,
                    Name = FormatCompoundText.Format(": ", false, o.Abbreviation, o.Name),
                    FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                }).ToList();

            if (addAdditionalFilterItems)
            {
                result.Insert(0, new ResourceOrganogramContract { Id = Guid.NewGuid(), FilterType = ResourceOrganogramFilterTypeEnum.All, TranslationKey = "ResourceOrganogramContract_All" });
                result.Insert(1, new ResourceOrganogramContract { Id = Guid.NewGuid(), FilterType = ResourceOrganogramFilterTypeEnum.ExprNone, TranslationKey = "ResourceOrganogramContract_Without" });
            }

            return result;
        }

        /// <summary>
        /// Inserts at positions 0 and 1, so any items already in the list move behind the two
        /// defaults; each call makes new Ids.
        /// </summary>
        internal static void AddDefaultItems(List<ResourceOrganogramContract> list)
        {
            list.Insert(0, new ResourceOrganogramContract { Id = Guid.NewGuid(), FilterType = ResourceOrganogramFilterTypeEnum.All, TranslationKey = "ResourceOrganogramContract_All" });
            list.Insert(1, new ResourceOrganogramContract { Id = Guid.NewGuid(), FilterType = ResourceOrganogramFilterTypeEnum.ExprNone, TranslationKey = "ResourceOrganogramContract_Without" });
        }

        /// <summary>
        /// Appends one Scalar contract per area in the given order, with the label built from
        /// Abbreviation and Name by FormatCompoundText; nothing is filtered here.
        /// </summary>
        internal static void RenderContractToListFromParentCollection(List<OrganogramArea> rootList, List<ResourceOrganogramContract> target)
        {
            target.AddRange(rootList
                .Select(o => new ResourceOrganogramContract
                {
                    Id = o.Id,
                    Name = FormatCompoundText.Format(": ", false, o.Abbreviation, o.Name),
                    FilterType = ResourceOrganogramFilterTypeEnum.Scalar,
                }));
        }
    }
}
