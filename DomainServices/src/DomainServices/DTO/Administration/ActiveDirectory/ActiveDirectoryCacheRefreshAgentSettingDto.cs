/*
 * Holds the Active Directory cache-refresh agent settings together with the directory connection
 * details. It decides whether the agent should run and when its next refresh is due.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Extensions;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Dto.Administration.ActiveDirectory;

public class ActiveDirectoryCacheRefreshAgentSettingDto : ActiveDirectoryCacheRefreshAgentSetting
{
    public bool IsActiveDirectoryEnabled { get; set; }
    public string DomainName { get; set; }
    public ActiveDirectoryUserPathFilterEnum UserPathFilter { get; set; }
    public List<ActiveDirectoryPathContract> UserPaths { get; set; }
    public List<ActiveDirectoryPathContract> GroupPaths { get; set; }

    /// <summary>
    /// Active only when the directory is enabled, the domain is non-empty, and either a run is
    /// pending or cache refresh is switched on.
    /// </summary>
    public bool IsActive => IsActiveDirectoryEnabled && !DomainName.IsNullOrEmpty()
                                                     && (NextExecutionDate.HasValue || IsCacheRefreshEnabled);

    public DateTime? CalculateNextExecutionDate(DateTime currentUtcDate)
    {
        // A next date that is already set takes precedence over any computed schedule.
        if (NextExecutionDate != null)
            return NextExecutionDate;

        if (LastExecutionDate != null && RefreshIntervalInHours != null && RefreshScheduleTime != null)
        {
            // Anchors on today's scheduled time and steps back a day if that time is still ahead,
            // so the anchor always falls within the past day.
            var today = currentUtcDate.Date + RefreshScheduleTime.Value.TimeOfDay;
            if (today > currentUtcDate)
            {
                today = today.AddDays(-1);
            }

            var hoursGone = (currentUtcDate - today).Hours;
            var intervalCount = hoursGone / RefreshIntervalInHours.Value;
            // Example: schedule 06:00, interval 4 h, now 15:30 gives 9 hours elapsed and 2 whole
            // intervals, so the slot is 14:00. A last run before 14:00 returns 14:00; otherwise
            // the result is 18:00.
            var nearestPastOrPresentExecutionTime = today.AddHours(intervalCount * RefreshIntervalInHours.Value);

            if (LastExecutionDate.Value < nearestPastOrPresentExecutionTime)
                return nearestPastOrPresentExecutionTime;
            return nearestPastOrPresentExecutionTime.AddHours(RefreshIntervalInHours.Value);
        }

        // Returns null when the last run, the interval or the schedule time is missing.
        return null;
    }
}
