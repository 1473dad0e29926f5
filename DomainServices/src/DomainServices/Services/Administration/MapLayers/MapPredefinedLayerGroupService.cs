/*
 * Manages predefined map layer groups: reading them as nested trees, flat lists or edit forms, and
 * creating, editing, moving and deleting groups and their layer memberships. Reads start from
 * GetLayersGroupsEntities, which loads every group with its membership rows and their layers; the
 * tree builder nests the groups, and getTargetGroup finds each group's node so its layer nodes can
 * be appended. Writes go through the synchronization subservice inside a transaction scope, and
 * stored events are published only after the commit. Membership changes delete a group's existing
 * membership rows first and then hand Update the complete member list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contracts.Administration.MapLayers;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import.PredefinedLayerGroup;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.MapLayers
{
    public class MapPredefinedLayerGroupService : IMapPredefinedLayerGroupService
    {
        /// <summary>
        /// Supplies the shared data-context scopes and the transaction scopes that the write
        /// methods open around their repository and subservice calls.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<MapPredefinedLayerGroup> predefinedLayerGroupRepository;
        private readonly IRepository<MapPredefinedLayer> predefinedLayerRepository;
        private readonly IRepository<MapPredefinedLayerGroupLayer> predefinedLayerGroupLayerRepository;
        private readonly IMapPredefinedLayerGroupSynchronizationSubservice synchronizationSubservice;
        private readonly ITreeBuilderService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract> treeBuilderService;
        private readonly IMapPredefinedLayerService mapPredefinedLayerService;
        /// <summary>
        /// Read only by GetAllForMapEidt, to check a map's processing and geolocation flags.
        /// </summary>
        private IRepository<Map> mapRepository;

        public MapPredefinedLayerGroupService(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<MapPredefinedLayerGroup> predefinedLayerGroupRepository,
            IRepository<MapPredefinedLayer> predefinedLayerRepository,
            IRepository<MapPredefinedLayerGroupLayer> predefinedLayerGroupLayerRepository,
            IMapPredefinedLayerGroupSynchronizationSubservice synchronizationSubservice,
            ITreeBuilderService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract> treeBuilderService,
            IMapPredefinedLayerService mapPredefinedLayerService,
            IRepository<Map> mapRepository)
        {
            this.dataContextProvider = dataContextProvider;
            this.predefinedLayerGroupRepository = predefinedLayerGroupRepository;
            this.predefinedLayerRepository = predefinedLayerRepository;
            this.predefinedLayerGroupLayerRepository = predefinedLayerGroupLayerRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.treeBuilderService = treeBuilderService;
            this.mapPredefinedLayerService = mapPredefinedLayerService;
            this.mapRepository = mapRepository;
        }

        /// <summary>
        /// Returns the full tree shown in the layer administration. Groups are nested by the tree
        /// builder, each group's layer nodes are appended to its Children, and layers that belong
        /// to no group become root nodes with Type "Layer". The root list is sorted by name, so
        /// loose layers and top-level groups interleave: groups "Roads" and "Water" with a loose
        /// layer "Parks" come out as Parks, Roads, Water.
        /// </summary>
        public async Task<List<GetMapPredefinedLayerGroupContract>> GetAll()
        {
            var groups = await GetLayersGroupsEntities();

            var layers = await this.mapPredefinedLayerService.GetAllNotUnderGroup();

            var treeContracts = this.treeBuilderService.Build(groups);
            foreach (var group in groups)
            {
                // The search walks the whole tree because Build nests child groups, so most groups
                // are not at root level; a null result means the group has no node in the built
                // tree.
                var target = getTargetGroup(treeContracts, group.Id);
                if (target != null)
                {
                    // Layer nodes go after any child groups that Build already placed in Children,
                    // and they are sorted only among themselves.
                    target.Children.AddRange(target.LayersAsGroups.OrderBy(x => x.layer.Name));
                }
            }

            foreach (var entity in layers)
            {
                var contract = new GetMapPredefinedLayerGroupContract
                {
                    Name = entity.Name,
                    Type = "Layer",
                    Id = entity.Id,
                    ParentId = null,
                    Order = 0,
                    LoadAutomaticallyOnMap = entity.LoadAutomaticallyOnMap,
                };
                // One GetEditForm call is made per ungrouped layer so each root layer node carries
                // the full layer data; ten loose layers mean ten extra lookups.
                var layerEditLayer = await this.mapPredefinedLayerService.GetEditForm(entity.Id);
                contract.layer = layerEditLayer.Layer;
                treeContracts.Add(contract);
            }

            return treeContracts.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Gives one contract per group with no nesting, keeping ParentId so callers can rebuild
        /// the hierarchy. Count is the number of membership rows, which are present because
        /// GetLayersGroupsEntities eagerly loads Layers. The order is the name order of the query.
        /// </summary>
        public async Task<List<GetMapPredefinedLayerGroupContract>> GetFlattenGroups()
        {
            var groups = new List<GetMapPredefinedLayerGroupContract>();
            var groupEnitites = await GetLayersGroupsEntities();
            foreach (var entity in groupEnitites)
            {
                groups.Add(new GetMapPredefinedLayerGroupContract
                {
                    Id = entity.Id,
                    Name = entity.Name,
                    ParentId = entity.ParentId,
                    Count = entity.Layers.Count,
                    LoadAutomaticallyOnMap = entity.LoadAutomaticallyOnMap
                });
            }

            return groups;
        }

        /// <summary>
        /// Returns an empty list unless the map has not been processed yet and supports
        /// geolocation; only then does it return the group tree. For example, a processed map or
        /// one without geolocation gets no groups.
        /// </summary>
        public async Task<List<GetMapPredefinedLayerGroupContract>> GetAllForMapEidt(Guid mapId)
        {
            var view = new List<GetMapPredefinedLayerGroupContract>();
            var map = await mapRepository.GetSingleByIdAsync(mapId);
            if (!map.WasProcessed && map.IsMapSupportingGeolocation)
            {
                view = await this.GetOnlyGroups();
            }

            return view;
        }

        /// <summary>
        /// Same group tree as GetAll, but with no loose layer nodes, with appended layer nodes left
        /// in their loaded order, and with roots in the order Build returns them.
        /// </summary>
        public async Task<List<GetMapPredefinedLayerGroupContract>> GetOnlyGroups()
        {
            var groups = await GetLayersGroupsEntities();
            var treeContracts = this.treeBuilderService.Build(groups);
            foreach (var group in groups)
            {
                var target = getTargetGroup(treeContracts, group.Id);
                if (target != null)
                {
                    target.Children.AddRange(target.LayersAsGroups);
                }
            }

            return treeContracts;
        }

        /// <summary>
        /// Depth-first, pre-order search: a node is checked before its children, the first match is
        /// returned, and null comes back when no node in the tree has the id. Each visited node
        /// needs a non-null Children list for the recursion.
        /// </summary>
        GetMapPredefinedLayerGroupContract getTargetGroup(List<GetMapPredefinedLayerGroupContract> tree, Guid id)
        {
            foreach (var node in tree)
            {
                if (node.Id == id)
                {
                    return node;
                }

                var result = getTargetGroup(node.Children, id);
                if (result != null) return result;
            }

            return null;
        }

        /// <summary>
        /// Collects the ids of every node below the given node, depth-first, not including the node
        /// itself. For A with child group B, which holds a layer node L, the result is B's id
        /// followed by L's id.
        /// </summary>
        private List<Guid> GetAllChildrenIds(GetMapPredefinedLayerGroupContract node)
        {
            List<Guid> childGuids = new();
            // The early return happens only for an empty Children list.
            if (node.Children?.Count == 0) return childGuids;

            foreach (var child in node.Children)
            {
                childGuids.Add(child.Id);
                childGuids.AddRange(GetAllChildrenIds(child));
            }

            return childGuids;
        }
        
        /// <summary>
        /// Adds the layer through the layer service and, when that succeeds and a GroupId is given,
        /// rebuilds the group's member list from its edit form with the new layer appended and
        /// saves it. The add result is returned as is, whether or not the group step ran.
        /// </summary>
        public async Task<AddOperationResultContract> AddLayerAndAssignToGroup(
            MapPredefinedLayerInputContract addContract,
            SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // Guid.Empty marks a failed add or one that returned no id; either case skips the
            // group assignment.
            var contractResultId = Guid.Empty;
            var contractResult = await this.mapPredefinedLayerService.Add(addContract, syncedEntityParams);
            if (contractResult.Success && contractResult.Id.HasValue)
            {
                contractResultId = contractResult.Id.Value;
            }

            if (contractResultId != Guid.Empty && addContract.GroupId.HasValue)
            {
                var layerContract = await this.mapPredefinedLayerService.GetEditForm(contractResultId);
                var groupForm = await GetEditForm(addContract.GroupId.Value);
                var groupInputContract = new MapPredefinedLayerGroupInputContract
                {
                    Id = groupForm.Id,
                    Name = groupForm.Name,
                    ParentId = groupForm.ParentId,
                    LoadAutomaticallyOnMap = groupForm.LoadAutomaticallyOnMap,
                    Members = new()
                };
                foreach (var member in groupForm.Members)
                {
                    var inputMember = new MapPredefinedLayerGroupInputContract.MapPredefinedLayerGroupInputMember
                    {
                        Id = member.Id,
                        Order = member.Order
                    };
                    groupInputContract.Members.Add(inputMember);
                }

                // The new member's Order is left at its default, so its position depends on how
                // orders are compared among the existing members.
                var inputMemberNew = new MapPredefinedLayerGroupInputContract.MapPredefinedLayerGroupInputMember()
                {
                    Id = layerContract.Layer.Id,
                };
                groupInputContract.Members.Add(inputMemberNew);

                using var scope = this.dataContextProvider.CreateTransactionScope();
                {
                    //проверить состав группы, он в единственном экземпляре
                    var currentMembers = await this.predefinedLayerGroupLayerRepository.GetAll()
                        .Where(d => d.MapPredefinedLayerGroupId == groupInputContract.Id)
                        .ToListAsync();
                    // The old membership rows are deleted inside the transaction scope, which is
                    // committed only after Update has received the full list: the old members plus
                    // the new layer.
                    if (currentMembers.Any())
                    {
                        await this.predefinedLayerGroupLayerRepository.DeleteRangeAsync(currentMembers);
                    }

                    await this.synchronizationSubservice.Update(
                        groupInputContract,
                        new SynchronizationModificationParams(null, false));

                    await scope.CommitAsync();
                    // Publishing runs after CommitAsync, so events are sent only once the
                    // membership change has been saved.
                    await this.synchronizationSubservice.PublishStoredEvents();
                }
            }

            return contractResult;
        }

        /// <summary>
        /// The timestamp is resolved once, so both deletes share it. The same id list goes to the
        /// group delete and to the layer service, which lets one call carry group ids and layer ids
        /// together.
        /// </summary>
        public async Task<OperationResultContract> DeleteManyGroupsAndLayers(
            ListIdsContract deleteContract,
            DateTime? dateDeleted = null)
        {
            dateDeleted ??= DateTime.UtcNow;
            await this.DeleteMany(deleteContract, dateDeleted);
            await this.mapPredefinedLayerService.DeleteMany(deleteContract, dateDeleted);
            return new OperationResultContract();
        }

        /// <summary>
        /// contract.Id may name either a group or a layer; whether a group with that id exists
        /// decides the branch. A group gets a new ParentId after a cycle check, while a layer loses
        /// its current membership and is added to the new group, or made ungrouped.
        /// </summary>
        public async Task<OperationResultContract> ChangeParent(
            LayerGroupParentChangeContract contract,
            DateTime? dateModified = null,
            SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            // The shared data-context scope spans both branches, so the reads, deletes and updates
            // below run against one context.
            using var scope = this.dataContextProvider.CreateSharedDataContextScope();

            if (contract == null)
            {
                throw new ArgumentNullException("editContract is null");
            }

            var editGroupContract = new MapPredefinedLayerGroupInputContract();
            var groupEntity = await this.predefinedLayerGroupRepository.GetFirstOrDefaultAsync(x => x.Id == contract.Id);

            if (groupEntity != null)
            {
                //получить дерево групп
                var tree = await this.GetAll();
                //target node
                var targetGroup = this.getTargetGroup(tree, contract.Id);
                //его дети
                var childrenIds = GetAllChildrenIds(targetGroup);

                // Rejects a move under the group itself or one of its own descendants, which would
                // create a cycle. A null NewParentId skips this check because the group becomes a root.
                if (contract.NewParentId != null && (contract.NewParentId == contract.Id || childrenIds.Contains(contract.NewParentId.Value)))
                    throw new ArgumentException("Error New Parent");

                // Only ParentId changes on the entity; a null or empty NewParentId makes the group a
                // root. FillFromEntity then copies it into the contract sent to Update.
                groupEntity.ParentId = contract.NewParentId != Guid.Empty ? contract.NewParentId : null;
                editGroupContract.FillFromEntity(groupEntity);
                // Members is set to null after FillFromEntity. This branch deletes no membership
                // rows, unlike the layer branch below.
                editGroupContract.Members = null;

                using var innerScope = this.dataContextProvider.CreateTransactionScope();
                await this.synchronizationSubservice.Update(editGroupContract, new SynchronizationModificationParams(syncedEntityParams, false));

                await innerScope.CommitAsync();
                await this.synchronizationSubservice.PublishStoredEvents();
            }
            else
            {
                // Only the first membership row found for the layer is removed, so a layer is
                // expected to be in at most one group.
                using var innerScope = this.dataContextProvider.CreateTransactionScope();
                var currentMemberLayer = await this.predefinedLayerGroupLayerRepository.GetFirstOrDefaultAsync(x => x.MapPredefinedLayerId == contract.Id);

                if (currentMemberLayer != null)
                {
                    var previousGroupEntity = await this.predefinedLayerGroupRepository.GetAll("Layers")
                        .FirstOrDefaultAsync(x => x.Id == currentMemberLayer.MapPredefinedLayerGroupId);

                    await this.predefinedLayerGroupLayerRepository.DeleteAsync(currentMemberLayer);

                    var deleteContract = new ListIdsContract();
                    deleteContract.Ids.Add(currentMemberLayer.Id);

                    // The delete event carries the membership row's id and that row's SiteId,
                    // stamped with the current UTC time.
                    await this.synchronizationSubservice.PublishDeleteEvent(deleteContract, DateTime.UtcNow, currentMemberLayer.SiteId);
                }

                // Both null and Guid.Empty mean "no new group"; in that case the else branch
                // clears the layer's GroupId.
                if (contract.NewParentId != null && contract.NewParentId != Guid.Empty)
                {
                    var newGroupEntity = await this.predefinedLayerGroupRepository.GetAll()
                        .Where(x => x.Id == contract.NewParentId)
                        .Include(x => x.Layers)
                        .FirstOrDefaultAsync();
                    var newGroupContract = new MapPredefinedLayerGroupInputContract();
                    // The new group is loaded with its Layers so FillFromEntity can carry its
                    // existing members into the contract.
                    newGroupContract.FillFromEntity(newGroupEntity);
                    // Members can still be null after filling, so a list is created before the
                    // moved layer is added.
                    if (newGroupContract.Members == null)
                        newGroupContract.Members = new();

                    // The moved layer joins the new group with Order 0.
                    var inputMemberNew = new MapPredefinedLayerGroupInputContract.MapPredefinedLayerGroupInputMember()
                    {
                        Id = contract.Id,
                        Order = 0
                    };
                    newGroupContract.Members.Add(inputMemberNew);

                    //проверить состав группы, он в единственном экземпляре
                    var currentMembers = await this.predefinedLayerGroupLayerRepository.GetAll()
                        .Where(d => d.MapPredefinedLayerGroupId == newGroupContract.Id)
                        .ToListAsync();
                    if (currentMembers.Any())
                    {
                        await this.predefinedLayerGroupLayerRepository.DeleteRangeAsync(currentMembers);
                    }

                    await this.synchronizationSubservice.Update(newGroupContract,
                        new SynchronizationModificationParams(syncedEntityParams, false));

                    // The layer's own GroupId is also set to the new group, through the layer
                    // service's Edit, inside the same transaction.
                    var layerEntity = await this.predefinedLayerRepository.GetSingleByIdAsync(contract.Id);
                    var layerContract = new MapPredefinedLayerInputContract(layerEntity);
                    layerContract.GroupId = contract.NewParentId;
                    await this.mapPredefinedLayerService.Edit(layerContract);
                }
                else
                {
                    var layerEntity = await this.predefinedLayerRepository.GetSingleByIdAsync(contract.Id);
                    var layerContract = new MapPredefinedLayerInputContract(layerEntity);
                    layerContract.GroupId = null;
                    await this.mapPredefinedLayerService.Edit(layerContract);
                }

                // One commit covers the membership removal, the new group's member list and the
                // layer edit; stored events are published only after it.
                await innerScope.CommitAsync();
                await this.synchronizationSubservice.PublishStoredEvents();
            }

            return new();
        }

        /// <summary>
        /// Blank form for creating a group, with every predefined layer offered as a possible
        /// member.
        /// </summary>
        public async Task<MapPredefinedLayerGroupFormContract> GetForm()
        {
            return new MapPredefinedLayerGroupFormContract
            {
                AvailableLayers = await this.GetAvailableLayers()
            };
        }

        /// <summary>
        /// Loads the group with its membership rows and each row's layer, and maps the members
        /// sorted by their Order. AvailableLayers lists all layers, including those already in the
        /// group.
        /// </summary>
        public async Task<MapPredefinedLayerGroupFormContract> GetEditForm(Guid id)
        {
            var layer = await this.predefinedLayerGroupRepository.GetSingleByIdAsync(id, $"Layers", "Layers.Layer");
            return new MapPredefinedLayerGroupFormContract
            {
                Id = layer.Id,
                Name = layer.Name,
                ParentId = layer.ParentId,
                LoadAutomaticallyOnMap = layer.LoadAutomaticallyOnMap,
                Members = layer.Layers.Select(member => new MapPredefinedLayerGroupFormContract.MapPredefinedLayerGroupMember
                {
                    Id = member.Layer.Id,
                    Name = member.Layer.Name,
                    Url = member.Layer.Url,
                    FileName = member.Layer.FileName,
                    LayerType = member.Layer.LayerType,
                    UrlLayerType = member.Layer.UrlLayerType,
                    Order = member.Order
                }).OrderBy(r => r.Order).ToList(),
                AvailableLayers = await this.GetAvailableLayers()
            };
        }

        /// <summary>
        /// Opens no transaction scope and makes no PublishStoredEvents call, unlike Edit. Once the
        /// subservice returns an entity, the result is always reported as successful with an empty
        /// message.
        /// </summary>
        public async Task<AddOperationResultContract> Add(MapPredefinedLayerGroupInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            using var scope = this.dataContextProvider.CreateSharedDataContextScope();
            var entity = await this.synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            var result = new AddOperationResultContract(entity.Id, true, "");

            return result;
        }

        /// <summary>
        /// The null check runs after the shared scope is opened. The update runs inside a
        /// transaction, and events are published only after the commit.
        /// </summary>
        public async Task<OperationResultContract> Edit(MapPredefinedLayerGroupInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using var scope = this.dataContextProvider.CreateSharedDataContextScope();

            if (editContract == null)
            {
                throw new ArgumentNullException("editContract is null");
            }

            using var innerScope = this.dataContextProvider.CreateTransactionScope();
            await this.synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, false));

            await innerScope.CommitAsync();
            await this.synchronizationSubservice.PublishStoredEvents();

            return new OperationResultContract();
        }

        /// <summary>
        /// Membership rows go first so that no row still points at a group when the groups are
        /// removed. A single delete event is published only if at least one group matched, and it
        /// uses the first matched group's SiteId for the whole id list.
        /// </summary>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            await this.DeletePredefinedLayerGroupLayers(deleteContract);
            var groups = await this.predefinedLayerGroupRepository.GetMany(a => deleteContract.Ids.Contains(a.Id))
                .ToListAsync();
            await this.predefinedLayerGroupRepository.DeleteRangeAsync(groups);

            if (groups.Any())
            {
                await this.synchronizationSubservice.PublishDeleteEvent(deleteContract,
                    dateDeleted ?? DateTime.UtcNow, groups.First().SiteId);
            }

            return new OperationResultContract();
        }

        /// <summary>
        /// Rows are matched through the Group navigation's Id; an empty result skips the delete
        /// call.
        /// </summary>
        private async Task DeletePredefinedLayerGroupLayers(ListIdsContract deleteContract)
        {
            var predefinedLayerGroupLayers = await this.predefinedLayerGroupLayerRepository
                .GetMany(s => deleteContract.Ids.Contains(s.Group.Id)).ToListAsync();

            if (predefinedLayerGroupLayers.Any())
            {
                await this.predefinedLayerGroupLayerRepository.DeleteRangeAsync(predefinedLayerGroupLayers);
            }
        }

        /// <summary>
        /// Only the input is trimmed, and stored names are compared as saved: " Roads " matches a
        /// stored "Roads" but not a stored " Roads". A null excludeId excludes no group.
        /// </summary>
        public async Task<bool> IsExistingName(string name, Guid? excludeId)
        {
            return await this.predefinedLayerGroupRepository.AnyAsync(x => x.Name == name.Trim() && x.Id != excludeId);
        }

        /// <summary>
        /// Lists every predefined layer with no filter, projected in the query so only the listed
        /// columns are read.
        /// </summary>
        private async Task<List<MapPredefinedLayerGroupFormContract.MapPredefinedLayerGroupPotentialMember>> GetAvailableLayers()
        {
            return await this.predefinedLayerRepository.GetAll()
                .Select(layer => new MapPredefinedLayerGroupFormContract.MapPredefinedLayerGroupPotentialMember
                {
                    Id = layer.Id,
                    Name = layer.Name,
                    Url = layer.Url,
                    UrlLayerType = layer.UrlLayerType,
                    FileName = layer.FileName,
                    LayerType = layer.LayerType
                }).ToListAsync();
        }

        /// <summary>
        /// Returns an unexecuted, name-sorted query that GetUniqueValues and GetEntitesToExport
        /// build on.
        /// </summary>
        public IQueryable<MapPredefinedLayerGroup> CreateGetAllQuery()
        {
            return this.predefinedLayerGroupRepository.GetAll().OrderBy(b => b.Name);
        }

        /// <summary>
        /// The query selects only Id and Name without change tracking; each pair is then wrapped in
        /// memory as a single-value UniqueValueContract.
        /// </summary>
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            var groups = await this.CreateGetAllQuery()
                .AsNoTracking()
                .Select(x => new { x.Id, x.Name })
                .ToListAsync();

            return groups
                .Select(x => new UniqueValueContract(
                    id: x.Id,
                    values: new List<string> { x.Name }))
                .ToList();
        }

        /// <summary>
        /// Exports every group in name order through the contract's entity constructor.
        /// </summary>
        public async Task<IList<MapPredefinedLayerGroupInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            return await this.CreateGetAllQuery()
                .Select(s => new MapPredefinedLayerGroupInputContract(s))
                .ToListAsync();
        }

        /// <summary>
        /// The string include path "Layers.Layer" loads membership rows and their layers so the
        /// import contract's constructor can read the members; no ordering is applied.
        /// </summary>
        public async Task<IList<MapPredefinedLayerGroupInputImportContract>> GetEntitesGroupToExport(List<Guid> entityIds = null)
        {
            return await this.predefinedLayerGroupRepository.GetAll("Layers.Layer")
                .Select(x => new MapPredefinedLayerGroupInputImportContract(x))
                .ToListAsync();
        }

        /// <summary>
        /// Eager loads both levels, membership rows and their layers, and sorts by name. GetAll,
        /// GetOnlyGroups and GetFlattenGroups all read Layers from these entities.
        /// </summary>
        private async Task<List<MapPredefinedLayerGroup>> GetLayersGroupsEntities()
        {
            var groups = await predefinedLayerGroupRepository.GetAll().Include(x => x.Layers)
                .ThenInclude(layer => layer.Layer)
                .OrderBy(x => x.Name).ToListAsync();
            return groups;
        }

        /// <summary>
        /// Returns null when no group has the id; membership rows are not loaded.
        /// </summary>
        public async Task<MapPredefinedLayerGroup> GetGroupEntity(Guid Id)
        {
            var contract = await predefinedLayerGroupRepository.GetSingleOrDefaultAsync(x => x.Id == Id);
            return contract;
        }
    }
}
