/*
 * On a Mission row change, makes sure the mission has a global number and then notifies mission
 * clients with the mission's Id. When the row has no GlobalYearId, it first calls the mission
 * service to set the global number from YearId. A missing notifier, Id or mission service logs a
 * warning and stops; in the mission-service case no notification is sent. Exceptions are logged
 * here.
 */
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Missions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DomainServices.Contracts.Synchronization.Mission;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений Mission - отправляет уведомления через IMissionChangeClientNotifier
/// </summary>
public class MissionChangeHandler : BaseEntityChangeHandler<Mission>
{
    public MissionChangeHandler(ILogger<MissionChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            var missionNotifier = serviceProvider.GetService<IMissionChangeClientNotifier>();
            
            if (missionNotifier == null)
            {
                Logger.LogWarning("IMissionChangeClientNotifier service not found");
                return;
            }

            var missionId = context.GetGuid("Id");

            if (missionId == null)
            {
                Logger.LogWarning("Could not extract Mission ID from change event");
                return;
            }

            // Only a null value triggers the update below; any number, including 0, skips it.
            var globalYearId = context.GetInt("GlobalYearId");

            // если поле не указано - генерируем номер глобальной миссии
            if (globalYearId == null)
            {
                var missionService = serviceProvider.GetService<IMissionService>();
                
                if (missionService == null)
                {
                    Logger.LogWarning("IMissionService service not found");
                    return;
                }

                // YearId falls back to 1 when missing. For example, a row with YearId 7 and no
                // GlobalYearId gets UpdatedGlobalNumber 7.
                var yearId = context.GetInt("YearId") ?? 1;

                // The update is awaited before the notification. If it throws, the catch logs the
                // error and no notification is sent.
                await missionService.UpdateGlobalMissionNumber(missionId.Value, new UpdateMissionGlobalNumberSynchronizationContract { UpdatedGlobalNumber = yearId });
            }

            var changeEvent = new MissionChangeEvent
            {
                ActionType = context.OperationType,
                MissionIds = new List<Guid> { missionId.Value }
            };

            await missionNotifier.Notify(changeEvent);

            Logger.LogDebug("Mission change notification sent for ID: {MissionId}, Operation: {Operation}", 
                missionId, context.OperationType);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling mission change for operation: {Operation}", context.OperationType);
        }
    }
}
