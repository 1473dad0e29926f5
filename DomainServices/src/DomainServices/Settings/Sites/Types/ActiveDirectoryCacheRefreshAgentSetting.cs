/*
 * Holds the Active Directory cache refresh agent's schedule and the outcome of its last run.
 */
using Common.Enums;

namespace DomainServices.Settings.Sites.Types
{
    public class ActiveDirectoryCacheRefreshAgentSetting
    {
        public bool IsCacheRefreshEnabled { get; set; }
        public DateTime? NextExecutionDate { get; set; }
        public DateTime? LastExecutionDate { get; set; }
        public ActiveDirectoryCacheRefreshStatus? LastExecutionStatus { get; set; }
        public int? RefreshIntervalInHours { get; set; }
        public DateTime? RefreshScheduleTime { get; set; }

        /// <summary>
        /// True only when the last status is Started or InProgress; a null status counts as not
        /// working.
        /// </summary>
        public bool IsWorkingStatus()
        {
            return LastExecutionStatus == ActiveDirectoryCacheRefreshStatus.Started || LastExecutionStatus == ActiveDirectoryCacheRefreshStatus.InProgress;
        }
    }
}
