/*
 * Splits a mission's SimulationDurationInHours, with null read as 0, into whole days and leftover
 * hours; for example, 50 hours gives 2 days and 2 hours.
 */
using DomainModel.Entitites;
using System;
using System.Collections.Generic;

namespace DomainModel.Helpers
{
    public static class MissionSimulationDateTimeHelper
    {
        public static int GetDurationTotalDays(Mission missionSimulation)
        {
            // The cast truncates toward zero, so -30 hours gives -1 day and -6 rest hours.
            return (int)TimeSpan.FromHours(missionSimulation.SimulationDurationInHours.GetValueOrDefault()).TotalDays;
        }

        public static int GetDurationRestHours(Mission missionSimulation)
        {
            return missionSimulation.SimulationDurationInHours.GetValueOrDefault() - GetDurationTotalDays(missionSimulation) * 24;
        }
    }
}
