using System.Linq.Expressions;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Administration.Counties;
using Contracts.Messages;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Contracts.Synchronization.Messages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Security.Sessions;
using DomainServices.Services.Messages.Synchronization;
using DomainServices.Services.MissionServices.Messages;
using DomainServices.Services.Synchronization.Creators;
using DomainServices.Services.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using MockQueryable;
using Moq;
using Services.CommonServices;
using Services.Synchronization.Administration;
using DomainServices.Services.MissionServices.Organogram;
using MediatR;
using DomainServices.Interfaces.Mission.Organogram;
using Newtonsoft.Json.Linq;
using DomainServices.Contracts.Synchronization.Enforcement;
using County = Entitites.County;

namespace Backend.Tests.Synchronization;

/// <summary>
/// Synchronization events as the program builds them from stored rows (a client's incremental sync) and from
/// deferred administrative changes, read back the way the receiving handlers read them.
/// </summary>
public class SynchronizationEventCreationTests
{
    private static readonly Guid MissionId = Guid.NewGuid();
    private static readonly DateTime DateFrom = DateTime.UtcNow.AddHours(-1);

    internal static IRepository<T> Rows<T>(params T[] rows) where T : class, Framework.DataAccess.Entities.IEntity
    {
        var repository = new Mock<IRepository<T>>();
        repository.Setup(r => r.GetMany(It.IsAny<Expression<Func<T, bool>>>()))
            .Returns((Expression<Func<T, bool>> e) => rows.AsQueryable().Where(e).ToList().BuildMock());
        repository.Setup(r => r.GetMany(It.IsAny<Expression<Func<T, bool>>>(), It.IsAny<string[]>()))
            .Returns((Expression<Func<T, bool>> e, string[] _) => rows.AsQueryable().Where(e).ToList().BuildMock());
        return repository.Object;
    }

    [Fact]
    public async Task Incremental_sync_sends_a_damage_deleted_since_the_last_sync_as_a_delete_with_its_date()
    {
        var deleted = DateFrom.AddMinutes(5);
        var damage = new Damage { Id = Guid.NewGuid(), Area = new OrganogramArea { MissionId = MissionId }, SymbolId = Guid.NewGuid(), DateCreated = DateFrom.AddHours(-1), DateModified = deleted, DeleteDate = deleted };

        var events = await new MissionDamageSynchronizationEventCreator(Rows(damage)).CreateEvents(MissionId, DateFrom);

        var delete = Assert.Single(events);
        Assert.Equal(SynchronizationEventType.Mission_Damage_Delete, delete.EventType);
        Assert.Equal(damage.Id, delete.Key);
        Assert.Equal(deleted, delete.Contract.ToSpecifiedType<BaseSynchronizationDeleteContract>().DateDeleted);
    }

    [Fact]
    public async Task Incremental_sync_sends_an_enforcement_contact_edited_since_the_last_sync_as_an_update_with_its_date()
    {
        var contact = new EnforcementContact { MissionId = MissionId, Name = "Liaison", DateCreated = DateFrom.AddHours(-1), DateModified = DateFrom.AddMinutes(5) };

        var events = await new MissionEnforcementSynchronizationEventCreator(Rows<EnforcementTask>(), Rows(contact), null, null, null, null, null, null)
            .CreateEvents(MissionId, DateFrom);

        var update = Assert.Single(events);
        Assert.Equal(SynchronizationEventType.Mission_Enforcement_UpdateContact, update.EventType);
        var contract = update.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<UpdateEnforcementContactContract>>();
        Assert.Equal(contact.DateModified, contract.DateModified);
        Assert.Equal("Liaison", contract.Contract.Name);
    }

    [Fact]
    public async Task Incremental_sync_sends_a_mission_resource_edit_that_names_the_mission_resource()
    {
        var missionResource = new MissionResource
        {
            Id = Guid.NewGuid(), MissionId = MissionId, Name = "Engine 1", DateCreated = DateFrom.AddHours(-1), DateModified = DateFrom.AddMinutes(5),
            Resource = new Resource { Id = Guid.NewGuid(), ResourceDevices = [], SingleMissionResourceDevices = [] }, MissionResourcePersonnel = [], MissionResourceDevices = [],
        };

        var events = await new MissionResourceSynchronizationEventCreator(null, Rows(missionResource), null).CreateEvents(MissionId, DateFrom);

        var edit = Assert.Single(events);
        Assert.Equal(SynchronizationEventType.Mission_Resource_Edit, edit.EventType);
        Assert.Equal(missionResource.Id, edit.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<EditResourceInputContract>>().Contract.Id);
    }

