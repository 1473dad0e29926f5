using System.Linq.Expressions;
using DomainModel.Entitites.Messages;
using DomainModel.Entitites.Crm;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using MockQueryable;
using Moq;
using Services;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// Ordering of CRM tasks on the timeline; the repositories answer from in-memory rows.
/// </summary>
public class CrmTimelineEventServiceTests
{
    private static CrmTimelineEventService Service(List<CrmTask> tasks)
    {
        var taskRepository = new Mock<IRepository<CrmTask>>();
        taskRepository.Setup(r => r.GetAll()).Returns(tasks.BuildMock());
        taskRepository.Setup(r => r.GetSingle(It.IsAny<Expression<Func<CrmTask, bool>>>()))
            .Returns((Expression<Func<CrmTask, bool>> e) => tasks.Single(e.Compile()));
        var eventRepository = new Mock<IRepository<CrmTimelineEvent>>();
        eventRepository.Setup(r => r.GetMany(It.IsAny<Expression<Func<CrmTimelineEvent, bool>>>())).Returns(new List<CrmTimelineEvent>().BuildMock());
        var sessions = new Mock<IUserSessionManager>();
        sessions.Setup(s => s.GetCurrentUserSession()).ReturnsAsync(new UserSessionContract());
        return new CrmTimelineEventService(taskRepository.Object, eventRepository.Object, Mock.Of<DomainServices.Interfaces.Notifiers.ICrmChangedNotifier>(),
            Mock.Of<Interfaces.Mission.ICrmTimelineEventSynchronizationSubservice>(), sessions.Object, Mock.Of<DomainServices.Interfaces.Mission.ICrmTaskStatusSubservice>());
    }

    [Fact]
    public async Task Tasks_of_a_new_event_are_numbered_in_the_order_of_the_given_ids()
    {
        var mission = Guid.NewGuid();
        var first = new CrmTask { Id = Guid.NewGuid(), MissionId = mission, Messages = new List<Message>() };
        var second = new CrmTask { Id = Guid.NewGuid(), MissionId = mission, Messages = new List<Message>() };

        await Service([first, second]).Add(mission, new AddUpdateCrmTimelineEventDto { Name = "Evacuation", TaskIds = [second.Id, first.Id] });

        Assert.Equal((1, 2), (second.EventOrder, first.EventOrder));
    }

    [Fact]
    public async Task Moving_an_unplaced_task_leaves_the_unplaced_tasks_of_other_missions_as_they_are()
    {
        var mission = Guid.NewGuid();
        var elsewhere = new CrmTask { Id = Guid.NewGuid(), MissionId = Guid.NewGuid(), EventOrder = 1 };
        var a = new CrmTask { Id = Guid.NewGuid(), MissionId = mission, EventOrder = 1 };
        var b = new CrmTask { Id = Guid.NewGuid(), MissionId = mission, EventOrder = 2 };

        await Service([elsewhere, a, b]).ChangeEventOrder(new ChangeCrmTimelineEventOrderContract { CrmTaskId = b.Id, EventOrder = 1, MissionId = mission });

        Assert.Equal((1, 2, 1), (b.EventOrder, a.EventOrder, elsewhere.EventOrder));
    }
}
