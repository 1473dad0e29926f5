/*
 * Decides whether a resource on a mission is fit for work by comparing elapsed mission or break
 * time with fractions of a maximum mission time. GetMaxMissionTimeInMinutes picks that maximum,
 * and both CalculateFatigueStatus and CalculateRegenerationStatus start from it.
 * CalculateResourceHealthStatus chooses between those two from the resource's mission and working
 * status. The status methods read DateTime.UtcNow, so their results depend on when they are
 * called, while the deadline methods only add tick counts to the start date.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Settings.Sites;
using System;
using System.Collections.Generic;

namespace DomainServices.Services.Resources.Access
{
    public class MissionResourceActivityCalculator : IMissionResourceActivityCalculator
    {
        /// <summary>
        /// Supplies the site-wide maximum mission time, read only when the DTO gives neither its
        /// own maximum nor a per-service value.
        /// </summary>
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        /// <summary>
        /// Fatigue cut-offs as fractions of the maximum: with 240 minutes, time worked below 120 is
        /// Available, between 120 and 216 AvailableHalf, otherwise Unavailable.
        /// </summary>
        public const double FirstFatigueThreshold = 0.5;
        public const double SecondFatigueThreshold = 0.9;
        /// <summary>
        /// Regeneration cut-offs, applied to the maximum or to the activity duration less its
        /// break, whichever is larger.
        /// </summary>
        public const double FirstRegenerationThreshold = 0.5;
        public const double SecondRegenerationThreshold = 0.7;

        public MissionResourceActivityCalculator(ISiteSettingsProvider siteSettingsProvider)
        {
            _siteSettingsProvider = siteSettingsProvider;
        }

        /// <summary>
        /// Looks up the DTO's per-service maximum for the given service type; a type missing from
        /// the table, or a field left null, gives null so the caller falls back to the site
        /// setting.
        /// </summary>
        private int? GetMissionMaxTimeByService(MissionResourceActivityDto missionResourceActivity, ResourceServicesEnum resourceServicesEnum)
        {
            var missionMaxTimeByService = new Dictionary<ResourceServicesEnum, int?>
            {
                { ResourceServicesEnum.Army, missionResourceActivity.MaxTimeArmyInMinutes },
                { ResourceServicesEnum.EMS, missionResourceActivity.MaxTimeEMSInMinutes },
                { ResourceServicesEnum.Fire, missionResourceActivity.MaxTimeFireInMinutes },
                { ResourceServicesEnum.Other, missionResourceActivity.MaxTimeOtherInMinutes },
                { ResourceServicesEnum.Police, missionResourceActivity.MaxTimePoliceInMinutes },
                { ResourceServicesEnum.Usar, missionResourceActivity.MaxTimeUsarInMinutes },
            };

            return missionMaxTimeByService.ContainsKey(resourceServicesEnum) ?
                missionMaxTimeByService[resourceServicesEnum] :
                null;
        }

        /// <summary>
        /// Blocks on the asynchronous settings lookup so the calculator can stay synchronous.
        /// </summary>
        private double GetMaxMissionTimeInMinutesFromSiteSettings()
        {
            return _siteSettingsProvider.GetValueAsync(v => v.ResourceMaxMissionTime).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Resolves the maximum in a fixed order: MaxMissionTimeInMinutes, then the per-service
        /// value for ServiceType, then the site setting. With MaxMissionTimeInMinutes null,
        /// ServiceType Fire and MaxTimeFireInMinutes 240, the result is 240 and site settings are
        /// not read.
        /// </summary>
        public double GetMaxMissionTimeInMinutes(MissionResourceActivityDto missionResourceActivity)
        {
            var maxMissionTimeInMinutesResourceTypeSettings = missionResourceActivity.MaxMissionTimeInMinutes;

            var calculatedMaxMissionTimeInMinutes = maxMissionTimeInMinutesResourceTypeSettings.HasValue ?
              Convert.ToDouble(maxMissionTimeInMinutesResourceTypeSettings) :
              (GetMissionMaxTimeByService(missionResourceActivity, missionResourceActivity.ServiceType) != null ?
                  Convert.ToDouble(GetMissionMaxTimeByService(missionResourceActivity, missionResourceActivity.ServiceType)) :
                  GetMaxMissionTimeInMinutesFromSiteSettings());
            return calculatedMaxMissionTimeInMinutes;
        }

        public MissionResourceActivityStatusDto CalculateRegenerationStatus(MissionResourceActivityDto missionResourceActivity)
        {
            if (missionResourceActivity == null)
            {
                throw new ArgumentNullException(nameof(missionResourceActivity));
            }

            var calculatedMaxMissionTimeInMinutes = GetMaxMissionTimeInMinutes(missionResourceActivity);
            ResourceHealthStatusEnum? activityStatus = null;

            // A break recorded without a start date counts as fully rested: Available with both
            // thresholds zero and no time arithmetic.
            if (missionResourceActivity.MissionActivityBreakDuration != null && missionResourceActivity.MissionActivityBreakDuration > 0 &&
                missionResourceActivity.MissionActivityStartDate == null)
            {
                return new MissionResourceActivityStatusDto
                {
                    FirstTreshold = 0,
                    SecondTreshold = 0,
                    ResourceHealthStatus = ResourceHealthStatusEnum.Available
                };
            }
            else
            {
                var calculatedFirstTreshold = 0.0;
                var calculatedSecondTreshold = 0.0;

                try
                {
                    // The lag is duration less break, both in ticks; passed time runs from the
                    // start date shifted by that lag. Duration 90 and break 30 minutes give a lag
                    // of 60; with a 240 maximum the thresholds are 120 and 168; started 100
                    // minutes ago, passed is 40 and remaining 20, so the result is Available.
                    var dateTimelagInMinutes = TimeSpan.FromTicks(missionResourceActivity.MissionActivityDuration.GetValueOrDefault() -
                                missionResourceActivity.MissionActivityBreakDuration.GetValueOrDefault()).TotalMinutes;
                    var missionPassedTimeByInMinutes = DateTime.UtcNow
                        .Subtract(missionResourceActivity.MissionActivityStartDate.GetValueOrDefault().AddMinutes(dateTimelagInMinutes)).TotalMinutes;
                    // A lag of 300 minutes against a 240 maximum scales the lag instead, giving
                    // 150 and 210.
                    calculatedFirstTreshold = (dateTimelagInMinutes < calculatedMaxMissionTimeInMinutes) ?
                        (calculatedMaxMissionTimeInMinutes *
                        FirstRegenerationThreshold) : (dateTimelagInMinutes * FirstRegenerationThreshold);
                    calculatedSecondTreshold = (dateTimelagInMinutes < calculatedMaxMissionTimeInMinutes) ?
                        (calculatedMaxMissionTimeInMinutes *
                        SecondRegenerationThreshold) : (dateTimelagInMinutes * SecondRegenerationThreshold);
                    var missionTimeRemainsInMinutes = dateTimelagInMinutes - missionPassedTimeByInMinutes;

                    // Remaining time exactly equal to the first threshold matches neither test and
                    // ends as Unavailable.
                    activityStatus = missionTimeRemainsInMinutes < calculatedFirstTreshold ?
                            ResourceHealthStatusEnum.Available :
                            (calculatedFirstTreshold < missionTimeRemainsInMinutes &&
                            missionTimeRemainsInMinutes < calculatedSecondTreshold) ?
                            ResourceHealthStatusEnum.AvailableHalf : ResourceHealthStatusEnum.Unavailable;
                }
                catch (Exception)
                {
                    // A failure such as a date pushed outside DateTime's range counts as
                    // Available; thresholds keep any values set before it.
                    activityStatus = ResourceHealthStatusEnum.Available;
                }

                return new MissionResourceActivityStatusDto
                {
                    FirstTreshold = calculatedFirstTreshold,
                    SecondTreshold = calculatedSecondTreshold,
                    ResourceHealthStatus = activityStatus
                };
            }
        }

        /// <summary>
        /// Unlike CalculateRegenerationStatus, a null DTO returns null here instead of throwing.
        /// </summary>
        public MissionResourceActivityStatusDto CalculateFatigueStatus(MissionResourceActivityDto missionResourceActivity)
        {
            if (missionResourceActivity == null)
            {
                return null;
            }

            var calculatedMaxMissionTimeInMinutes = GetMaxMissionTimeInMinutes(missionResourceActivity);
            double? passedMissionTimeInMinutes = 0;

            try
            {
                // Passed time is now minus start date minus break. A missing start date becomes
                // DateTime.MinValue, which normally makes the status Unavailable; an exception
                // leaves zero, which is Available.
                passedMissionTimeInMinutes = DateTime.UtcNow
                    .Subtract((missionResourceActivity.MissionActivityStartDate).GetValueOrDefault())
                    .Subtract(TimeSpan.FromTicks(missionResourceActivity.MissionActivityBreakDuration.GetValueOrDefault()))
                    .TotalMinutes;
            }
            catch (Exception)
            {
                passedMissionTimeInMinutes = 0;
            }

            var calculatedFirstTreshold = calculatedMaxMissionTimeInMinutes * FirstFatigueThreshold;
            var calculatedSecondTreshold = calculatedMaxMissionTimeInMinutes * SecondFatigueThreshold;
            // With a 240 maximum, 150 minutes passed gives AvailableHalf, while exactly 120 falls
            // through to Unavailable.
            var activityStatus = passedMissionTimeInMinutes < calculatedFirstTreshold ? ResourceHealthStatusEnum.Available : 
                (calculatedFirstTreshold < passedMissionTimeInMinutes && passedMissionTimeInMinutes < calculatedSecondTreshold) ? 
                ResourceHealthStatusEnum.AvailableHalf : ResourceHealthStatusEnum.Unavailable;

            return new MissionResourceActivityStatusDto
            {
                FirstTreshold = calculatedFirstTreshold,
                SecondTreshold = calculatedSecondTreshold,
                ResourceHealthStatus = activityStatus
            };
        }

        /// <summary>
        /// Only Mission with InMission and Available with Break get a result; every other pair
        /// returns null. The DTO's statuses are read before any null check.
        /// </summary>
        public ResourceHealthStatusEnum? CalculateResourceHealthStatus(MissionResourceActivityDto missionResourceActivity)
        {
            if (missionResourceActivity.ResourceMissionStatus == ResourceMissionStatusEnum.Mission
                    && missionResourceActivity.ResourceWorkingStatus == ResourceWorkingStatusEnum.InMission)
            {
                var fatigue = CalculateFatigueStatus(missionResourceActivity);
                return fatigue.ResourceHealthStatus;
            }
            else if (missionResourceActivity.ResourceMissionStatus == ResourceMissionStatusEnum.Available
                        && missionResourceActivity.ResourceWorkingStatus == ResourceWorkingStatusEnum.Break)
            {
                var regeneration = CalculateRegenerationStatus(missionResourceActivity);
                return regeneration.ResourceHealthStatus;
            }

            return null;
        }

        /// <summary>
        /// Start date plus break ticks; missing values default to DateTime.MinValue and zero.
        /// </summary>
        public DateTime CalculateFatigueDeadline(MissionResourceActivityDto missionResourceActivity)
        {
            var deadline = missionResourceActivity.MissionActivityStartDate.GetValueOrDefault();
            return deadline.AddTicks(missionResourceActivity.MissionActivityBreakDuration.GetValueOrDefault());
        }

        /// <summary>
        /// Start plus duration minus break, the same start-plus-lag point from which
        /// CalculateRegenerationStatus measures passed time.
        /// </summary>
        public DateTime CalculateRegenerationDeadline(MissionResourceActivityDto missionResourceActivity)
        {
            var deadline = missionResourceActivity.MissionActivityStartDate.GetValueOrDefault();
            deadline = deadline.AddTicks(missionResourceActivity.MissionActivityDuration.GetValueOrDefault());
            return deadline.AddTicks(-missionResourceActivity.MissionActivityBreakDuration.GetValueOrDefault());
        }
    }
}