    [Fact]
    public async Task Incremental_sync_sends_a_relation_and_a_number_made_since_the_last_sync_on_an_older_message()
    {
        var message = new Message { Id = Guid.NewGuid(), MissionId = MissionId, DateModified = DateFrom.AddHours(-1) };
        var relation = new MessageRelation { Id = Guid.NewGuid(), MessageId = message.Id, OtherMessageId = Guid.NewGuid(), DateModified = DateFrom.AddMinutes(5) };
        var number = new MessageNumber { Id = Guid.NewGuid(), MessageId = message.Id, MissionId = MissionId, Number = 7, DateModified = DateFrom.AddMinutes(5) };

        var events = await new MissionMessagesSynchronizationEventCreator(Rows(number), null, Rows(relation), Rows<PlannedMessage>(), Rows(message), null, null, null, null, null)
            .CreateEvents(MissionId, DateFrom);

        Assert.Equal([(relation.Id, MessageTyeEnum.Relation), (number.Id, MessageTyeEnum.Number)],
            events.Select(e => ((Guid)e.Key, e.Contract.ToSpecifiedType<SynchronizationMessageContract<AddInitalMessageContract>>().Contract.Type)));
    }

    [Fact]
    public async Task The_receiving_site_imports_the_relation_and_number_of_an_incremental_message_sync_as_initial_message_records()
    {
        var message = new Message { Id = Guid.NewGuid(), MissionId = MissionId, DateModified = DateFrom.AddHours(-1) };
        var relation = new MessageRelation { Id = Guid.NewGuid(), MessageId = message.Id, OtherMessageId = Guid.NewGuid(), DateModified = DateFrom.AddMinutes(5) };
        var number = new MessageNumber { Id = Guid.NewGuid(), MessageId = message.Id, MissionId = MissionId, Number = 7, DateModified = DateFrom.AddMinutes(5) };
        var events = await new MissionMessagesSynchronizationEventCreator(Rows(number), null, Rows(relation), Rows<PlannedMessage>(), Rows(message), null, null, null, null, null)
            .CreateEvents(MissionId, DateFrom);
        var imported = new List<MessageTyeEnum>();
        var messageService = new Mock<IMessageService>();
        messageService.Setup(s => s.AddInitialMessage(It.IsAny<AddInitalMessageContract>())).Callback((AddInitalMessageContract c) => imported.Add(c.Type)).Returns(Task.CompletedTask);
        var handler = new MessageSynchronizationEventHandler(messageService.Object, Rows<MessageMarkerHistory>(), Rows<MessageHistory>(), Rows<Message>(),
            Rows<global::DomainModel.Entitites.Crm.CrmTask>(), Rows<MessageFavouriteForRole>(), Mock.Of<IMessageSynchronizationContextProvider>(), null, Mock.Of<Common.Logging.ILogger>(),
            null, null, null, null, null, null, null, null, null, null, Rows<PlannedMessage>(), null, Mock.Of<ISynchronizationHandlerScopeProvider>(), null, null, null);

        foreach (var synchronizationEvent in events)
        {
            await handler.HandleEvent(synchronizationEvent);
        }

        Assert.Equal([MessageTyeEnum.Relation, MessageTyeEnum.Number], imported);
    }

    [Fact]
    public async Task Deferred_add_and_update_of_one_entity_are_published_in_the_order_they_were_made()
    {
        var county = new County { Id = Guid.NewGuid(), Name = "North" };
        var repository = new Mock<IRepository<County>>();
        repository.Setup(r => r.GetSingleByIdAsync(county.Id, It.IsAny<Func<Guid, string>>())).ReturnsAsync(county);
        var emitted = new List<SynchronizationEventType>();
        var emitter = new Mock<ISynchronizationEventEmitterService>();
        emitter.Setup(e => e.EmitEvent(It.IsAny<BaseSynchronizationEvent>(), It.IsAny<bool>()))
            .Callback((BaseSynchronizationEvent e, bool _) => emitted.Add(e.EventType)).Returns(Task.CompletedTask);
        var subservice = new CountiesSynchronizationSubservice(Mock.Of<IUserSessionManager>(), emitter.Object, repository.Object, new EntityPropertiesSetterService());

        await subservice.Add(new CountyFormInputContract { Name = "North" }, new SynchronizationCreationParams(null, false));
        await subservice.Update(new CountyFormInputContract { Id = county.Id, Name = "North 2" }, new SynchronizationModificationParams(null, false));
        await subservice.PublishStoredEvents();

        Assert.Equal([SynchronizationEventType.County_Create, SynchronizationEventType.County_Edit], emitted);
    }

