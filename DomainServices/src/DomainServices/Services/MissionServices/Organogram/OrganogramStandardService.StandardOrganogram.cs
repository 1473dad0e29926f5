/*
 * Reads and updates a mission's organogram areas through organogramAreasRepository. It covers the
 * contact data of the command area and copies a source area onto a target area through
 * AddEditOrganogramStandardItemContract. It checks area nesting with breadth-first walks over
 * ParentAreaId links loaded into memory. Protected helpers send a refresh notification for
 * Mission-type areas, or blank an area's contact and display fields and save it.
 */
using System.Linq.Expressions;


using Common.Enums.EntityEnums;

using DomainModel.Common.Entities;
using DomainModel.Entitites;

using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Mission.Organogram;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;

using OrganogramArea = DomainModel.Entitites.OrganogramArea;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
{
    public async Task UpdatePartialAsync(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        // The target is the Command area of MissionId, and the source is the Command area of
        // MissionAsOrganogramAreaId.
        var newEntity = await organogramAreasRepository.GetAll()
            .FirstOrDefaultAsync(q => q.MissionId == addEditOrganogramItemContract.MissionId && q.Type == OrganogramAreaTypeEnum.Command);

        var dbBaseEntity = await organogramAreasRepository.GetAll()
            .FirstOrDefaultAsync(q => q.MissionId == addEditOrganogramItemContract.MissionAsOrganogramAreaId && q.Type == OrganogramAreaTypeEnum.Command);

        // The source is turned into a contract, and ToUpdatedEntity writes its values onto the
        // target. The result is what gets saved.
        var standardOrganogramAddItem = AddEditOrganogramStandardItemContract.FromEntity(dbBaseEntity);

        var updateEntity = standardOrganogramAddItem.ToUpdatedEntity(newEntity);

        await organogramAreasRepository.UpdateAsync(updateEntity);
    }

    public async Task<GetOrganogramStandardDataContract> GetOrganogramStandardAsync(UserSessionContract userSession, Guid? id)
    {
        // If no Command area matches id, the empty contract is returned with all its contact
        // fields left unset.
        var item = new GetOrganogramStandardDataContract();

        var dbEntity = await organogramAreasRepository.GetAll()
            .Where(q => q.MissionId == id && q.Type == OrganogramAreaTypeEnum.Command)
            .FirstOrDefaultAsync();

        if (dbEntity != null)
        {
            item.Leader = dbEntity.Leader;
            item.Phone = dbEntity.PhoneNumber;
            item.Email = dbEntity.Email;
            item.Mobile = dbEntity.Mobile;
            item.RadioCall = dbEntity.RadioCall;
            item.RadioChannel = dbEntity.RadioChannel;
        }

        return item;
    }

    public async Task UpdateOrganogramStandardAsync(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        // Same copy flow as UpdatePartialAsync, but between the Mission-type areas, and
        // ToUpdatedEntity gets the extra true argument.
        var dbOriginalEntity = await organogramAreasRepository.GetAll()
            .FirstOrDefaultAsync(q => q.MissionId == addEditOrganogramItemContract.MissionAsOrganogramAreaId && q.Type == OrganogramAreaTypeEnum.Mission);

        var dbNewEntity = await organogramAreasRepository.GetAll()
            .FirstOrDefaultAsync(q => q.MissionId == addEditOrganogramItemContract.MissionId && q.Type == OrganogramAreaTypeEnum.Mission);

        var organogramCopy = AddEditOrganogramStandardItemContract.FromEntity(dbOriginalEntity);
        var entity = organogramCopy.ToUpdatedEntity(dbNewEntity, true);
        await organogramAreasRepository.UpdateAsync(entity);
    }

    public async Task<bool> CheckIfAreaInOrganogramDepartmentAsync(Guid missionAreaId, Guid missionId)
    {
        // Only Id and ParentAreaId are fetched for the mission, so the walk below runs in memory.
        var allAreas = await organogramAreasRepository.GetAll()
            .Where(q => q.MissionId == missionId)
            .Select(q => new { q.Id, q.ParentAreaId })
            .ToListAsync();

        // This is every descendant of missionAreaId. The walk below starts at that same area, so
        // the first child it meets is already in this list and true comes back. With no children,
        // the queue empties and the method returns false.
        List<Guid> childAreaIds = await GetChildAreaIdsAsync(missionAreaId, missionId);

        Queue<Guid> areasToProcess = new();
        // Keeps an area from being queued twice if it shows up under more than one dequeued
        // parent.
        var visitedAreas = new HashSet<Guid>();

        areasToProcess.Enqueue(missionAreaId);

        while (areasToProcess.Count > 0)
        {
            var current = areasToProcess.Dequeue();

            var children = allAreas.Where(a => a.ParentAreaId == current).ToList();

            foreach (var child in children)
            {
                if (childAreaIds.Contains(child.Id))
                    return true;

                if (!visitedAreas.Contains(child.Id))
                {
                    visitedAreas.Add(child.Id);
                    areasToProcess.Enqueue(child.Id);
                }
            }
        }

        return false;
    }

    private async Task<List<Guid>> GetChildAreaIdsAsync(Guid missionAreaId, Guid missionId)
    {
        // Runs its own query rather than reusing the list in the caller, so each call hits the
        // database once.
        var allAreas = await organogramAreasRepository.GetAll()
            .Where(q => q.MissionId == missionId)
            .Select(q => new { q.Id, q.ParentAreaId })
            .ToListAsync();

        var result = new List<Guid>();

        var queue = new Queue<Guid>();
        queue.Enqueue(missionAreaId);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();

            // Children are found by scanning the whole list, so each dequeued area costs one pass
            // over allAreas.
            var children = allAreas.Where(a => a.ParentAreaId == current).ToList();

            foreach (var child in children)
            {
                // Ids are collected level by level: direct children first, then grandchildren. The
                // start area itself is never included.
                result.Add(child.Id);
                queue.Enqueue(child.Id);
            }
        }

        return result;
    }

    #region EXTENSION METHODS

    protected async Task InitialUpdateProcessAsync(OrganogramArea entity)
    {
        if (entity.Type == OrganogramAreaTypeEnum.Mission)
        {
            // Needs entity.Mission and its ChildMissions loaded. The first child mission with
            // MissionAsOrganogramArea set supplies the Id, and null means none was found.
            var assignedMission = entity.Mission.ChildMissions
                    .FirstOrDefault(m => m.MissionAsOrganogramArea != null)?.Id;

            // A null or Guid.Empty Id sends no notification.
            if (assignedMission.HasValue && assignedMission != Guid.Empty)
            {
                await CreateRefreshNotification(assignedMission);
            }
        }
    }

    protected async Task OnUpdateClearProcessAsync(OrganogramArea organogramArea)
    {
        // Only these contact and display fields are cleared. Type, MissionId and ParentAreaId stay
        // as they were, so the area remains in place in the tree.
        organogramArea.StagingLeadingChannel = null;
        organogramArea.SectorLeadingChannel = null;
        organogramArea.PhoneNumber = null;
        organogramArea.Mobile = null;
        organogramArea.Fax = null;
        organogramArea.Abbreviation = null;
        organogramArea.Name = null;
        organogramArea.Description = null;
        organogramArea.Email = null;
        organogramArea.RadioCall = null;
        organogramArea.RadioChannel = null;
        organogramArea.Symbol = null;
        organogramArea.SymbolLabel = null;
        organogramArea.DepartmentStation = null;
        organogramArea.Leader = null;
        await organogramAreasRepository.UpdateAsync(organogramArea);
    }
    #endregion

}
