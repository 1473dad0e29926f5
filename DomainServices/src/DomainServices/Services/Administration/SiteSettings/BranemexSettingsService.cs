/*
 * Stores a Branemex status in site settings and sends it to clients as a change event. An update
 * saves the status first and then notifies clients. A push rereads the stored status, or a default
 * one, and sends it again. Both paths build their event through MapToChangeEvent, so clients
 * receive the same shape either way.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Administration.SiteSettings;

public class BranemexSettingsService : IBranemexSettingsService
{
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly IBranemexStatusChangeClientNotifier branemexStatusChangeClientNotifier;

    public BranemexSettingsService(
        ISiteSettingsProvider siteSettingsProvider,
        IBranemexStatusChangeClientNotifier branemexStatusChangeClientNotifier
    )
    {
        this.siteSettingsProvider = siteSettingsProvider;
        this.branemexStatusChangeClientNotifier = branemexStatusChangeClientNotifier;
    }

    public async Task<OperationResultContract> UpdateBranemexStatus(BranemexStatusSetting branemexStatus)
    {
        // A MinValue date is treated as unset and stamped with the current UTC time. This changes
        // the caller's object, so the caller also sees the new date.
        if (branemexStatus.UpdateDate == DateTime.MinValue)
        {
            branemexStatus.UpdateDate = DateTime.UtcNow;
        }

        // The status is saved as given, with its date possibly filled in just above.
        await siteSettingsProvider.SetValueAsync(s => s.BranemexStatusSetting, branemexStatus);
        // Clients are notified only after the status has been saved, so a later
        // PushBranemexStatusToClient sends the same state.
        await branemexStatusChangeClientNotifier.Notify(MapToChangeEvent(branemexStatus));

        return new OperationResultContract(true, "");
    }

    public async Task<BranemexStatusSetting> GetBranemexStatus()
    {
        // Fall back to a default status when none has been stored.
        return await siteSettingsProvider.GetValueAsync<BranemexStatusSetting>(n => n.BranemexStatusSetting)
               ?? new BranemexStatusSetting();
    }

    public async Task<OperationResultContract> PushBranemexStatusToClient()
    {
        // This goes through GetBranemexStatus, so a push sends a default status rather than null
        // when nothing is stored.
        var latestBranemexStatus = await GetBranemexStatus();
        var changeEvent = MapToChangeEvent(latestBranemexStatus);
        // Sends the stored state again without changing it, for example to resynchronise clients.
        await branemexStatusChangeClientNotifier.Notify(changeEvent);
        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Every event built here carries the BRANEMEX_STATUS_UPDATE action type, whether it comes from
    /// an update or a re-push.
    /// </summary>
    private BranemexStatusChangeEvent MapToChangeEvent(BranemexStatusSetting status) => new BranemexStatusChangeEvent
    {
        BranemexIdentifier = status.BranemexIdentifier,
        BranemexVersion = status.BranemexVersion,
        ActionType = ActionTypeEnum.Update,
        BranemexStatus = status.BranemexStatusEnum,
        UpdateDate = status.UpdateDate,
        ActiveAgentStatus = status.ActiveAgentStatus
    };
}
