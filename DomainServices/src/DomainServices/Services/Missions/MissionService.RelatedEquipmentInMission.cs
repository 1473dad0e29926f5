/*
 * Reads one mission's equipment plus that of its direct child missions and returns one summary per
 * distinct equipment item. A single read-only query finds the mission by id and keeps only
 * equipment rows whose DeleteDate is null, split into a parent list and a child list marked by
 * IsParent. The two lists are then merged and grouped by equipment id. An item used by both the
 * mission and a child therefore appears once, carrying the resource links of every grouped row.
 */
using Contracts.Import;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService,
        IExportableEntityService<MissionFormImportInputContract>,
        IImportableEntityService<MissionFormImportInputContract>,
        IUniqueEntityService,
        IAddableEntityService<MissionFormImportInputContract>,
        IEditableEntityService<MissionFormImportInputContract>
    {
        /// <summary>
        /// Returns an empty collection when no mission has the given id. Results follow the order
        /// in which each equipment id first appears, so parent equipment comes before child-only
        /// equipment.
        /// </summary>
        public async Task<ICollection<MissionRelatedEquipmentDto>> GetRelatedEquipmentInMission(Guid missionId)
        {
            // Child equipment is read from ChildMissions one level down only. The deletion filter
            // applies to the equipment rows, not to the child missions themselves.
            var mission = await _missionRepository.GetMany(q => q.Id == missionId)
                .Include(x => x.MissionEquipment).ThenInclude(x => x.MissionEquipmentResources).ThenInclude(x => x.MissionResource).ThenInclude(x => x.Resource).ThenInclude(x => x.ResourceSpecialEquipment)
                .Include(x => x.MissionEquipment).ThenInclude(x => x.Equipment)
                .Include(x => x.ChildMissions).ThenInclude(x => x.MissionEquipment).ThenInclude(x => x.MissionEquipmentResources).ThenInclude(x => x.MissionResource).ThenInclude(x => x.Resource).ThenInclude(x => x.ResourceSpecialEquipment)
                .Include(x => x.ChildMissions).ThenInclude(x => x.MissionEquipment).ThenInclude(x => x.Equipment)
                .AsNoTracking()
                .Select(x => new
                {
                    HasChildren = x.ChildMissions.Any(),
                    Equipment = x.MissionEquipment.Where(me => me.DeleteDate == null).Select(me =>
                        new
                        {
                            EquipmentId = me.Equipment.Id,
                            me.Id,
                            me.Requested,
                            me.Equipment.Name,
                            me.Equipment.UnitOfMeasure,
                            me.MissionEquipmentResources,
                            IsParent = true
                        }),
                    ChildEquipment = x.ChildMissions.SelectMany(cm => cm.MissionEquipment).Where(me => me.DeleteDate == null).Select(me =>
                        new
                        {
                            EquipmentId = me.Equipment.Id,
                            me.Id,
                            me.Requested,
                            me.Equipment.Name,
                            me.Equipment.UnitOfMeasure,
                            me.MissionEquipmentResources,
                            IsParent = false
                        })
                })
                .FirstOrDefaultAsync();

            // Concat puts every parent row ahead of every child row, which decides which row each
            // group takes its scalar fields from below.
            var result = mission == null ? new List<MissionRelatedEquipmentDto>() :
                mission.Equipment.Concat(mission.ChildEquipment)
                       .ToList()
                       .GroupBy(me => me.EquipmentId)
                       .Select(g =>
                       {
                           // For example, if equipment X has parent row A (Requested 5) and child
                           // row B (Requested 3), the group is [A, B]. The DTO then takes
                           // MissionEquipmentId A, Requested 5 and IsParentMission true, while
                           // FromResources still gathers the resource links of both A and B.
                           var groupedEquipment = g.First();
                           // Requested in each resource entry is the AmmountLeft of that
                           // resource's special-equipment row for this equipment, or 0 when there
                           // is none. RequestLeft is the link's Requested minus Selected, so 4 and
                           // 1 give 3. ResourceName falls back to Name when DisplayName is null.
                           return new MissionRelatedEquipmentDto
                           {
                               EquipmentId = g.Key,
                               MissionEquipmentId = groupedEquipment.Id,
                               Name = groupedEquipment.Name,
                               Requested = groupedEquipment.Requested,
                               UnitOfMeasure = groupedEquipment.UnitOfMeasure,
                               IsParentMission = groupedEquipment.IsParent,
                               FromResources = g.SelectMany(me => me.MissionEquipmentResources
                                                       .Select(mer => new MissionRelatedEquipmentFromResourcesDto
                                                       {
                                                           MissionResourceId = mer.MissionResourceId,
                                                           Selected = mer.Selected,
                                                           Requested = mer.MissionResource.Resource.ResourceSpecialEquipment.Where(rse => rse.SpecialEquipmentId == me.EquipmentId).FirstOrDefault()?.AmmountLeft ?? 0,
                                                           ResourceId = mer.MissionResource.Resource.Id,
                                                           ResourceName = mer.MissionResource.Resource.DisplayName ?? mer.MissionResource.Resource.Name,
                                                           RequestLeft = mer.Requested - mer.Selected,
                                                           WeightInKg = mer.MissionResource.Resource.WeightInKg,
                                                       })
                               ).ToList(),
                           };
                       }).ToList();

            // An empty list can mean either an unknown mission id or a mission whose equipment
            // rows are all deleted.
            return result;
        }
    }
}
