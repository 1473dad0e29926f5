/*
 * Asynchronously loads scheduler DTOs by id for a mission, event, message or information, plus the
 * not-sent message list of an event; GetMessageEvent's event id defaults to null.
 */
using DomainServices.Dto.Simulation.Scheduler;

namespace DomainServices.Interfaces.Simulation.Scheduler;

public interface ISimulationSchedulerValidationDataLoadingService
{
    Task<SimulationSchedulerMissionDto> GetMission(Guid missionId);

    Task<SimulationSchedulerEventDto> GetMessageEvent(Guid messageId, Guid? eventId = null);

    Task<SimulationSchedulerEventDto> GetEvent(Guid eventId);

    Task<SimulationSchedulerMessageDto> GetMessage(Guid messageId);

    Task<SimulationSchedulerInformationDto> GetInformation(Guid informationId);

    Task<List<SimulationSchedulerMessageDto>> GetNotSentEventMessages(Guid eventId);
}
