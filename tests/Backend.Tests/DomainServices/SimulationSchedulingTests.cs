using System.Linq.Expressions;
using Backend.Tests.Synchronization;
using Common.Enums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Simulation.SimulationTemplate.Delete;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.Simulation;
using DomainServices.Services.Simulation.Scheduler;
using DomainServices.Services.Simulation.SimulationTemplate;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore.Storage;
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

    [Fact]
    public async Task Paused_timer_reads_as_the_simulation_start_plus_the_time_it_has_run()
    {
        var start = new DateTime(2026, 5, 4, 8, 0, 0, DateTimeKind.Utc);
        var timer = new SimulationTimer
        {
            MissionId = Guid.NewGuid(), Mission = new Mission { SimulationStartDate = start },
            IsStarted = false, ElapsedTimeTicks = TimeSpan.FromMinutes(90).Ticks,
        };
        var timers = new Mock<IRepository<SimulationTimer>>();
        timers.Setup(r => r.GetFirstOrDefaultAsync(It.IsAny<Expression<Func<SimulationTimer, bool>>>(), It.IsAny<string[]>())).ReturnsAsync(timer);
        var service = new SimulationTimerService(timers.Object, null, null, null, null, null);

        Assert.Equal(start.AddMinutes(90), await service.GetCurrentTimerAsDateTime(timer.MissionId));
    }

    [Fact]
    public async Task Attachments_of_a_message_are_not_updated_through_another_template()
    {
        var message = new SimulationMessage { Id = Guid.NewGuid(), MissionId = Guid.NewGuid() };
        var service = new SimulationMessageAttachmentService(null, null, null, null, null, SynchronizationEventCreationTests.Rows(message), null, null);

        var update = service.Update(new EditSimulationItemMessageAttachmentsContract { SimulationMessageId = message.Id, SimulationTemplateId = Guid.NewGuid() });

        Assert.Equal("Wrong missionId", (await Assert.ThrowsAsync<InvalidOperationException>(() => update)).Message);
    }

    [Theory]
    [InlineData(SimulationItemTypeEnum.Message)]
    [InlineData(SimulationItemTypeEnum.Information)]
    [InlineData(SimulationItemTypeEnum.Event)]
    public async Task Deleting_an_item_the_template_does_not_hold_fails_and_announces_nothing(SimulationItemTypeEnum type)
    {
        var provider = new Mock<IDataContextProvider<DataEntitiesContext>>();
        provider.Setup(p => p.CreateTransactionScope()).Returns(Mock.Of<IDbContextTransaction>());
        var emitter = new Mock<ISynchronizationEventEmitterService>();
        var service = new SimulationTemplateItemDeleteService(SynchronizationEventCreationTests.Rows<SimulationMessage>(), SynchronizationEventCreationTests.Rows<SimulationEvent>(), SynchronizationEventCreationTests.Rows<SimulationInformation>(), emitter.Object, provider.Object);

        var result = await service.DeleteSimulationTemplateItem(new DeleteSimulationTemplateItemContract { Id = Guid.NewGuid(), SimulationTemplateId = Guid.NewGuid(), Type = type });

        Assert.False(result.Success);
        emitter.Verify(e => e.EmitEvent(It.IsAny<BaseSynchronizationEvent>(), It.IsAny<bool>()), Times.Never);
    }
}
