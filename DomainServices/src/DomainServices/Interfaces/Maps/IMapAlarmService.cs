/*
 * Declares get, set and revoke operations for three kinds of map alarm: crisis, briefing and press
 * conference. Each getter takes no arguments, while every setter and revoker takes an optional
 * mission id that defaults to null and returns an OperationResultContract.
 */
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Alarms;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
    public interface IMapAlarmService
    {
        Task<GetCrisisAlarmContract> GetCrisisAlarm();

        Task<OperationResultContract> SetCrisisAlarm(SetCrisisAlarmContract setCrisisAlarmContract, Guid? missionId =null);

        Task<OperationResultContract> RevokeCrisisAlarm(Guid? missionId = null);

        Task<GetBriefingAlarmContract> GetBriefingAlarm();

        Task<OperationResultContract> SetBriefingAlarm(SetBriefingAlarmContract setBriefingAlarmContract, Guid? missionId=null);

        Task<OperationResultContract> RevokeBriefingAlarm(Guid? missionId = null);

        Task<GetPressConferenceAlarmContract> GetPressConferenceAlarm();

        /// <summary>
        /// The argument is a SetPressConferenceAlarmContract, whatever its parameter name says.
        /// </summary>
        Task<OperationResultContract> SetPressConferenceAlarm(SetPressConferenceAlarmContract setBriefingAlarmContract, Guid? missionId = null);

        Task<OperationResultContract> RevokePressConferenceAlarm(Guid? missionId = null);
    }
}
