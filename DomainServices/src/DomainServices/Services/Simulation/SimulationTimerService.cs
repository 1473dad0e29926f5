/*
 * Keeps a simulation clock for each mission in a stored timer entity, made of accumulated elapsed
 * ticks plus a UTC start instant that is set only while the clock runs. Reads work out the live
 * elapsed time by adding the span from that start instant to now onto the stored ticks, and the
 * simulated date is the mission's simulation start date moved forward by that amount. Start, Pause
 * and JumpTo change the entity and save it before anything else happens. Start and Pause then post
 * a status message, and all three notify change listeners and emit a synchronization event tagged
 * with the timer's site. When no mission id is passed, the mission comes from the current user
 * session.
 */
using Contracts.Mission.SimulationEntities;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Simulation;

/// <inheritdoc />
class SimulationTimerService : ISimulationTimerService
{
    /// <summary>
    /// The Simulation Timer Repository
    /// </summary>
    private readonly IRepository<SimulationTimer> _simulationTimerRepository;

    /// <summary>
    /// The Simulation Timer Change Notifier
    /// </summary>
    private readonly ISimulationTimerChangeNotifier _simulationTimerChangeNotifier;

    /// <summary>
    /// The User Repository
    /// </summary>
    private readonly IRepository<User> _userRepository;

    /// <summary>
    /// The User Session Manager
    /// </summary>
    private readonly IUserSessionManager _userSessionManager;

    /// <summary>
    /// The Synchronization Event Emitter Service
    /// </summary>
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;

    /// <summary>
    /// The Simulation Timer Status Message Subservice
    /// </summary>
    private readonly ISimulationTimerStatusMessageSubservice _simulationTimerStatusMessageSubservice;

    /// <summary>
    /// Initializes a new instance of the <see cref="SimulationTimerService"/> class.
    /// </summary>
    /// <param name="simulationTimerRepository">The Simulation Timer Repository.</param>
    /// <param name="simulationTimerChangeNotifier">The Simulation Timer Change Notifier.</param>
    /// <param name="userRepository">The User Repository.</param>
    /// <param name="userSessionManager">The User Session Manager.</param>
    /// <param name="synchronizationEventEmitterService">The Synchronization Event Emitter Service.</param>
    /// <param name="simulationTimerStatusMessageSubservice">The Simulation Timer Status Message Subservice.</param>
    public SimulationTimerService(
        IRepository<SimulationTimer> simulationTimerRepository,
        ISimulationTimerChangeNotifier simulationTimerChangeNotifier,
        IRepository<User> userRepository,
        IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        ISimulationTimerStatusMessageSubservice simulationTimerStatusMessageSubservice)
    {
        _simulationTimerRepository = simulationTimerRepository;
        _simulationTimerChangeNotifier = simulationTimerChangeNotifier;
        _userRepository = userRepository;
        _userSessionManager = userSessionManager;
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _simulationTimerStatusMessageSubservice = simulationTimerStatusMessageSubservice;
    }

    /// <inheritdoc />
    public async Task<SimulationTimerStateContract> GetTimerState()
    {
        // The session must have a current mission: reading Value on a null CurrentMissionId throws
        // InvalidOperationException before any lookup.
        var currentSession = await _userSessionManager.GetCurrentUserSession();
        var missionId = currentSession.CurrentMissionId!.Value;

        // Reuses the nullable lookup and turns a missing timer into an exception, so callers of
        // this method never receive null.
        var timerState = await TryGetTimerState(missionId);

        if (timerState == null)
        {
            throw new InvalidOperationException("Could not find simulation timer entity.");
        }

        return timerState;
    }

