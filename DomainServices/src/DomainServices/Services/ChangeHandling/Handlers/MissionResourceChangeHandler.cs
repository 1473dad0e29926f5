/*
 * Turns a change to a mission-resource row into three client pushes. The first is a
 * mission-resource change event, the second a marker notification for the row reloaded with its
 * Resource and Mission, and the third an organogram change event for the same mission. Values are
 * read from the change context by column name. MissionId is required, while a missing Id or
 * OrganogramAreaId falls back to Guid.Empty. A missing notifier ends the work early with a
 * warning, and any exception is logged instead of rethrown.
 */
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.ChangeHandling.Handlers;

public class MissionResourceChangeHandler : BaseEntityChangeHandler<DomainModel.Entitites.MissionResource>
{
    public MissionResourceChangeHandler(ILogger<MissionResourceChangeHandler> logger)
        : base(logger)
    {
    }

    /// <summary>
    /// Steps run in a fixed order and stop at the first missing prerequisite, so without the
    /// mission-resource notifier neither the marker nor the organogram push happens.
    /// </summary>
    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var notifier = serviceProvider.GetService<IMissionResourceChangeClientNotifier>();
            if (notifier == null)
            {
                Logger.LogWarning("IMissionResourceChangeClientNotifier service not found");
                return; // No notifier available, skip notification
            }

            // Both events are addressed by mission, so without a MissionId the handler stops
            // before anything is sent.
            var missionId = context.GetGuid("MissionId");
            if (!missionId.HasValue)
            {
                Logger.LogWarning("Could not extract Mission ID from change event");
                return;
            }
            var missionResourceId = context.GetGuid("Id") ?? Guid.Empty;
            var organogramAreaId = context.GetGuid("OrganogramAreaId");
            // ResourceMissionStatus comes from the integer column cast to the nullable enum; when
            // the column is absent the cast yields null and the ?? picks Staging.
            var changeEvent = new MissionResourceChangedEvent
            {
                ActionType = context.OperationType,
                MissionId = missionId.Value,
                MissionResourceId = missionResourceId,
                ResourceMissionStatus = (global::Common.Enums.EntityEnums.ResourceMissionStatusEnum?)context.GetInt("ResourceMissionStatusEnum") ?? global::Common.Enums.EntityEnums.ResourceMissionStatusEnum.Staging
            };
            // Overwrites the operation copied above, so inserts and deletes also reach clients as
            // Update; the log below still records the real operation.
            changeEvent.ActionType = global::Common.Enums.EntityEnums.ActionTypeEnum.Update;
            await notifier.MissionResourceChanged(changeEvent);

            Logger.LogDebug("Mission change notification sent for ID: {MissionId}, Operation: {Operation}",
                missionId, context.OperationType);

            var marker = serviceProvider.GetService<IMissionResourceMarkerSubservice>();
            var missionResourceRepository = serviceProvider.GetService<IRepository<DomainModel.Entitites.MissionResource>>()
                                            ?? throw new InvalidOperationException("MissionResource repository not found");
            // Reloads the row by Id with Resource and Mission included so the marker gets the
            // related data; when no row matches, as after a delete, the result is null and the
            // marker step is skipped.
            var missionResource =  (await missionResourceRepository.GetMany(res => res.Id == missionResourceId,"Resource","Mission").ToListAsync()).FirstOrDefault();
            if (missionResource != null)
            {
                await marker.SendNotification(missionResource);
            }

            // Reached only after the mission-resource push has completed; a missing organogram
            // notifier returns here with a warning.
            var organogramNotifier = serviceProvider.GetService<IMissionOrganogramClientNotifier>();
            if (organogramNotifier == null)
            {
                Logger.LogWarning("IMissionOrganogramClientNotifier service not found");
                return;
            }
            // OrganogramAreaId comes from the same change context, not from the reloaded entity,
            // and this event is always tagged Update.
            var organogramChangeEvent = new MissionOrganogramChangedEvent
            {
                MissionId = missionId.Value,
                OrganogramAreaId = organogramAreaId ?? Guid.Empty,
                ActionType = global::Common.Enums.EntityEnums.ActionTypeEnum.Update
            };
            await organogramNotifier.OrganogramChanged(organogramChangeEvent);

            Logger.LogDebug(
                "Organogram change notification sent for MissionResourceId: {MissionResourceId}, MissionId: {MissionId}, OrganogramAreaId: {OrganogramAreaId}, Operation: {Operation}",
                missionResourceId, missionId, organogramAreaId, context.OperationType);
        }
        catch (Exception ex)
        {
            // Swallowing the exception keeps one failed push from propagating to whatever
            // dispatches change handlers.
            Logger.LogError(ex, "Error handling mission resource change for operation: {Operation}", context.OperationType);
        }
    }
}
