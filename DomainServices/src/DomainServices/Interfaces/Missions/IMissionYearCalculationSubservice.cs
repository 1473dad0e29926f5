/*
 * Computes a mission year id from a start date and a category, and compares two start dates by
 * mission year.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Missions
{
    public interface IMissionYearCalculationSubservice
    {
        Task<int> CalculateMissionYearId(DateTime missionStartDate, MissionCategoryEnum missionCategory, int suggestedGlbalId = 0);

        bool IsMissionYearEqual(DateTime firstMissionStartDate, DateTime secondMissionStartDate);
    }
}