    /// <inheritdoc />
    public async Task<SimulationTimerStateContract?> TryGetTimerState(Guid missionId)
    {
        // A mission without a timer gives null here rather than an exception.
        var simulationTimer = await _simulationTimerRepository
            .GetFirstOrDefaultAsync(st => st.MissionId == missionId);

        if (simulationTimer == null)
        {
            return null;
        }

        // A running timer includes the time since TimerStartDate. A paused timer has no start
        // date, so only its stored ticks are returned.
        var totalElapsedTime = GetTotalElapsedTime(
            simulationTimer.TimerStartDate,
            simulationTimer.ElapsedTimeTicks);

        return new SimulationTimerStateContract(
            simulationTimer.MissionId,
            simulationTimer.IsStarted,
            totalElapsedTime);
    }

    /// <inheritdoc />
    public async Task<DateTime?> GetCurrentTimerAsDateTime(Guid missionId)
    {
        // The Mission navigation is loaded so that its SimulationStartDate can be read. Without it
        // the result would be null even for a valid timer.
        var simulationTimer = await _simulationTimerRepository
            .GetFirstOrDefaultAsync(st => st.MissionId == missionId, new[] { nameof(SimulationTimer.Mission) });

        // The value is null when the timer, its mission or the mission's start date is missing,
        // and all three cases return null.
        var simulationStartDateTime = simulationTimer?.Mission?.SimulationStartDate;

        if (simulationStartDateTime == null)
        {
            return null;
        }

        // A timer that is not running shows the start date plus the stored ticks.
        if (!simulationTimer!.IsStarted)
        {
            // Integer division drops the part below a millisecond, so 15,000 stored ticks add only
            // 1 ms.
            return simulationStartDateTime.Value
                .AddMilliseconds(simulationTimer.ElapsedTimeTicks / TimeSpan.TicksPerMillisecond);
        }

        // For a running timer with 36,000,000,000 stored ticks (1 hour) that was started 30
        // minutes ago, the result is the simulation start date plus 1.5 hours.
        var totalElapsedTimeInTicks = GetTotalElapsedTime(
            simulationTimer.TimerStartDate,
            simulationTimer.ElapsedTimeTicks);
        var totalElapsedTimeInMilliseconds = totalElapsedTimeInTicks / TimeSpan.TicksPerMillisecond;

        return simulationStartDateTime.Value
            .AddMilliseconds(totalElapsedTimeInMilliseconds);
    }

