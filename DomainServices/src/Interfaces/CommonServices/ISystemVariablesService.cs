/*
 * Converts system variables within a string and sets a mission by id.
 */
namespace Interfaces.CommonServices
{
    using System;

    public interface ISystemVariablesService
    {
        String convertSystemVariables(String input);
        Boolean setMission(Guid missionID);
    }
}
