/*
 * Loads the read-only facts the scheduler validation needs: a mission's simulation window and
 * category, an event's dates, a message's or information item's planned date, and a message's sent
 * state. Each method filters one repository through GetMany and projects inside the query to a
 * small DTO, so only the listed columns are read. It then awaits the first match or the full list.
 * Lookups other than GetMission return the DTO straight from FirstOrDefaultAsync, so they yield
 * null when no row matches.
 */
namespace DomainServices.Services.Simulation.Scheduler;

using DomainServices.Dto.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.Scheduler;
using Microsoft.EntityFrameworkCore;
public class SimulationSchedulerValidationDataLoadingService : ISimulationSchedulerValidationDataLoadingService
{
    /// <summary>
    /// Each repository is queried with GetMany and a projection; this class only reads from them.
    /// </summary>
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Mission> missionRepository;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationMessage> messageRepository;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationEvent> eventRepository;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationInformation> informationRepository;

    public SimulationSchedulerValidationDataLoadingService(Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Mission> missionRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationMessage> messageRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationEvent> eventRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SimulationInformation> informationRepository)
    {
        this.missionRepository = missionRepository;
        this.messageRepository = messageRepository;
        this.eventRepository = eventRepository;
        this.informationRepository = informationRepository;
    }


    public async Task<SimulationSchedulerMissionDto> GetMission(Guid missionId)
    {
        // Projects into an anonymous type first because EndDate is computed in memory below, after
        // the four columns come back.
        var mission = await this.missionRepository.GetMany(x => x.Id == missionId)
                                                   .Select(x => new
                                                   {
                                                       x.Id,
                                                       x.SimulationStartDate,
                                                       x.SimulationDurationInHours,
                                                       x.MissionCategory
                                                   })
                                                  .FirstOrDefaultAsync();

        // EndDate is start plus duration in hours, and null when either is missing; for example a
        // start of 08:00 with 36 hours gives 20:00 on the following day.
        var result = new SimulationSchedulerMissionDto
        {
            Id = mission.Id,
            StartDate = mission.SimulationStartDate,
            EndDate = mission.SimulationStartDate != null && mission.SimulationDurationInHours != null ?
                        mission.SimulationStartDate.Value.AddHours(mission.SimulationDurationInHours.Value) :
                        null
        };
        result.MissionCategory = mission.MissionCategory;

        return result;
    }

    /// <summary>
    /// Finds the event a message belongs to. With eventId null any linked event matches; with
    /// eventId given the message must be linked to that exact event, otherwise the result is null,
    /// as it is for a message with no event. IsJoker is filled only here.
    /// </summary>
    public async Task<SimulationSchedulerEventDto> GetMessageEvent(Guid messageId, Guid? eventId = null)
    {
        return await this.messageRepository.GetMany(x => x.Id == messageId && x.SimulationEventId != null &&
                                                        (x.SimulationEventId == eventId || eventId == null))
                                             .Select(x => new SimulationSchedulerEventDto
                                             {
                                                 Id = x.SimulationEvent.Id,
                                                 StartDate = x.SimulationEvent.StartDate,
                                                 EndDate = x.SimulationEvent.EndDate,
                                                 IsJoker = x.SimulationEvent.IsJoker
                                             })
                                             .FirstOrDefaultAsync();

    }

    /// <summary>
    /// IsJoker is not projected, so it keeps the DTO's default; only GetMessageEvent loads it.
    /// </summary>
    public async Task<SimulationSchedulerEventDto> GetEvent(Guid eventId)
    {
        return await this.eventRepository.GetMany(x => x.Id == eventId)
                                    .Select(x => new SimulationSchedulerEventDto
                                    {
                                        Id = x.Id,
                                        StartDate = x.StartDate,
                                        EndDate = x.EndDate,
                                    })
                                    .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Maps the information item's PlannedDate to Date; null when no item has that id.
    /// </summary>
    public async Task<SimulationSchedulerInformationDto> GetInformation(Guid informationId)
    {
        return await this.informationRepository.GetMany(x => x.Id == informationId)
                                               .Select(x => new SimulationSchedulerInformationDto()
                                               {
                                                   Id = x.Id,
                                                   Date = x.PlannedDate
                                               })
                                               .FirstOrDefaultAsync();
    }

    /// <summary>
    /// A message counts as sent once its MessageId is set.
    /// </summary>
    public async Task<SimulationSchedulerMessageDto> GetMessage(Guid messageId)
    {
        return await this.messageRepository.GetMany(x => x.Id == messageId)
                                      .Select(x => new SimulationSchedulerMessageDto
                                      {
                                          Id = x.Id,
                                          Date = x.PlannedDate,
                                          IsSent = x.MessageId != null
                                      })
                                      .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Returns the event's messages whose MessageId is still null, so IsSent is false on every
    /// item; an event with no such messages gives an empty list, not null.
    /// </summary>
    public async Task<List<SimulationSchedulerMessageDto>> GetNotSentEventMessages(Guid eventId)
    {
        return await this.messageRepository.GetMany(x => x.SimulationEventId == eventId &&
                                                    x.MessageId == null)
                                           .Select(x => new SimulationSchedulerMessageDto
                                           {
                                               Id = x.Id,
                                               Date = x.PlannedDate,
                                               IsSent = x.MessageId != null
                                           })
                                           .ToListAsync();
    }
}