    /// <inheritdoc />
    public async Task<SimulationTimerVerificationContract> GetCurrentTicksForVerification()
    {
        var currentSession = await _userSessionManager.GetCurrentUserSession();
        var missionId = currentSession.CurrentMissionId!.Value;

        var simulationTimer = await _simulationTimerRepository
            .GetSingleAsync(st => st.MissionId == missionId);

        // The ticks reported are the live total, so two calls on a running timer return growing
        // values.
        var result = new SimulationTimerVerificationContract
        {
            MissionId = missionId,
            ElapsedTimeTicks = GetTotalElapsedTime(
                simulationTimer.TimerStartDate,
                simulationTimer.ElapsedTimeTicks)
        };

        return result;
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> Start(DateTime? startDateTime = null, Guid? missionId = null)
    {
        var currentSession = await _userSessionManager.GetCurrentUserSession();

        // An explicit missionId takes precedence, and the session mission is only read when none
        // is given.
        missionId = missionId ?? currentSession.CurrentMissionId!.Value;

        // This instant becomes TimerStartDate, which GetTotalElapsedTime later subtracts from
        // DateTime.UtcNow. A supplied value therefore has to be UTC-based for the elapsed time to
        // be right.
        var timerStartDateTime = startDateTime ?? DateTime.UtcNow;

        var simulationTimer = await _simulationTimerRepository
            .GetSingleAsync(x => x.MissionId == missionId, new List<string> { nameof(SimulationTimer.Mission) });

        // This is taken before any state changes and is the elapsed value sent in the change
        // notification, that is, the clock reading at the moment of the start.
        var elapsedTimeInTicks = GetTotalElapsedTime(
            simulationTimer.TimerStartDate,
            simulationTimer.ElapsedTimeTicks);

        // A rejected start returns failure with an empty message. Nothing is saved, messaged,
        // notified or emitted.
        if (simulationTimer.Mission.SimulationStartDate == null
            || simulationTimer.Mission.SimulationDurationInHours == null
            || simulationTimer.IsStarted)
        {
            // cannot start the timer if it is not set-up (has no start date) or already started
            return new OperationResultContract(false, string.Empty);
        }

        // Only the stored ticks are used, because a timer that reaches this point is not running.
        // For example, with a start of 08:00, a duration of 2 hours and 2 hours of stored ticks,
        // the current time 10:00 equals the end and the start is refused.
        var currentTimerDateTime = simulationTimer.Mission.SimulationStartDate.Value.AddTicks(
            simulationTimer.ElapsedTimeTicks);

        var simulationEndDateTime = simulationTimer.Mission.SimulationStartDate.Value.AddHours(
            simulationTimer.Mission.SimulationDurationInHours.Value);

        if (currentTimerDateTime >= simulationEndDateTime)
        {
            // cannot start the simulation if it has already finished
            return new OperationResultContract(false, string.Empty);
        }

        // Only a timer with no start date and zero ticks counts as a first start. After a JumpTo
        // to any later date the ticks are non-zero, so the next start is reported as a restart,
        // while a jump to exactly the start date still counts as a first start.
        var isFirstStart = simulationTimer.TimerStartDate == null && simulationTimer.ElapsedTimeTicks == 0;

        // ElapsedTimeTicks is left unchanged here. Pause later adds the running span to it,
        // measured from this start instant.
        simulationTimer.IsStarted = true;
        simulationTimer.TimerStartDate = timerStartDateTime;

        // The state is saved before the status message, the notifications and the synchronization
        // event, so those follow a change that is already stored.
        await _simulationTimerRepository.UpdateAsync(simulationTimer);

        // notify about timer start/restart

        var userName = GetUserName(currentSession.UserId);

        // The same contract feeds either the started or the restarted message, chosen by
        // isFirstStart.
        var addSimulationTimerStatusMessageContract = new AddSimulationTimerStatusMessageContract
        {
            MissionId = missionId,
            SenderRoleId = currentSession.CurrentRoleId
        };

        if (!isFirstStart)
        {
            await _simulationTimerStatusMessageSubservice.CreateSimulationTimerRestartedMessage(addSimulationTimerStatusMessageContract);
        }
        else
        {
            await _simulationTimerStatusMessageSubservice.CreateSimulationTimerStartedMessage(addSimulationTimerStatusMessageContract);
        }

        // Listeners receive IsStarted true with the elapsed ticks captured before the update, so
        // they can carry the clock on locally.
        var notification = new SimulationTimerChangedEvent
        {
            MissionId = missionId.Value,
            ElapsedTimeTicks = elapsedTimeInTicks,
            IsStarted = true,
            UserName = userName,
            UserId = currentSession.UserId
        };

        await _simulationTimerChangeNotifier.NotifyAboutStateChange(notification);

        var eventContract = new SimulationTimerEventContract
        {
            MissionId = missionId.Value,
            TimerEventDateTime = timerStartDateTime
        };
        
        // The event carries the start instant, so a receiver can rebuild the same running state,
        // and it is scoped to the timer's SiteId.
        var syncEvent = new BaseMissionSynchronizationEvent(
            global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Simulation_TimerStart,
            global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_SimulationEntity,
            missionId.Value,
            eventContract,
            null,
            simulationTimer.SiteId);
        
        await _synchronizationEventEmitterService.EmitEvent(syncEvent, false);

        return new OperationResultContract(true, string.Empty);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> Pause(DateTime? pauseDateTime = null, Guid? missionId = null)
    {
        var currentSession = await _userSessionManager.GetCurrentUserSession();

        missionId = missionId ?? currentSession.CurrentMissionId!.Value;

        // As in Start, this instant is subtracted from TimerStartDate, so a supplied value has to
        // be on the same UTC basis.
        var timerPauseDateTime = pauseDateTime ?? DateTime.UtcNow;

        var simulationTimer = await _simulationTimerRepository
            .GetSingleAsync(x => x.MissionId == missionId);

        // If the timer has no start date, for example because it is already paused, the stored
        // ticks stay as they are, yet the message, notification and event are still produced.
        var totalElapsedTime = simulationTimer.ElapsedTimeTicks;

        if (simulationTimer.TimerStartDate != null)
        {
            // For example, started at 10:00 with 600,000,000 stored ticks (1 minute) and paused at
            // 10:20, the total is 12,000,000,000 + 600,000,000 = 12,600,000,000 ticks.
            totalElapsedTime = (timerPauseDateTime - simulationTimer.TimerStartDate.Value).Ticks 
                + simulationTimer.ElapsedTimeTicks;
        }

        simulationTimer.IsStarted = false;
        simulationTimer.ElapsedTimeTicks = totalElapsedTime;
        // Clearing the start date freezes the clock, because GetTotalElapsedTime then returns the
        // stored ticks unchanged.
        simulationTimer.TimerStartDate = null;

        await _simulationTimerRepository.UpdateAsync(simulationTimer);

        var userName = GetUserName(currentSession.UserId);

        var addSimulationTimerStatusMessageContract = new AddSimulationTimerStatusMessageContract
        {
            MissionId = missionId,
            SenderRoleId = currentSession.CurrentRoleId
        };

        await _simulationTimerStatusMessageSubservice.CreateSimulationTimerPausedMessage(addSimulationTimerStatusMessageContract);

        // Listeners get the frozen total, which matches what the read methods return from now on.
        var notification = new SimulationTimerChangedEvent
        {
            MissionId = missionId.Value,
            ElapsedTimeTicks = totalElapsedTime,
            IsStarted = false,
            UserName = userName,
            UserId = currentSession.UserId
        };

        await _simulationTimerChangeNotifier.NotifyAboutStateChange(notification);

        var eventContract = new SimulationTimerEventContract
        {
            MissionId = missionId.Value,
            TimerEventDateTime = timerPauseDateTime
        };
        
        // The pause instant is sent so that receivers can close the running span in the same way.
        var syncEvent = new BaseMissionSynchronizationEvent(
            global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Simulation_TimerPause,
            global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_SimulationEntity,
            missionId.Value,
            eventContract,
            null,
            simulationTimer.SiteId);
        
        await _synchronizationEventEmitterService.EmitEvent(syncEvent, false);

        return new OperationResultContract(true, string.Empty);
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> JumpTo(DateTime newDateTime, Guid? missionId = null)
    {
        var currentSession = await _userSessionManager.GetCurrentUserSession();
        missionId = missionId ?? currentSession.CurrentMissionId!.Value;

        var simulationTimer = await _simulationTimerRepository
            .GetSingleAsync(x => x.MissionId == missionId, new List<string> { nameof(SimulationTimer.Mission) });

        // A jump is allowed only while the timer is paused. A running timer is refused and nothing
        // changes.
        if (simulationTimer.IsStarted)
        {
            // cannot jump if timer is started
            return new OperationResultContract(false, string.Empty);
        }

        // Both bounds are inclusive. Jumping to exactly the simulation start date is allowed and
        // gives zero elapsed ticks.
        if (simulationTimer.Mission.SimulationStartDate == null
            || newDateTime < simulationTimer.Mission.SimulationStartDate)
        {
            // cannot set the date earlier than the start date of the simulation or if the simulation has not been set-up
            return new OperationResultContract(false, string.Empty);
        }

        // With a start of 08:00 and a duration of 4 hours, 12:00 is accepted and 12:00:01 is
        // refused. A missing duration refuses every jump.
        if (simulationTimer.Mission.SimulationDurationInHours == null || newDateTime > simulationTimer.Mission.SimulationStartDate.Value.AddHours(simulationTimer.Mission.SimulationDurationInHours.Value))
        {
            // cannot set the date after the end date of the simulation or if the simulation has not been set-up
            return new OperationResultContract(false, string.Empty);
        }

        // The accumulated ticks are replaced, not added to: jumping to 09:30 from an 08:00 start
        // stores 54,000,000,000 ticks (1.5 hours) whatever the earlier value was.
        var totalElapsedTimeTicks = (newDateTime - simulationTimer.Mission.SimulationStartDate.Value).Ticks;

        simulationTimer.ElapsedTimeTicks = totalElapsedTimeTicks;
        simulationTimer.TimerStartDate = null;
        simulationTimer.IsStarted = false;

        await _simulationTimerRepository.UpdateAsync(simulationTimer);

        var userName = GetUserName(currentSession.UserId);

        var notification = new SimulationTimerChangedEvent
        {
            ElapsedTimeTicks = totalElapsedTimeTicks,
            IsStarted = false,
            MissionId = missionId.Value,
            UserName = userName,
            UserId = currentSession.UserId
        };

        // A jump posts no status message and goes through the date-time change notification
        // instead of the state change notification used by Start and Pause.
        await _simulationTimerChangeNotifier.NotifyAboutSimulationDateTimeChange(notification);

        var eventContract = new SimulationTimerEventContract
        {
            MissionId = missionId.Value,
            TimerEventDateTime = newDateTime
        };
        
        // The target simulated date is sent, rather than a wall-clock instant as in Start and
        // Pause.
        var syncEvent = new BaseMissionSynchronizationEvent(
            global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Simulation_TimerJump,
            global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_SimulationEntity,
            missionId.Value,
            eventContract,
            null,
            simulationTimer.SiteId);
        
        await _synchronizationEventEmitterService.EmitEvent(syncEvent, false);

        return new OperationResultContract(true, string.Empty);
    }

    /// <summary>
    /// Gets total elapsed time ticks.
    /// </summary>
    /// <param name="timerStartDateTime">The timer start date time.</param>
    /// <param name="previousElapsedTimeTicks">The previous elapsed time ticks.</param>
    /// <returns>Calculated total elapsed time ticks.</returns>
    public static long GetTotalElapsedTime(DateTime? timerStartDateTime, long previousElapsedTimeTicks)
    {
        // A null start instant means the timer is not running, so the stored ticks are already the
        // total.
        if (!timerStartDateTime.HasValue)
        {
            return previousElapsedTimeTicks;
        }

        // The running span is measured against the current UTC wall clock, so the result grows
        // between calls while the timer runs.
        var ticksTimeFromStart = DateTime.UtcNow - timerStartDateTime.Value;
        var totalElapsedTime = ticksTimeFromStart.Ticks + previousElapsedTimeTicks;

        return totalElapsedTime;
    }

    /// <summary>
    /// Gets user name.
    /// </summary>
    /// <param name="userId">The user ID.</param>
    /// <returns>Name for the user.</returns>
    private string GetUserName(Guid userId)
    {
        // The repository query runs synchronously, and an unknown user id gives an empty string,
        // which is what the notifications then carry.
        var userName = _userRepository.GetMany(x => x.Id == userId)
            .Select(x => x.Name)
            .FirstOrDefault();

        return userName ?? string.Empty;
    }

    /// <inheritdoc />
    public async Task<DateTime?> SetResourceDateTimeForSimulation(Mission mission, bool isTrainingOrSimulation, bool isSimulationTemplate)
    {
        // When neither flag is set, the method returns null without looking up any timer.
        if (isTrainingOrSimulation || isSimulationTemplate)
        {
            if (isSimulationTemplate)
            {
                // A template uses the mission's fixed start date, or the current UTC time when the
                // mission or its start date is missing.
                return mission?.SimulationStartDate ?? DateTime.UtcNow;
            }

            // On this path the mission must not be null, since its Id is read directly. The result
            // is the live simulated date from the timer.
            var simulationTime = await GetCurrentTimerAsDateTime(mission.Id);

            if (simulationTime != null)
            {
                return simulationTime.Value;
            }
        }

        // Null is also returned when the flags are set but no simulated time can be worked out,
        // for example when there is no timer or no start date.
        return null;
    }
}
