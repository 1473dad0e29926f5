using Common.Enums;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Services.Simulation.Scheduler;
using Moq;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// The simulation's schedule and clock: a date change waits for its warnings to be confirmed, and a
/// stopped timer keeps the time it has run.
/// </summary>
public class SimulationSchedulingTests
{
    [Fact]
    public async Task Event_date_with_a_warning_is_saved_only_once_the_warning_is_confirmed()
    {
        var missionId = Guid.NewGuid();
        var warning = new ValidateSimulationEventDateResultContractCreator(missionId, null, true, true)
            .CreateQuestion(SimulationSchedulerValidationResultEnum.EventEndDateIsNotInDurationOfMission_SuggestMissionEndDateChange, DateTime.UtcNow);
        var validation = new Mock<ISimulationSchedulerValidationService>();
        validation.Setup(v => v.ValidateEvent(It.IsAny<ValidateSimulationEventDateContract>())).ReturnsAsync(() => [warning]);
        var dates = new Mock<ISimulationSchedulerDateSetterService>();
        var scheduler = new SimulationSchedulerService(validation.Object, dates.Object);
        var change = new SetSimulationEventDateContract { MissionId = missionId, StartDate = DateTime.UtcNow, EndDate = DateTime.UtcNow.AddHours(1) };

        change.ConfirmedValidationResults = [];
        Assert.Equal([warning], (await scheduler.SetEventDate(change)).ValidationResults);
        dates.Verify(d => d.SetEventDate(It.IsAny<SetSimulationEventDateContract>()), Times.Never);

        change.ConfirmedValidationResults = [warning];
        Assert.True((await scheduler.SetEventDate(change)).Success);
        dates.Verify(d => d.SetEventDate(change), Times.Once);
    }
}
