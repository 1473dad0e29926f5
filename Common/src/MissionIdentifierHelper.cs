/*
 * Uses the dispatch number when it is not null, otherwise the start year and yearId joined by " -
 * ". A non-blank alarm keyword is appended, so yearId 17 with keyword FIRE gives "<year> - 17 -
 * FIRE".
 */
using System;

namespace Common
{
    public static class MissionIdentifierHelper
    {
        public static string GetMissionIdentifier(string? dispatchNumber, DateTime startDate, int? yearId, string? alarmKeyword)
        {
            var missionIdentifier = dispatchNumber ?? $"{startDate:yyyy} - {yearId}";

            return string.IsNullOrWhiteSpace(alarmKeyword)
                ? missionIdentifier
                : missionIdentifier + " - " + alarmKeyword;
        }
    }
}
