/*
 * Merges one organogram area into another, reorders the areas that share a parent, and counts
 * Command-type areas for a mission. Both public operations run inside a transaction scope from
 * dataContextProvider. Each writes its changes and history and queues a receivers/senders request
 * for the mission before committing. Only after the commit does each send a refresh notification
 * and publish a synchronization event. Sorting first fills the sort contract's upper-layer area
 * list when that list is empty, then picks one of two value-setting paths depending on whether the
 * list has entries.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using DocumentFormat.OpenXml.Spreadsheet;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Dto.Mission;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.OrganogramAreas;
using Framework.DataAccess.DataContext.DataContextProvider;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using Microsoft.AspNetCore.SignalR;
using NLog;
using Microsoft.Extensions.DependencyInjection;
using System.Runtime.InteropServices.JavaScript;
using DocumentFormat.OpenXml;
using DomainServices.Dto;
using DomainServices.Exceptions;
using DomainServices.Interfaces;
using Autofac;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Interfaces.Resources;
using DomainServices.Services.MissionServices;
using Framework.DataAccess.DataContext.Repositories;
using DevExpress.XtraReports.UI;
using DomainServices.Dto.Common;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Mission.Organogram;
using Microsoft.VisualBasic;
using Action = System.Action;
using Formation = DomainSerializationDataContracts.StandardContracts.Mission.Formation;
using SixLabors.Fonts;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
{
    /// <summary>
    /// Counts Command-type areas in the contract's mission. With a ParentId, only direct children
    /// of that parent are counted. Without one, every Command area in the mission is counted,
    /// whatever its parent.
    /// </summary>
    private async Task<int> GetNodeCommanderCountAsync(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        var query = organogramAreasRepository.GetAll();

        if (addEditOrganogramItemContract.ParentId == null) // paretni layer
        {
            query = query.Where(q => q.MissionId == addEditOrganogramItemContract.MissionId && q.Type == OrganogramAreaTypeEnum.Command);
            return await query.CountAsync();
        }

        query = query.Where(q => q.ParentAreaId == addEditOrganogramItemContract.ParentId && q.MissionId == addEditOrganogramItemContract.MissionId && q.Type == OrganogramAreaTypeEnum.Command);

        return await query.CountAsync();
    }

    /// <summary>
    /// One timestamp, either the caller's dateModified or UtcNow, is used for the destination's
    /// DateModified, the source's DeleteDate and the published merge event, so all three match.
    /// </summary>
    public async Task<MergeSectorsResultContract> MergeSectors(MergeContract mergeContract, DateTime? dateModified = null)
    { 
        using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            var curentTime = dateModified ?? DateTime.UtcNow;

            // Captured before anything is changed, so the returned structure-change data describes
            // the state before the merge.
            var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenMergeOrSubItem(mergeContract.SourceId, mergeContract.DestinationId, OrganogramStructureChangeModeEnum.Merge, mergeContract.RoleId);

            // Resources, damages, children and markers are loaded with the source so that the
            // merge steps below can read them.
            var source = await organogramAreasRepository.GetSingleByIdAsync(mergeContract.SourceId, "MissionResources", "Damages", "Childrens", "Markers");

            // source.MissionId.Value throws InvalidOperationException if the source has no
            // mission.
            var destination = await CommandXGetChildById(source.MissionId.Value, mergeContract);

            CompleteNoteInformation(source, destination, curentTime);
            MergeInformation(source, destination);
            destination.DateModified = curentTime;

            await organogramAreasRepository.UpdateAsync(destination);
            // Messages are moved to the destination while the source is still live, before its
            // marker is removed and it is marked deleted.
            await communicationMessagesOrganogramAreaSubservice.ReassignMessageBetweenOrganogramAreas(source.Id, destination.Id);
            await organogramAreaMarkerSubservice.DeleteMarkerAsync(source);
            // The source is soft-deleted by setting DeleteDate rather than being removed from the
            // repository.
            source.DeleteDate = curentTime;

            // The source and destination are saved together, so the source's DeleteDate is
            // persisted in the same update as the destination's merged data.
            await organogramAreasRepository.UpdateRangeAsync(new List<OrganogramArea> { source, destination });

            // History is written for both areas after the update, so each entry records the
            // post-merge state.
            await organogramHistoryService.AddHistory(destination);
            await organogramHistoryService.AddHistory(source);

            if (destination?.MissionId != null)
                availableMessageReceiversAndSendersRequestContainer.TryAdd(destination.MissionId.Value, new AvailableMessageReceiversAndSendersRequestDto(destination.MissionId.Value, destination.SiteId));

            // The commit comes before the notification and the event, so listeners react only to
            // data that has been committed.
            await transactionScope.CommitAsync();

            await CreateRefreshNotification(destination?.MissionId);

            await organogramSynchronizationSubservice.PublishMergeOrganogramAreaEvent(mergeContract, source.Id, source.MissionId.Value, curentTime, source.SiteId);

            return new MergeSectorsResultContract { Success = true, StructureChangeMessageData = structureChangeMessageData };
        }
    }

    public async Task<SortSectorsResultContract> SortSectors(SortContract sortContract, DateTime? dateModified = null)
    {
        using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            var parentId = sortContract.ParentId;
            var currentTime = dateModified ?? DateTime.UtcNow;

            // This may add upper-layer area ids to the contract, which decides the branch taken at
            // the value-setting step below.
            sortContract = await GetSortContractWithRequiredAreasAsync(parentId, sortContract);

            // The source's mission is needed only for top-level sorts. There, a null parentId
            // would otherwise match root areas of every mission.
            var sourceMissionId = await organogramAreasRepository.GetAll().Where(x => x.Id == sortContract.SourceId).Select(x => x.MissionId).FirstOrDefaultAsync();

            // With a parent, siblings are all children of that parent. Without one, siblings are
            // the root areas of the source's mission. This remains a query, so each later
            // FirstOrDefault call runs it against the database again.
            var siblings = organogramAreasRepository.GetAll().Where(q => q.ParentAreaId == parentId && (parentId != null || q.MissionId == sourceMissionId));

            // The projection builds new OrganogramArea objects with the selected columns and
            // navigation collections. These objects are the ones modified and passed to
            // UpdateRangeAsync.
            var siblingsList = await siblings
                .Select(q => new OrganogramArea
                {
                    Id = q.Id,
                    Name = q.Name,
                    Symbol = q.Symbol,
                    ParentAreaId = q.ParentAreaId,
                    MissionId = q.MissionId,
                    Number = q.Number,
                    AssignmentState = q.AssignmentState,
                    Childrens = q.Childrens,
                    Note = q.Note,
                    Resources = q.Resources,
                    Damages = q.Damages,
                    Markers = q.Markers,
                    MarkerLinks = q.MarkerLinks
                })
                .ToListAsync();
            
            if (sortContract.UpperLayerAreas.Any())
            {
                await SetValuesAsync(parentId, sortContract, siblings, siblingsList);
            }
            else
            {
                SetValues(siblingsList, sortContract);
            }

            await organogramAreasRepository.UpdateRangeAsync(siblingsList);

            // Each sibling gets a history entry limited to its Number and Order captions, the two
            // values a sort changes.
            foreach (var sibling in siblingsList)
            {
                await historyService.AddHistory(sibling, new[] { NameCaptions.Number, NameCaptions.Order });
            }

            await organogramHistoryService.AddHistory(siblingsList.FirstOrDefault());
            History.Services.CommandXAddHistory.DbUpSertHistory(siblingsList.FirstOrDefault(), _authenticatedUserTokenProvider, dataContextProvider.DataContext);
            if (siblings.FirstOrDefault()?.MissionId != null)
                availableMessageReceiversAndSendersRequestContainer.TryAdd(siblings.FirstOrDefault().MissionId.Value, new AvailableMessageReceiversAndSendersRequestDto(siblings.FirstOrDefault().MissionId.Value, siblings.FirstOrDefault().SiteId));

            await transactionScope.CommitAsync();

            await CreateRefreshNotification(siblings.FirstOrDefault()?.MissionId);

            // A top-level sort publishes Guid.Empty as the site id. A sort under a parent
            // publishes the authenticated user's site id.
            await organogramSynchronizationSubservice.PublishSortOrganogramAreasEvent(sortContract, parentId, siblings.FirstOrDefault().MissionId.Value, currentTime, parentId == null ? Guid.Empty : _authenticatedUserTokenProvider.GetAuthenticatedSiteId());

            return new SortSectorsResultContract { Success = true, ParentId = parentId };
        }
    }

    /// <summary>
    /// Fills UpperLayerAreas only when the caller left it empty. An already filled list is returned
    /// unchanged.
    /// </summary>
    private async Task<SortContract> GetSortContractWithRequiredAreasAsync(Guid? parentId, SortContract sortContract)
    {
        if (sortContract.UpperLayerAreas.Any())
            return sortContract;

        if (parentId.HasValue)
        {
            // The parent is loaded with its Childrens. Only the child whose id equals SourceId is
            // added, not every child of the parent.
            var parent = await organogramAreasRepository.GetAll($"{NameCaptions.Childrens}").FirstOrDefaultAsync(x => x.Id == parentId.Value);
            // If the parent is missing or has no children, nothing is added. UpperLayerAreas then
            // stays empty and SortSectors takes the SetValues path.
            if (parent is { Childrens.Count: > 0 })
            {
                sortContract.AddUpperLayerArea(parent.Childrens.Where(x => x.Id == sortContract.SourceId));
            }
        }
        else
        {
            // For a top-level sort, areas are filtered with the predicate built by SimpleContains
            // from AreaIdsSelect and SourceId. The ids of the matching areas are added to the
            // contract.
            var query = organogramAreasRepository.GetAll().Where(SimpleContains<OrganogramArea, Guid>(AreaIdsSelect(), sortContract.SourceId));
            var sortedSectorIds = await query.Select(x => x.Id).ToListAsync();
            sortContract.AddUpperLayerArea(sortedSectorIds);
        }

        return sortContract;
    }
}
