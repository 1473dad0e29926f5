/*
 * Turns a Damage row change into a MissionDamageChangedEvent for the damage notifier. It reads the
 * row's Id and AreaId from the change context and looks up the area through the repository to find
 * its MissionId, then sends the event. A missing notifier or Id ends the call with a warning and
 * nothing is sent. Exceptions are logged here and never reach the dispatcher.
 */
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений Damage - отправляет уведомления через IMissionDamageClientNotifier
/// </summary>
public class DamageChangeHandler : BaseEntityChangeHandler<Damage>
{
    public DamageChangeHandler(ILogger<DamageChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            // GetService returns null instead of throwing when the notifier is not registered, and
            // the check below relies on that.
            var notifier = serviceProvider.GetService<IMissionDamageClientNotifier>();
            
            if (notifier == null)
            {
                Logger.LogWarning("IMissionDamageClientNotifier service not found");
                return;
            }

            var damageId = context.GetGuid("Id");
            var areaId = context.GetGuid("AreaId");

            if (damageId == null)
            {
                Logger.LogWarning("Could not extract Damage ID from change event");
                return;
            }

            // MissionId starts as Guid.Empty and keeps that value unless the area lookup below
            // finds the area.
            var changeEvent = new MissionDamageChangedEvent
            {
                ActionType = context.OperationType,
                DamageId = damageId.Value,
                MissionId = Guid.Empty
            };

            // Попытка получить missionId из DI контейнера через OrganogramArea
            if (areaId.HasValue)
            {
                // The event is still sent with Guid.Empty as MissionId in three cases: AreaId is
                // absent, no area repository is registered, or the area is not found.
                var areaRepo = serviceProvider.GetService<IRepository<OrganogramArea>>();
                if (areaRepo != null)
                {
                    var area = await areaRepo.GetSingleByIdAsync(areaId.Value);
                    changeEvent.MissionId = area?.MissionId ?? Guid.Empty;
                }
            }

            await notifier.DamageChanged(changeEvent);

            Logger.LogDebug("Damage change notification sent for DamageId: {DamageId}, MissionId: {MissionId}, Operation: {Operation}",
                damageId, changeEvent.MissionId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling damage change for operation: {Operation}", context.OperationType);
        }
    }
}
