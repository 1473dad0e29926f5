/*
 * Helpers for the organogram service that load area records, collect the ids of descendant areas,
 * and read damages for one area or totals across several areas. The last helper applies an edited
 * organogram item to mission resources by removing some and moving others to the item's area.
 * Every query skips rows with a DeleteDate set. Descendant ids from GetAllChildAreaIds are the
 * kind of list GetDamagedChildren takes.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.MissionServices.Organogram
{
    internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
    {
        /// <summary>
        /// Without a DestinationId in the merge contract, the mission's non-deleted Command area is
        /// the target; otherwise the non-deleted area with that id is used, whatever its mission.
        /// Both queries include MissionResources, Damages and Childrens.
        /// </summary>
        private async Task<OrganogramArea> GetOrganogramAreaRecordAsync(Guid missionId, MergeContract mergeContract)
        {

            if (!mergeContract.DestinationId.HasValue)
            {
                return await this.organogramAreasRepository.GetSingleAsync(a =>
                    a.Type == OrganogramAreaTypeEnum.Command &&
                    a.DeleteDate == null &&
                    a.MissionId == missionId, new[] { nameof(OrganogramArea.MissionResources), nameof(OrganogramArea.Damages), nameof(OrganogramArea.Childrens) }
                );
            }
            else
            {
                return await this.organogramAreasRepository.GetSingleAsync(a =>
                    a.Id == mergeContract.DestinationId.Value &&
                    a.DeleteDate == null, new[] { nameof(OrganogramArea.MissionResources), nameof(OrganogramArea.Damages), nameof(OrganogramArea.Childrens) }
                );
            }
        }

        /// <summary>
        /// Depth-first and one query per area: each child's descendants are appended before the
        /// direct children. Example: A has children B and C, and B has child D; the result for A is
        /// [D, B, C]. A deleted area is not followed, so its descendants are left out.
        /// </summary>
        private async Task<List<Guid>> GetAllChildAreaIds(Guid areaId, Guid missionId)
        {
            var result = new List<Guid>();
            var directChildren = await organogramAreasRepository
                .GetMany(a => a.ParentAreaId == areaId && a.DeleteDate == null)
                .Select(a => a.Id)
                .ToListAsync();

            foreach (var child in directChildren)
            {
                result.AddRange(await GetAllChildAreaIds(child, missionId));
            }

            result.AddRange(directChildren);

            return result;
        }

        /// <summary>
        /// Damages of this one area only, each mapped as is; unlike GetDamagedChildren nothing is
        /// grouped or summed.
        /// </summary>
        private List<GetOrganogramDataDamageContract> GetDamages(Guid organogramAreaId)
        {
            return damagesRepository
                .GetMany(a => a.AreaId == organogramAreaId && a.DeleteDate == null)
                .Select(a => new GetOrganogramDataDamageContract(a))
                .ToList();
        }

        /// <summary>
        /// An empty id list returns an empty result without a query. Otherwise damages are loaded
        /// and then grouped in memory by SymbolId. ShortName and Description come from the first
        /// damage of each group. Example: counts 2, null and 3 under one symbol give Count 5.
        /// </summary>
        private async Task<List<GetOrganogramDataDamageContract>> GetDamagedChildren(List<Guid> childAreaIds)
        {
            if (!childAreaIds.Any()) return new List<GetOrganogramDataDamageContract>();

            return (await damagesRepository.GetMany(a => childAreaIds.Contains(a.AreaId) && a.DeleteDate == null).ToListAsync())
                .GroupBy(d => d.SymbolId)
                .Select(g => new GetOrganogramDataDamageContract
                {
                    SymbolId = g.Key,
                    Count = g.Sum(d => (d.Count ?? 0)),
                    ShortName = g.First().ShortName,
                    Description = g.First().Description
                })
                .ToList();
        }

        /// <summary>
        /// Ids of all symbols in the IncidentPoiType category, with no check on DeleteDate.
        /// </summary>
        private List<Guid> GetSymbolIds()
        {
            return symbolsRepository.GetMany(a => a.SymbolCategoryEnum == SymbolCategoryEnum.IncidentPoiType).Select(a => a.Id).ToList();
        }

        /// <summary>
        /// Resources listed under RemovedItems are deleted and those under ChangedItems are moved
        /// to item.OrganogramAreaId. No save is called here.
        /// </summary>
        private async Task UpdateAffectedResourceMissions(GetOrganogramStandardDataContract item, Guid? missionId)
        {
            // The area list is loaded first so that later resource queries can filter by the
            // mission ids it yields.
            var organogramMissionIds = (await this.organogramAreasRepository.GetMany(oa => oa.MissionId == missionId && oa.DeleteDate == null).ToListAsync()).Select(oa => oa.MissionId);

            var resourceIdsToRemove = item.RemovedItems
                .Where(i => i.AffectedResources != null)
                .SelectMany(r => r.AffectedResources.Where(ar => ar.ResourceType == new OrganogramDropDownItem() { Id = (int)MissionResourceTypeEnum.Standard }))
                .Select(a => a.Id).ToList();

            // Only resources whose MissionId matches one from the area list are removed.
            var resourcesToRemove = await this.missionResourcesRepository.GetMany(a => resourceIdsToRemove.Contains(a.Id) && organogramMissionIds.Contains(a.MissionId)).ToListAsync();

            this.missionResourcesRepository.RemoveRange(resourcesToRemove);

            var resourceIdsToAdd = item.ChangedItems
                .Where(i => i.AffectedResources != null)
                .SelectMany(r => r.AffectedResources.Where(a => a.ResourceType == new OrganogramDropDownItem() { Id = (int)MissionResourceTypeEnum.Standard })).Select(a => a.Id).ToList();

            var resourcesToAdd = await this.missionResourcesRepository.GetMany(a => resourceIdsToAdd.Contains(a.Id) && organogramMissionIds.Contains(a.MissionId)).ToListAsync();

            foreach (var resource in resourcesToAdd)
            {
                // Unlike the filter above, this list counts ids of every resource type.
                var affectedResourcesIds = item.ChangedItems.Where(c => c.AffectedResources != null).SelectMany(c => c.AffectedResources).Select(a => a.Id).ToList();

                // Each loaded resource is reassigned to the item's area, and its leading flag is
                // recomputed on the next line.
                resource.MissionAreaId = item.OrganogramAreaId;
                resource.IsOrganogramAreaLeadingResource = affectedResourcesIds.Contains(resource.Id); ;

                this.missionResourcesRepository.Update(resource);
            }
        }
    }
}