    [Fact]
    public async Task Organogram_changes_go_out_with_the_event_types_that_their_handler_reads()
    {
        var emitted = new List<SynchronizationEventType>();
        var emitter = new Mock<ISynchronizationEventEmitterService>();
        emitter.Setup(e => e.EmitEvent(It.IsAny<BaseSynchronizationEvent>(), It.IsAny<bool>()))
            .Callback((BaseSynchronizationEvent e, bool _) => emitted.Add(e.EventType)).Returns(Task.CompletedTask);
        var subservice = new OrganogramSynchronizationSubservice(emitter.Object, Mock.Of<IMediator>(), Mock.Of<IRepository<Mission>>());

        await subservice.PublishDeleteEnforcementTask(Guid.NewGuid(), Guid.NewGuid(), MissionId, DateTime.UtcNow, Guid.Empty);
        await subservice.PublishAssignLeaderOrganogramAreaEvent(Guid.NewGuid(), Guid.NewGuid(), MissionId, DateTime.UtcNow, Guid.Empty);
        await subservice.PublishUnassignLeaderOrganogramAreaEvent(Guid.NewGuid(), MissionId, DateTime.UtcNow, Guid.Empty);
        await subservice.PublishAddLeaderSectorOrganogramAreaEvent(new AddLeaderSectorOrganogramAreaContract { MissionId = MissionId }, MissionId, Guid.NewGuid(), DateTime.UtcNow, Guid.Empty);
        await subservice.PublishCreateOrganogramAreaEvent(new AddEditOrganogramStandardItemContract { MissionId = MissionId, Name = "Section 1", IsHiddenExternally = false, IsPlanned = false }, Guid.NewGuid(), MissionId, DateTime.UtcNow, Guid.Empty);

        Assert.Equal([SynchronizationEventType.Mission_Enforcement_RemoveEnforcementTask, SynchronizationEventType.Mission_Organogram_AssignAreaLeader,
            SynchronizationEventType.Mission_Organogram_UnassignAreaLeader, SynchronizationEventType.Mission_Organogram_AddLeaderSector,
            SynchronizationEventType.Mission_Organogram_Create], emitted);
    }

    [Fact]
    public async Task A_leader_removal_resolved_on_the_receiving_site_clears_the_area_leader()
    {
        var area = new OrganogramArea { Id = Guid.NewGuid(), MissionId = MissionId, DateModified = DateFrom };
        var areas = new Mock<IRepository<OrganogramArea>>();
        areas.Setup(r => r.GetFirstOrDefaultAsync(It.IsAny<Expression<Func<OrganogramArea, bool>>>())).ReturnsAsync(area);
        var organogram = new Mock<IOrganogramStandardService>();
        var handler = new MissionOrganogramSynchronizationEventHandler(organogram.Object, null, areas.Object, null, Mock.Of<ISynchronizationHandlerScopeProvider>(), null, null);
        var removal = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Organogram_UnassignAreaLeader, SynchronizationEventCategory.Mission_Organogram, MissionId,
            JObject.FromObject(new BaseSynchronizationUpdateContract<object>(null, DateFrom.AddMinutes(5))), area.Id, Guid.Empty);

