using System;
using System.Threading.Tasks;

namespace Interfaces.Mission
{
    /// <summary>
    /// Describes initializing the mission checklist
    /// </summary>
    public interface IMissionCheckListInitializationService
    {
        /// <summary>
        /// Initialize checklist
        /// </summary>        
        Task InitializeForMission(Guid missionId, string keyword, Guid?  departmentStationId);
    }
}
