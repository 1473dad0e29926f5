/*
 * Supplies the current time used for messages. When no mission is given, or the mission is not a
 * simulation mission with a start date, it uses real UTC time. Otherwise it returns a simulated
 * time: the mission's simulation start date plus the elapsed time read from that mission's
 * simulation timer, where a missing timer counts as zero.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Services.Simulation;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages;

/// <inheritdoc />
public class MessageDateTimeProvider : IMessageDateTimeProvider
{
    /// <summary>
    /// Simulation timer repository.
    /// </summary>
    private readonly IRepository<SimulationTimer> simulationTimerRepository;
    /// <summary>
    /// Mission repository.
    /// </summary>
    private IRepository<Mission> missionRepository;

    /// <summary>
    /// .ctor
    /// </summary>
    /// <param name="simulationTimerRepository">Simulation timer repository.</param>
    /// <param name="missionRepository">Mission repository.</param>
    public MessageDateTimeProvider(IRepository<SimulationTimer> simulationTimerRepository, IRepository<Mission> missionRepository)
    {
        this.simulationTimerRepository = simulationTimerRepository;
        this.missionRepository = missionRepository;
    }

    /// <inheritdoc />
    public async Task<DateTime> GetCalculatedUtcNow(Guid? missionId)
    {
        // Without a mission id there is no simulation to follow, so real time is returned.
        if (!missionId.HasValue)
        {
            return DateTime.UtcNow;
        }

        // The mission must match both the id and the Simulation category. Any other mission, or an
        // unknown id, yields no row, so the projected start date comes back null.
        var missionSimulationStartDate = await missionRepository.GetMany(x => x.Id == missionId
            && x.MissionCategory == global::Common.Enums.EntityEnums.MissionCategoryEnum.Simulation)
            .Select(x => x.SimulationStartDate)
            .FirstOrDefaultAsync();

        //Sanity check
        if (!missionSimulationStartDate.HasValue)
        {
            return DateTime.UtcNow;
        }

        // For example, a start date S and 90 minutes of elapsed time (54,000,000,000 ticks) give S
        // plus 90 minutes.
        var elapsedTimeInTicks = await GetElapsedTimeInTicks(missionId.Value);

        return missionSimulationStartDate.HasValue
            ? missionSimulationStartDate.Value.Add(TimeSpan.FromTicks(elapsedTimeInTicks))
            : DateTime.UtcNow;
    }

    /// <summary>
    /// Gets training's elapsed time (in ticks).
    /// </summary>
    /// <param name="missionId">Mission's id.</param>
    /// <returns>Elapsed time in ticks.</returns>
    private async Task<long> GetElapsedTimeInTicks(Guid missionId)
    {
        // Only the first timer matching the mission is used.
        var entity = await simulationTimerRepository.GetFirstOrDefaultAsync(x => x.MissionId == missionId);

        if(entity == null)
        {
            // A simulation mission without a timer counts as zero elapsed time, so the simulated
            // time equals its start date.
            return 0;
        }

        // The timer's start date and its stored elapsed ticks are combined by
        // SimulationTimerService.GetTotalElapsedTime to give the total elapsed ticks.
        return SimulationTimerService.GetTotalElapsedTime(entity.TimerStartDate, entity.ElapsedTimeTicks);
    }
}
