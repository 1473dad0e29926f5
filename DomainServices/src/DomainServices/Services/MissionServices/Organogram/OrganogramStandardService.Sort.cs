using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Map;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.MissionServices.Organogram;

/// <summary>
/// Implementation of organogram area' service, based on the common service. This is for standard organogram areas, in contrast to the standalone ones
/// </summary>
internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
{
    public async Task<SortSectorsResultContract> Sort(SortContract sortContract, DateTime? dateModified = null)
    {
        // One timestamp is taken up front so the sync event carries the caller's modification date
        // when given.
        var utcNow = dateModified ?? DateTime.UtcNow;

        using var transactionScope = dataContextProvider.CreateTransactionScope();

        {
            var organogramArea = organogramAreasRepository.GetSingle(x => x.Id == sortContract.SourceId);

            // Top-level sectors are siblings within their mission, nested ones within their parent
            // area; deleted areas and non-sectors are left out of the renumbering.
            var organogramAreasQuery = organogramArea.ParentAreaId is null
                ? organogramAreasRepository.GetMany(q => q.MissionId == organogramArea.MissionId && q.ParentAreaId == null && q.DeleteDate == null && q.Type == OrganogramAreaTypeEnum.Sector)
                : organogramAreasRepository.GetMany(q => q.ParentAreaId == organogramArea.ParentAreaId && q.DeleteDate == null && q.Type == OrganogramAreaTypeEnum.Sector);
            
            var organogramAreas = organogramAreasQuery.OrderBy(q => q.SortingIndex).ToList();

            // The source area is removed by reference, so it must be the same tracked instance the
            // sibling query returned; otherwise it would appear twice in the list.
            organogramAreas.Remove(organogramArea);
            // DestinationIndex must lie between 0 and the number of sibling sectors, counting the
            // moved one; any other value makes Insert throw before anything is saved.
            organogramAreas.Insert(sortContract.DestinationIndex, organogramArea);

            // Every sibling is renumbered from 0, closing gaps and duplicates; moving the sector
            // at index 3 to index 0 in a list of four gives the order 3,0,1,2 stored as 0,1,2,3.
            for (var index = 0; index < organogramAreas.Count; index++)
            {
                organogramAreas[index].SortingIndex = index;

                await organogramHistoryService.AddHistory(organogramAreas[index]);
                await organogramAreasRepository.UpdateAsync(organogramAreas[index]);
            }

            await transactionScope.CommitAsync();
            // The notification and the sync event are sent only after the commit, so clients never
            // receive an order that was rolled back.
            await CreateRefreshNotification(organogramArea.MissionId);
            await organogramSynchronizationSubservice.PublishSortOrganogramAreaEvent(sortContract, sortContract.SourceId, organogramArea.MissionId!.Value, utcNow, organogramArea.SiteId);
        }

        return new SortSectorsResultContract { Success = true };
    }

    public async Task UpdateSubsectorCoordinates(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {        
        // Only the first subsector under the mission's organogram area is updated; if there is
        // none, nothing happens.
        var subsector = await organogramAreasRepository.GetAll().Where(q => q.MissionId == addEditOrganogramItemContract.MissionId && q.Type == OrganogramAreaTypeEnum.Mission).SelectMany(q => q.MissionAsOrganogramArea.OrganogramAreas).FirstOrDefaultAsync(q => q.Type == OrganogramAreaTypeEnum.Subsector);

        if (subsector != null)
        {
            subsector = addEditOrganogramItemContract.ToUpdatedEntity(subsector, true);
            await organogramAreasRepository.UpdateAsync(subsector);
        }
    }
}

/// <summary>
/// Returns a collection of items, sorted by their "parent" property, and by sorting update fields for every resulting branch.
/// Items are at first group by their parent, and every 'parent' group is then sorted. The groups are sorted by the items' update date
/// </summary>
public class OrganogramsWithParentSorterService : ItemsWithParentSorterService<OrganogramArea>
{
}
