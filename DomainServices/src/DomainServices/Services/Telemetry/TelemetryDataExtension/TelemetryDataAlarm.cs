/*
 * Tracks the alarm-state telemetry value of a resource and sends a telemetry message for each
 * qualifying mission resource linked to that telemetry id. SetResourceTelemetryDataValue reads the
 * alarm flag from the previous and current rows. On a change it updates the stored state and calls
 * Handle, which returns at once unless the stored state is true. Handle loads the matching mission
 * resources through the query provider and passes each built contract to the message service in
 * turn.
 */
using Common;
using Common.Enums;
using MiviZo.RestApi.Contracts.Resource;
using DomainModel.Entitites;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Telemetry;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Telemetry;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension;

public class TelemetryDataAlarm : ITelemetryExtendedValue, ITelemetryDataAlarm
{
    private readonly ITelemetryMessageService telemetryMessageService;
    private readonly IMissionResourceWithTelemetryQueryProvider missionResourceWithTelemetryQueryProvider;

    public static ProcessableTelemetryDataKey TelemetryDataKey => ProcessableTelemetryDataKey.AlarmState;

    public TelemetryDataAlarm(ITelemetryMessageService telemetryMessageService,
        IMissionResourceWithTelemetryQueryProvider missionResourceWithTelemetryQueryProvider)
    {
        this.telemetryMessageService = telemetryMessageService;
        this.missionResourceWithTelemetryQueryProvider = missionResourceWithTelemetryQueryProvider;
    }

    public async Task Handle(ResourceTelemetryData resourceTelemetryData,
        TelemetryDataRowRestApiContract[] telemetryDataValues)
    {
        // Only a raised alarm produces messages; a change to false updates the state but sends
        // nothing.
        if (!resourceTelemetryData.AlarmState)
        {
            return;
        }

        var contracts =
            await this.GetSendTelemetryMessageContracts(resourceTelemetryData.TelemetryId, telemetryDataValues);
        foreach (var contract in contracts)
        {
            await this.telemetryMessageService.SendTelemetryMessage(contract);
        }
    }

    public async Task<SetTelemetryResultContract> SetResourceTelemetryDataValue(ResourceTelemetryData resourceTelemetryData,
        TelemetryDataRowRestApiContract[] previousTelemetryDataValues,
        TelemetryDataRowRestApiContract[] currentTelemetryDataValues)
    {
        var previousAlarmState = this.GetValue(previousTelemetryDataValues);
        var currentAlarmState = this.GetValue(currentTelemetryDataValues);

        // A missing or unparsable current value never counts as a change. For example, previous
        // "true" and current "False" give true != false, so the state becomes false and the result
        // reports a change. Previous null and current "true" also count as a change and trigger
        // messages.
        var hasAlarmStateChanged = currentAlarmState != null && currentAlarmState.Value != previousAlarmState;
        if (hasAlarmStateChanged)
        {
            resourceTelemetryData.AlarmState = currentAlarmState.Value;
            
            await this.Handle(resourceTelemetryData, currentTelemetryDataValues);
        }

        return new SetTelemetryResultContract(TelemetryDataKey, hasAlarmStateChanged);
    }

    public bool? GetValue(TelemetryDataRowRestApiContract[] telemetryDataValues)
    {
        // Rows are matched by the key's description, ignoring case through ToUpper. Only the first
        // matching row is read, and its value must parse as a boolean.
        var typeName = TelemetryDataKey.GetDescription();
        if (telemetryDataValues == null)
        {
            return null;
        }

        var alarmStateTelemetryItem =
            telemetryDataValues.FirstOrDefault(o => o.Name.ToUpper() == typeName.ToUpper());
        if (alarmStateTelemetryItem != null && bool.TryParse(alarmStateTelemetryItem.Value, out var alarmState))
        {
            return alarmState;
        }

        return null;
    }

    private async Task<IList<SendTelemetryMessageContract>> GetSendTelemetryMessageContracts(
        string telemetryId,
        TelemetryDataRowRestApiContract[] telemetryDataValues)
    {
        // The projection limits the database query to the five columns the contracts need; the
        // provider's filters decide which mission resources qualify.
        var result = await this.missionResourceWithTelemetryQueryProvider.GetQuery(telemetryId)
                .Select(x => new
                {
                    MissionResourceId = x.Id,
                    MissionResourceName = x.Name,
                    x.MissionId,
                    ResourceDepartmentId = x.Resource.DepartmentId,
                    MissionDepartmentId = x.Mission.MainDepartmentStationId,
                })
                .ToListAsync();

        // Each contract carries the whole current row array, so every recipient receives the same
        // telemetry values.
        var sendTelemetryMessageContracts = result.Select(
            x => new SendTelemetryMessageContract
            {
                TelemetryDataValues = telemetryDataValues,
                MissionResourceId = x.MissionResourceId,
                MissionResourceName = x.MissionResourceName,
                MissionId = x.MissionId,
                ResourceDepartmentId = x.ResourceDepartmentId,
                MissionDepartmentId = x.MissionDepartmentId,
            })
            .ToList();

        return sendTelemetryMessageContracts;
    }
}