        Assert.True(await handler.ResolveEvent(removal));
        organogram.Verify(o => o.UpdateOrganogramAreaLeader(area.Id, null, DateFrom.AddMinutes(5), It.IsAny<string>()));
    }

    [Fact]
    public async Task Enforcement_task_events_received_from_another_site_reach_the_stored_task()
    {
        var task = new EnforcementTask { Id = Guid.NewGuid(), OrganogramAreaId = Guid.NewGuid(), DateModified = DateFrom };
        var tasks = new Mock<IRepository<EnforcementTask>>();
        tasks.Setup(r => r.GetFirstOrDefaultAsync(It.IsAny<Expression<Func<EnforcementTask, bool>>>())).ReturnsAsync(task);
        var enforcement = new Mock<IEnforcementService>();
        var handler = new MissionOrganogramSynchronizationEventHandler(null, enforcement.Object, Mock.Of<IRepository<OrganogramArea>>(), null, Mock.Of<ISynchronizationHandlerScopeProvider>(), tasks.Object, null);
        BaseMissionSynchronizationEvent Event(SynchronizationEventType type) => new(type, SynchronizationEventCategory.Mission_Organogram, MissionId, JObject.FromObject(
            new BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>(new(task.OrganogramAreaId, new AddEnforcementTaskContract()), DateFrom.AddMinutes(5))), task.Id, Guid.Empty);

        Assert.True(await handler.ResolveEvent(Event(SynchronizationEventType.Mission_Enforcement_UpdateEnforcementTask)));
        await handler.HandleEvent(Event(SynchronizationEventType.Mission_Enforcement_RemoveEnforcementTask));

        enforcement.Verify(e => e.UpdateEnforcementTask(task.OrganogramAreaId, task.Id, It.IsAny<AddEnforcementTaskContract>(), DateFrom.AddMinutes(5)));
        enforcement.Verify(e => e.DeleteEnforcementTask(task.OrganogramAreaId, task.Id));
    }

    [Fact]
    public async Task Areas_created_on_another_site_are_added_where_they_are_not_stored_yet()
    {
        var organogram = new Mock<IOrganogramStandardService>();
        var enforcement = new Mock<IEnforcementService>();
        var handler = new MissionOrganogramSynchronizationEventHandler(organogram.Object, enforcement.Object, Mock.Of<IRepository<OrganogramArea>>(), null, Mock.Of<ISynchronizationHandlerScopeProvider>(), null, null);
        BaseMissionSynchronizationEvent Created(SynchronizationEventType type, object area) => new(type, SynchronizationEventCategory.Mission_Organogram, MissionId,
            JObject.FromObject(new BaseSynchronizationCreateContract<object>(area, DateFrom)), Guid.NewGuid(), Guid.Empty);

        await handler.HandleEvent(Created(SynchronizationEventType.Mission_Organogram_Create, new { MissionId, Name = "Section 1" }));
        Assert.True(await handler.ResolveEvent(Created(SynchronizationEventType.Mission_Enforcement_Create, new { MissionId, Name = "Road block" })));

        organogram.Verify(o => o.Add(It.Is<AddEditOrganogramItemContract>(a => a.Name == "Section 1"), DateFrom));
        enforcement.Verify(e => e.Add(It.Is<AddEditOrganogramItemContract>(a => a.Name == "Road block"), DateFrom));
    }

    [Fact]
    public async Task Video_documentation_sent_in_a_mission_is_published_under_its_own_event_type()
    {
        var context = new MessageSynchronizationContext(null, null);
        context.AddCreationInformation(Guid.NewGuid(), DateTime.UtcNow, typeof(global::DomainModel.Entitites.Messages.Message), Guid.NewGuid(), MissionId);
        var emitted = new List<SynchronizationEventType>();
        var emitter = new Mock<ISynchronizationEventEmitterService>();
        emitter.Setup(e => e.EmitEvent(It.IsAny<BaseSynchronizationEvent>(), It.IsAny<bool>()))
            .Callback((BaseSynchronizationEvent e, bool _) => emitted.Add(e.EventType)).Returns(Task.CompletedTask);
        var subservice = new MessageSynchronizationSubservice(null, emitter.Object, Mock.Of<IMessageSynchronizationContextProvider>(p => p.GetContext(true) == context), null);

        await subservice.PublishSendVideoDokumentationEvent(new Contracts.Messages.SendVideoDokumentationMessageContract { MissionId = MissionId, Text = "Clip" });

        Assert.Equal([SynchronizationEventType.Mission_Message_SendVideoDokumentation], emitted);
    }

    [Fact]
    public async Task An_enforcement_contact_update_older_than_the_stored_contact_is_reported_as_not_resolved()
    {
        var contact = new EnforcementContact { Id = Guid.NewGuid(), MissionId = MissionId, Name = "Liaison", DateModified = DateFrom.AddMinutes(5) };
        var contacts = new Mock<IRepository<EnforcementContact>>();
        contacts.Setup(r => r.GetFirstOrDefaultAsync(It.IsAny<Expression<Func<EnforcementContact, bool>>>())).ReturnsAsync(contact);
        var enforcement = new Mock<IEnforcementService>();
        var handler = new MissionOrganogramSynchronizationEventHandler(null, enforcement.Object, Mock.Of<IRepository<OrganogramArea>>(), null, Mock.Of<ISynchronizationHandlerScopeProvider>(), null, contacts.Object);
        var update = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Enforcement_UpdateContact, SynchronizationEventCategory.Mission_Organogram, MissionId,
            JObject.FromObject(new BaseSynchronizationUpdateContract<UpdateEnforcementContactContract>(new UpdateEnforcementContactContract { Name = "Old liaison" }, DateFrom)), contact.Id, Guid.Empty);

        Assert.False(await handler.ResolveEvent(update));
        enforcement.Verify(e => e.UpdateEnforcementContacts(It.IsAny<UpdateEnforcementContactsContract>(), It.IsAny<DateTime?>()), Times.Never);
    }
}
