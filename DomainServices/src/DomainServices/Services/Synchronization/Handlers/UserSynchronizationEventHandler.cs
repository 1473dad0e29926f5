/*
 * Applies user create, edit, state, delete and restore events received through synchronization,
 * using the user service. Create, edit and state calls pass fromEvent and the event's date.
 * HandleEvent and ResolveEvent both open a scope carrying the event's session, run the base
 * handling, then dispatch on the event type. ResolveEvent also runs the base resolve step first
 * and reports true. Create, edit and state updates first look the user up by the event key, so
 * events for users that are absent or already present do not fail.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class UserSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
	private readonly IUserService userService;
	private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
	private readonly IRepository<User> usersRepository;

	public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.User;

	public UserSynchronizationEventHandler(IRepository<User> usersRepository,
		IUserService userService, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
	{
		this.usersRepository = usersRepository;
		this.userService = userService;
		this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
	}

	public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
	{
		// The event's session goes into the scope so that code run during handling can read it. If
		// a scope is already open, the outer session stays in effect.
		using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
		
		await base.HandleEvent(currentEvent);

		switch (currentEvent.EventType)
		{
			case SynchronizationEventType.User_Create:
				await HandleUserCreate(currentEvent);
				break;
			case SynchronizationEventType.User_Edit:
				await HandleUserEdit(currentEvent);
				break;
			case SynchronizationEventType.User_UpdateState:
				await HandleUserUpdateState(currentEvent);
				break;
			case SynchronizationEventType.User_DeleteMany:
				await HandleUserDeleteMany(currentEvent);
				break;
			case SynchronizationEventType.User_RestoreMany:
				await HandleUserRestorMany(currentEvent);
				break;
		}
	}

	private async Task HandleUserUpdateState(BaseSynchronizationEvent currentEvent)
	{
		// A state update for a user not stored locally is dropped silently.
		if (!await CheckIfUserExist(currentEvent.Key!.Value))
		{
			return;
		}
		var contract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<UserFormInputContract>>();
		// The event key overwrites any Id in the payload, so the update targets the user the event
		// was keyed on.
		contract.Contract.Id = currentEvent.Key;

		await userService.UpdateState(contract.Contract, fromEvent: true, dateModified: contract.DateModified);
	}

	public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
	{
		await base.ResolveEvent(currentEvent);

		// The scope opens only after the base resolve step, so that step runs without this event's
		// session unless an outer scope is open.
		using var scope = synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession);
		await base.HandleEvent(currentEvent);

		switch (currentEvent.EventType)
		{
			case SynchronizationEventType.User_Create:
				await HandleUserCreate(currentEvent);

				break;
			case SynchronizationEventType.User_Edit:
				await HandleUserEdit(currentEvent);
				break;
			case SynchronizationEventType.User_UpdateState:
				await HandleUserUpdateState(currentEvent);
				break;
			case SynchronizationEventType.User_RestoreMany:
				await HandleUserRestorMany(currentEvent);
				break;
			case SynchronizationEventType.User_DeleteMany:
				await HandleUserDeleteMany(currentEvent);
				break;
		}

		// Returns true for every event type, including types the switch does not handle.
		return true;
	}

	private async Task HandleUserCreate(BaseSynchronizationEvent currentEvent)
	{
		var contract =
			currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<UserFormInputContract>>();

		// A missing user is created with the event key as its Id and the event's creation date. An
		// existing user only gets AddDepartmentsAndRoles with the payload, so a repeated create
		// does not add a second user.
		var userExist = await CheckIfUserExist(currentEvent.Key!.Value);
		if (!userExist)
		{
			contract.Contract.Id = currentEvent.Key;
			await userService.Add(contract.Contract, fromEvent: true, dateAdded: contract.DateCreated);
		}
		else
		{
			await userService.AddDepartmentsAndRoles(contract.Contract);
		}
	}

	private async Task HandleUserEdit(BaseSynchronizationEvent currentEvent)
	{
		var userExist = await CheckIfUserExist(currentEvent.Key!.Value);
		if (!userExist)
		{
			return;
		}

		var contract =
			currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<UserFormInputContract>>();
		contract.Contract.Id = currentEvent.Key;

		await userService.Edit(contract.Contract, fromEvent: true,
			dateModified: contract.DateModified);
	}

	private async Task HandleUserRestorMany(BaseSynchronizationEvent currentEvent)
	{
		var contract =
			currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<ListIdsContract>>();
		// Unlike delete-many, restore passes no date from the event.
		await userService.RestoreUsers(contract.Contract);
	}

	private async Task HandleUserDeleteMany(BaseSynchronizationEvent currentEvent)
	{
		var contract =
			currentEvent.Contract.ToSpecifiedType<BaseSynchronizationUpdateContract<ListIdsContract>>();

		await userService.DeleteMany(contract.Contract, contract.DateModified);
	}

	private async Task<bool> CheckIfUserExist(Guid id)
	{
		return await usersRepository.AnyAsync(a => a.Id == id);
	}
}
