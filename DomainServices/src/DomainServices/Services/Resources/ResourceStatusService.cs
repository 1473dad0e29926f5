/*
 * Changes the mission and working status of resources assigned to a mission, builds the form data
 * for that change, sends dispatch notes and video documentation messages, and finishes a
 * resource's open assignments in other missions. The form path reads mission resources and
 * organogram areas, filtered through static per-status lookup tables, then overlays the current
 * values of a single selected resource. The change path loads the selected mission resources
 * inside a transaction scope, validates the organogram area and arrival time against the same
 * tables, updates each resource, publishes one synchronization event per resource and commits.
 * ChangeMissionStatus may send a dispatch note after that commit, and video documentation notes
 * create one message per receiver under a shared group key before automatic copies are made.
 */
#region

using System.Linq.Expressions;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Messages;
using DomainModel.ChangeEvents;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using MediatR;
using Newtonsoft.Json;
using DomainServices.Dto.Mission.Resources;
using Services.CommonServices;
using DomainModel;
using DomainServices.Contracts.Security;
using DomainModel.Entitites;

#endregion

namespace DomainServices.Services.Resources;

internal partial class ResourceStatusService(
	ISimulationTimerService simulationTimerService,
	IRepository<ResourceGroupTemplateMember> resourceGroupTemplateMembers,
	IRepository<OrganogramArea> organogramAreaRepository,
	IRepository<MissionResource> missionResourceRepository,
	IDispatchNoteSubservice dispatchNoteSubservice,
	IDataContextProvider<DataEntitiesContext> dataContextProvider,
	IResourceMissionActivitySubservice resourceMissionActivitySubservice,
	ISiteSettingsProvider siteSettingsProvider,
	IOrganogramStandardService organogramStandardService,
	IResourceMissionNotificationSubservice resourceMissionNotificationSubservice,
	IUserSessionManager userSessionManager,
	IResourcePermissionService resourcePermissionService,
	IResourceSynchronizationSubservice resourceSynchronizationSubservice,
	IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
	IMissionOrganogramClientNotifier missionOrganogramClientNotifier,
	IMissionResourceActivityCalculator missionResourceActivityCalculator,
	IOperationContext operationContext,
	IMediator mediator,
	IRepository<DomainModel.Entitites.Mission> missionRepository,
	IMessageCreationSubservice messageCreationSubservice,
	IMessageSynchronizationSubservice messageSynchronizationSubservice,
	IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
	IMissionResourceMarkerSubservice missionResourceMarkerSubservice) : IResourceStatusService
{
	/// <summary>
	/// Maps a mission status to the organogram area types a resource in that status may be placed
	/// in. A status with no entry yields no areas in the form and makes ValidateOrganogramArea
	/// reject any area id.
	/// </summary>
	public static readonly IDictionary<ResourceMissionStatusEnum, ICollection<OrganogramAreaTypeEnum>> MissionStatusOrganogramAreaTypes;

	/// <summary>
	/// Allowed working statuses per mission status. GetWorkingStatuses indexes it directly, so a
	/// mission status without an entry throws KeyNotFoundException there.
	/// </summary>
	private static readonly IDictionary<ResourceMissionStatusEnum, ICollection<ResourceWorkingStatusEnum>> MissionStatusWorkingStatuses;

	/// <summary>
	/// Working statuses that keep a planned arrival time; for every other status
	/// ValidatePlannedArrivalTime clears the time before it reaches the entity.
	/// </summary>
	private static readonly ICollection<ResourceWorkingStatusEnum> WorkingStatusesWithArrivalTime;

	/// <summary>
	/// Overlays the single selected resource's current working status, area, leader flag and
	/// computed max mission time on the form. Single() throws unless exactly one row is passed,
	/// which ShouldApplyCurrentMissionResourceProperties ensures: one requested id, a query
	/// filtered by id, and at least one match.
	/// </summary>
	private void ApplyCurrentMissionResourceProperties(GetChangeResourcesMissionStatusFormContract contract, IEnumerable<DispatchNoteMissionResourceContract> missionResources, ChangeResourcesMissionStatusFormContract result)
	{
		var displayedItem = missionResources.Single();
		result.SelectedWorkingStatus = new ResourceWorkingStatusResourceContract(displayedItem.SelectedWorkingStatus);
		result.SelectedOrganogramArea = displayedItem.SelectedOrganogramArea;
		result.SelectedLeader = displayedItem.IsLeader;
		// Passes the mission's per-service maximum times and the resource's service type to the
		// calculator; its result is cast to int before being stored on the form.
		result.MaxMissionTimeInMinutes = (int)missionResourceActivityCalculator.GetMaxMissionTimeInMinutes(new MissionResourceActivityDto
		{
			MaxTimeOtherInMinutes = displayedItem.MaxTimeOtherInMinutes,
			MaxTimeArmyInMinutes = displayedItem.MaxTimeArmyInMinutes,
			MaxTimeFireInMinutes = displayedItem.MaxTimeFireInMinutes,
			MaxTimePoliceInMinutes = displayedItem.MaxTimePoliceInMinutes,
			MaxTimeUsarInMinutes = displayedItem.MaxTimeUsarInMinutes,
			MaxTimeEMSInMinutes = displayedItem.MaxTimeEMSInMinutes,
			ServiceType = displayedItem.ServiceType,
		});
	}

	/// <summary>
	/// Replaces the form's max mission time with the value calculated from the first loaded
	/// resource. With several resources only the first one counts; with none, the site default set
	/// by GetChangeMissionStatusForm stays.
	/// </summary>
	private void ApplyCurrentMaxMissionTime(DomainServices.Contracts.Mission.Resources.GetChangeResourcesMissionStatusFormContract contract, IEnumerable<DispatchNoteMissionResourceContract> missionResources, ChangeResourcesMissionStatusFormContract result)
	{
		var missionResourceData = missionResources.FirstOrDefault();
		if (missionResourceData != null)
		{
			result.MaxMissionTimeInMinutes = (int)missionResourceActivityCalculator.GetMaxMissionTimeInMinutes(new MissionResourceActivityDto
			{
				MaxTimeOtherInMinutes = missionResourceData.MaxTimeOtherInMinutes,
				MaxTimeArmyInMinutes = missionResourceData.MaxTimeArmyInMinutes,
				MaxTimeFireInMinutes = missionResourceData.MaxTimeFireInMinutes,
				MaxTimePoliceInMinutes = missionResourceData.MaxTimePoliceInMinutes,
				MaxTimeUsarInMinutes = missionResourceData.MaxTimeUsarInMinutes,
				MaxTimeEMSInMinutes = missionResourceData.MaxTimeEMSInMinutes,
				ServiceType = missionResourceData.ServiceType,
			});
		}
	}

	/// <summary>
	/// True only for exactly one requested id whose resource is already in the requested status.
	/// Example: ids [A], A in Mission, requested Mission gives true; two ids give false whatever
	/// their status.
	/// </summary>
	private static bool ShouldApplyCurrentMissionResourceProperties(GetChangeResourcesMissionStatusFormContract contract,
		IEnumerable<DispatchNoteMissionResourceContract> missionResources)
	{
		return contract.MissionResourceIds.Count() == 1 && missionResources.Any(x => x.SelectedMissionStatus == contract.MissionStatus);
	}

	/// <summary>
	/// Loads mission resources with the requested ids that are not soft-deleted and projects them
	/// into form rows; unknown or deleted ids simply produce no row. The radio channel name is null
	/// when no channel is assigned, and the max times come from the owning mission.
	/// </summary>
	private async Task<IEnumerable<DispatchNoteMissionResourceContract>> GetFormMissionResources(
		GetChangeResourcesMissionStatusFormContract contract)
	{
		var missionResources = await missionResourceRepository.GetAll()
			.Include(m => m.RadioChannel)
			.Where(m => m.DeleteDate == null)
			.Where(m => contract.MissionResourceIds.Contains(m.Id))
			.Select(m => new DispatchNoteMissionResourceContract
			{
				Id = m.Id,
				Name = m.Name,
				RadioCall = m.RadioCall,
				RadioChannelName = m.RadioChannelId != null ? m.RadioChannel.Name : null,
				SelectedOrganogramArea = m.OrganogramArea != null ? m.OrganogramArea.Id : null,
				SelectedWorkingStatus = m.ResourceWorkingStatusEnum,
				SelectedMissionStatus = m.ResourceMissionStatusEnum,
				IsLeader = m.IsOrganogramAreaLeadingResource,
				MaxTimeArmyInMinutes = m.Mission.MaxTimeArmyInMinutes,
				MaxTimeEMSInMinutes = m.Mission.MaxTimeEMSInMinutes,
				MaxTimeFireInMinutes = m.Mission.MaxTimeFireInMinutes,
				MaxTimeOtherInMinutes = m.Mission.MaxTimeOtherInMinutes,
				MaxTimePoliceInMinutes = m.Mission.MaxTimePoliceInMinutes,
				MaxTimeUsarInMinutes = m.Mission.MaxTimeUsarInMinutes,
				ServiceType = m.Resource.ServiceType
			}).ToListAsync();
		return missionResources;
	}

	/// <summary>
	/// Returns the areas of the contract's mission that are not deleted, whose type is allowed for
	/// the requested status and that have a name or an abbreviation. A status with no table entry
	/// gives an empty result without querying. A null MissionStatus throws on .Value.
	/// </summary>
	private async Task<IEnumerable<DispatchNoteOrganogramAreaContract>> GetFormOrganogramAreas(GetChangeResourcesMissionStatusFormContract contract)
	{
		var organogramAreas = Enumerable.Empty<DispatchNoteOrganogramAreaContract>();

		if (MissionStatusOrganogramAreaTypes.TryGetValue(contract.MissionStatus!.Value, out var organogramAreaTypes))
		{
			// The type check runs in the query, so areas with a null type are excluded before the
			// enum cast is applied.
			organogramAreas = await organogramAreaRepository.GetAll()
				.Where(o => o.MissionId == contract.MissionId)
				.Where(o => o.DeleteDate == null)
				.Where(o => o.Type != null && organogramAreaTypes.Contains((OrganogramAreaTypeEnum)o.Type))
				.Where(o => !string.IsNullOrEmpty(o.Name) || !string.IsNullOrEmpty(o.Abbreviation))
				.Select(o => new DispatchNoteOrganogramAreaContract
				{
					Id = o.Id,
					Name = o.Type == OrganogramAreaTypeEnum.Mission && o.MissionAsOrganogramArea != null ? MissionIdentifierHelper.GetMissionIdentifier(o.MissionAsOrganogramArea.DispatchNumber, o.MissionAsOrganogramArea.StartDate, o.MissionAsOrganogramArea.YearId, o.MissionAsOrganogramArea.AlarmKeyword) : o.Name,
					Abbreviation = o.Abbreviation,
					MapAddress = o.MapAddress,
					MapLatitude = o.MapLatitude,
					MapLongitude = o.MapLongitude
				})
				.ToListAsync();
		}

		return organogramAreas;
	}

	/// <summary>
	/// Public entry point that rejects a null contract and hands the note to the dispatch note
	/// subservice unchanged.
	/// </summary>
	public async Task SendDispatchNote(SendDispatchNoteContract contract)
	{
		if (contract == null) throw new ArgumentNullException("contract");

		await dispatchNoteSubservice.SendDispatchNote(contract);
	}

	/// <summary>
	/// Creates video documentation messages for a mission, one per receiver or a single one when no
	/// receivers are given, then creates automatic copies of all of them.
	/// </summary>
	public async Task SendVideoDokumentationNote(SendVideoDokumentationMessageContract contract)
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
		var roles = userSession.ActiveRoles;

		// MESSAGE
		using var syncScope = messageSynchronizationContextProvider.CreateSharedScope();
		using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
		if (contract == null) throw new ArgumentNullException(nameof(contract));

		var messageIds = new List<Guid>();
		
		// With receivers, all messages share one group key so they stay linked; without receivers
		// a single message with a fresh key and no receiver is created.
		if (contract.MessageReceivers?.Any() == true)
		{
			var groupKey = Guid.NewGuid();

			foreach (var receiver in contract.MessageReceivers)
			{
				MessageReceiverDto receiverDto;
				// Receiver precedence: organogram area first, then role (with department when one
				// is given), then department alone, and finally a plain text receiver. A receiver
				// with both an area and a role is therefore addressed to the area only.
				if (receiver.OrganogramAreaId.HasValue) receiverDto = new OrganogramAreaMessageReceiverDto(receiver.OrganogramAreaId.Value, receiver.Text, false);
				else if (receiver.RoleId.HasValue) receiverDto = receiver.DepartmentId != null ? new RoleMessageReceiverDto(receiver.RoleId.Value, receiver.DepartmentId.Value, receiver.Text, false) : new RoleMessageReceiverDto(receiver.RoleId.Value, receiver.Text, false);
				else if (receiver.DepartmentId != null) receiverDto = new DepartmentMessageReceiverDto(receiver.DepartmentId.Value, receiver.Text, false);
				else receiverDto = new TextMessageReceiverDto(receiver.Text, false);
				
				messageIds.Add(await SendVideoDokumentationAsync(contract, receiverDto, groupKey));
			}
		}
		else
		{
			messageIds.Add(await SendVideoDokumentationAsync(contract, null, Guid.NewGuid()));
		}
		// Copies are created once for the full list of ids, after every message of the call
		// exists.
		await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
	}

	/// <summary>
	/// Builds one incoming TETRA SDS message carrying the archived video file as its only
	/// attachment and stores it under the video documentation category, returning the new message
	/// id.
	/// </summary>
	private async Task<Guid> SendVideoDokumentationAsync(
		SendVideoDokumentationMessageContract contract,
		MessageReceiverDto? receiver = null,
		Guid messageGroupKey = default)
	{
		var msg = new MessageDto
		{
			Id = Guid.NewGuid(),
			Text = contract.Text,
			ViewStatus = MessageViewStatusEnum.None,
			Direction = MessageDirectionEnum.Incoming,
			TransportWay = MessageTransportWayEnum.TetraSds,
			Priority = MessagePriorityEnum.Normal,
			Accuracy = MessageAccuracyEnum.Content,
			MissionId = contract.MissionId,
			Attachments =
			[
				new MessageAttachmentDto
				{
					// The attachment refers to the archived file by its archive id; only the file
					// name and category are stored alongside it.
					Name = contract.FileName,
					FileCategory = FileCategoryEnum.DocumentArchive,
					DocumentArchiveFileId = contract.DocumentArchiveFileId
				}
			],
			MapLongitude = contract.MapLongitude,
			MapLatitude = contract.MapLatitude,
			MapAddress = contract.MapAddress,
			Receiver = receiver,
			Sender = new MessageSenderDto
			{
				RoleId = contract.SenderRoleId,
				Text = contract.SenderName,
				DepartmentId = contract.DepartmentId
			},
			MessageGroupKey = messageGroupKey,

			IsStorybookMessagePrint = false,
			Status = receiver == null ? MessageStatusEnum.Completed : MessageStatusEnum.Open
		};

		// The event is published for the whole contract on every call, so a note with three
		// receivers publishes it three times, each before its message is created.
		await messageSynchronizationSubservice.PublishSendVideoDokumentationEvent(contract);

		return await messageCreationSubservice.CreateMessage(MessageCategoryEnum.VideoDokumentationNote, msg);
	}

	/// <summary>
	/// Builds the data for the change-status dialog: resources, allowed areas and working statuses,
	/// and a max mission time that starts from the site setting.
	/// </summary>
	public async Task<ChangeResourcesMissionStatusFormContract> GetChangeMissionStatusForm(
		GetChangeResourcesMissionStatusFormContract contract)
	{
		if (contract == null) throw new ArgumentNullException("contract");

		var missionResources = await GetFormMissionResources(contract);
		var result = new ChangeResourcesMissionStatusFormContract
		{
			MaxMissionTimeInMinutes = await siteSettingsProvider.GetValueAsync(s => s.ResourceMaxMissionTime),
			MissionResources = missionResources,
			OrganogramAreas = await GetFormOrganogramAreas(contract),
			WorkingStatuses = GetWorkingStatuses(contract.MissionStatus!.Value)
		};

		// Apply mission resource properties when a single resource is already in the requested mission status
		if (ShouldApplyCurrentMissionResourceProperties(contract, missionResources))
			ApplyCurrentMissionResourceProperties(contract, missionResources, result);
		// Runs after the optional overlay, so whenever at least one resource exists the max time
		// comes from the first resource.
		ApplyCurrentMaxMissionTime(contract, missionResources, result);

		return result;
	}

	/// <summary>
	/// Returns the allowed working statuses in enum declaration order, not the order stored in the
	/// table.
	/// </summary>
	public IEnumerable<ResourceWorkingStatusResourceContract> GetWorkingStatuses(ResourceMissionStatusEnum missionStatus)
	{
		var allowedWorkingStatuses = MissionStatusWorkingStatuses[missionStatus];
		return Enum.GetValues(typeof(ResourceWorkingStatusEnum))
			.Cast<ResourceWorkingStatusEnum>()
			.Where(s => allowedWorkingStatuses.Contains(s))
			.Select(u => new ResourceWorkingStatusResourceContract(u))
			.ToList();
	}

	/// <summary>
	/// The dispatch note is sent only when SendMessage is set, and only after the status change has
	/// committed its transaction scope, so a failure while sending does not undo the status change.
	/// </summary>
	public async Task ChangeMissionStatus(ChangeResourcesMissionStatusContract contract, DateTime? dateModified = null)
	{
		if (contract == null) throw new ArgumentNullException("contract");

		await ChangeMissionStatusWithoutSendingDisaptchNote(contract, dateModified);

		if (contract.SendMessage)
		{
			await SendDispatchNote(contract);
		}
	}

	/// <summary>
	/// Applies one status change to every receiver resource in a single transaction scope and
	/// publishes a synchronization event per resource. IgnorePermission skips the write-right check
	/// for each resource.
	/// </summary>
	public async Task ChangeMissionStatusWithoutSendingDisaptchNote(
		ChangeResourcesMissionStatusContract contract, DateTime? dateModified = null, bool IgnorePermission = false)
	{
		// If anything throws before CommitAsync, the scope is disposed without having been
		// committed.
		using var transactionScope = dataContextProvider.CreateTransactionScope();

		// Resource is loaded for the permission check, and Mission for the simulation checks and
		// the timer; ids that match nothing are skipped without an error.
		var missionResources = await missionResourceRepository
			.GetAll()
			.Include(r => r.Resource)
			.Include(r => r.Mission)
				.ThenInclude(q => q!.MissionAsOrganogramArea)
			.Include(r => r.OrganogramArea)
			.Where(m => contract.ReceiverMissionResourceIds.Contains(m.Id))
			.ToListAsync();

		// Each flag becomes true as soon as any loaded resource belongs to a matching mission.
		var isSimulationOrTraining = missionResources.Any(q => q.Mission!.MissionCategory == MissionCategoryEnum.Simulation || q.Mission.MissionType == MissionTypeEnum.Training);
		var isSimulationTemplate = missionResources.Any(q => q.Mission!.MissionCategory == MissionCategoryEnum.SimulationTemplate);

		// The timestamp defaults to UTC now and is replaced by the simulation time when the timer
		// service returns one; First() throws InvalidOperationException when no requested id
		// matched.
		var modified = dateModified ?? DateTime.UtcNow;
		var simulationTime = await simulationTimerService.SetResourceDateTimeForSimulation(missionResources.First().Mission!, isSimulationOrTraining, isSimulationTemplate);
		if (simulationTime != null) modified = simulationTime.Value;

		// Validation runs once, before any resource changes, and may clear the contract's area,
		// leader flag and arrival time; the adjusted values then apply to every resource.
		var organogramArea = await ValidateOrganogramArea(contract);
		ValidatePlannedArrivalTime(contract);

		foreach (var missionResource in missionResources)
		{
			// Resources are changed one after another; a failed permission check stops the loop
			// and leaves the scope uncommitted.
			await ChangeMissionStatusForResource(organogramArea, contract, missionResource, modified, IgnorePermission);
		}
		// Events are published only after every resource has been changed, one per resource. The
		// contract's receiver list is overwritten with that single id each time and restored to
		// the full list after the loop.
		var receiverMissionResourceIds = contract.ReceiverMissionResourceIds;
		// Each event carries a contract whose receiver list holds only that resource's id, plus
		// its mission and site ids and the shared timestamp.
		foreach (var missionResource in missionResources)
		{
			contract.ReceiverMissionResourceIds = [missionResource.Id];
			await resourceSynchronizationSubservice.PublishChangeMissionStatusWithoutSendingDisaptchNoteEvent(contract, missionResource.Id, missionResource.MissionId, missionResource.SiteId, modified);
		}
		contract.ReceiverMissionResourceIds = receiverMissionResourceIds;

		await transactionScope.CommitAsync();
	}

	/// <summary>
	/// Overwrites the resource's status fields with the contract values; both status dates get the
	/// same timestamp.
	/// </summary>
	private async Task ChangeMissionStatusForResource(OrganogramArea? organogramArea, ChangeResourcesMissionStatusContract contract, MissionResource missionResource, DateTime modified, bool ignorePermission)
	{
		if (!ignorePermission)
		{
			// Requires write rights for the resource's service type, so a batch mixing service
			// types needs rights for each of them.
			await resourcePermissionService.CheckPermissions(missionResource.Resource.ServiceType, global::Common.Roles.RoleRights.EResourceManagementRights.Write);
		}

		missionResource.ResourceMissionStatusEnum = contract.MissionStatus;
		missionResource.ResourceMissionStatusEnumDate = modified;
		missionResource.ResourceWorkingStatusEnum = contract.WorkingStatus;
		missionResource.ResourceWorkingStatusEnumDate = modified;
		missionResource.MaxMissionTimeInMinutes = contract.MaxMissionTimeInMinutes;
		missionResource.OrganogramAreaId = organogramArea?.Id;
		missionResource.IsOrganogramAreaLeadingResource = contract.IsLeader;
		// Only the time of day is stored; an arrival at 14:30 on any day becomes 14:30:00, and a
		// null arrival time clears the stored value.
		missionResource.PlannedArrivalTime = contract.ArrivalTime?.TimeOfDay;

		await missionResourceRepository.UpdateAsync(missionResource);
	}

	/// <summary>
	/// With an area id, loads the area and throws ArgumentException when the new status has no
	/// table entry or the area's type is null or not allowed for it. Without an id, the leader flag
	/// is cleared as well, so no resource is stored as leading without an area.
	/// </summary>
	private async Task<OrganogramArea?> ValidateOrganogramArea(ChangeResourcesMissionStatusContract contract)
	{
		OrganogramArea? organogramArea = null;

		if (contract.OrganogramAreaId.HasValue)
		{
			organogramArea = await organogramAreaRepository.GetSingleByIdAsync(contract.OrganogramAreaId.Value, "MissionAsOrganogramArea", "Mission.MissionAsOrganogramArea");
			if (!MissionStatusOrganogramAreaTypes.TryGetValue(contract.MissionStatus, out var organogramAreaTypes) || organogramArea.Type == null || !organogramAreaTypes.Contains((OrganogramAreaTypeEnum)organogramArea.Type))
				throw new ArgumentException(nameof(contract.OrganogramAreaId));
		}
		else
		{
			contract.OrganogramAreaId = null;
			contract.IsLeader = false;
		}

		return organogramArea;
	}

	/// <summary>
	/// Example: when the new working status is not in WorkingStatusesWithArrivalTime, ArrivalTime
	/// becomes null and ChangeMissionStatusForResource stores a null planned arrival time.
	/// </summary>
	private void ValidatePlannedArrivalTime(ChangeResourcesMissionStatusContract contract)
	{
		if (!WorkingStatusesWithArrivalTime.Contains(contract.WorkingStatus))
		{
			contract.ArrivalTime = null;
		}
	}

	/// <summary>
	/// Builds one dispatch note addressed to all receivers of the status change. MissionId and
	/// SenderRoleId must be set, or .Value throws.
	/// </summary>
	private async Task SendDispatchNote(ChangeResourcesMissionStatusContract contract)
	{
		var dispatchNoteContract = new SendDispatchNoteContract
		{
			Message = contract.Message,
			MissionId = contract.MissionId!.Value,
			SenderRoleId = contract.SenderRoleId!.Value,
			ReceiverMissionResourceIds = contract.ReceiverMissionResourceIds.ToList()
		};
		// The dispatch note text is passed on only when the new working status is Alarmed;
		// otherwise only the message text goes out.
		if (contract.WorkingStatus == ResourceWorkingStatusEnum.Alarmed) dispatchNoteContract.DispatchNote = contract.DispatchNote;

		// Nothing is sent when both texts are blank, for example an empty message with a status
		// other than Alarmed.
		if (!string.IsNullOrWhiteSpace(dispatchNoteContract.Message) || !string.IsNullOrWhiteSpace(dispatchNoteContract.DispatchNote))
			await dispatchNoteSubservice.SendDispatchNote(dispatchNoteContract);
	}

	/// <summary>
	/// Derives a resource's working status from the processing status of its dispatch note,
	/// depending on its current mission status. SingleAsync throws when no resource in that mission
	/// has the id.
	/// </summary>
	public async Task ChangeDispatchNoteProcessingStatus(ChangeDispatchNoteProcessingStatusContract contract)
	{
		if (contract == null) throw new ArgumentNullException("contract");

		var missionResource = await missionResourceRepository.GetAll()
			.Where(m => m.MissionId == contract.MissionId)
			.Where(m => m.Id == contract.MissionResourceId)
			.SingleAsync();

		// In Mission status, a completed note sets InMission and a canceled one sets Finished;
		// other processing statuses change nothing.
		if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission)
		{
			if (contract.ProcessingStatus == MessageProcessingStatusEnum.Completed)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.InMission;
			else if (contract.ProcessingStatus == MessageProcessingStatusEnum.Canceled)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.Finished;
		}
		else if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission)
		{
			if (contract.ProcessingStatus == MessageProcessingStatusEnum.Completed)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.InMission;
			else if (contract.ProcessingStatus == MessageProcessingStatusEnum.Canceled)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.Defect;
		}
		else if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished)
		{
			if (contract.ProcessingStatus == MessageProcessingStatusEnum.Completed)
			{
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.InMission;
			}
			else if (contract.ProcessingStatus == MessageProcessingStatusEnum.Canceled)
			{
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.InStaging;
				missionResource.MissionActivityStartDate = DateTime.UtcNow;
			}
		}
		else if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished)
		{
			if (contract.ProcessingStatus == MessageProcessingStatusEnum.Completed)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.InMission;
			else if (contract.ProcessingStatus == MessageProcessingStatusEnum.Canceled)
				missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.Finished;
		}

		// The entity is saved on every call, including when no branch changed anything.
		await missionResourceRepository.UpdateAsync(missionResource);
	}

	/// <summary>
	/// Finishes the resource's open assignments in other missions, together with those of its
	/// resource group template, unless its current working status is Finished or
	/// isSingleMissionResource is set.
	/// </summary>
	public async Task MoveMissionResourceToFinishedInOtherMissions(Guid missionId, bool isSingleMissionResource, ResourceWorkingStatusEnum currentResourceWorkingStatus, ResourceWorkingStatusEnum? previousResourceWorkingStatus, Guid resourceId, Guid? resourcetemplateId, bool fromBAO = false)
	{
		if (currentResourceWorkingStatus != ResourceWorkingStatusEnum.Finished && currentResourceWorkingStatus != ResourceWorkingStatusEnum.Finished &&
		    !isSingleMissionResource)
		{
			// Matches the resource itself; with a template id it also matches mission resources
			// created from that template and those whose resource is a member of it.
			Expression<Func<MissionResource, bool>> predicate = mr => mr.ResourceId == resourceId;
			if (resourcetemplateId.HasValue)
			{
				predicate = PredicateBuilder.Or(predicate, mr => mr.ResourceGroupTemplateId == resourcetemplateId.Value);
				// Member resource ids are loaded into a list first so the combined predicate can
				// use them in a Contains filter.
				var templatemembers = await resourceGroupTemplateMembers.GetMany(t => t.ResourceGroupTemplateId == resourcetemplateId.Value).Select(t => t.ResourceId).ToListAsync();
				predicate = PredicateBuilder.Or(predicate, mr => templatemembers.Contains(mr.ResourceId));
			}

			// Only assignments in other missions that are not finished and whose mission type and
			// category are outside the ignore lists are affected.
			Expression<Func<MissionResource, bool>> otherMissionsPredicate = mr =>
				mr.MissionId != missionId &&
				(mr.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Finished) &&
				!MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mr.Mission!.MissionType) &&
				!MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mr.Mission.MissionCategory);

			// With fromBAO only missions of ELS type POL_BAO are affected; otherwise missions
			// whose ELS type is in the ignore list are excluded.
			otherMissionsPredicate = fromBAO
				? otherMissionsPredicate.And(mr => mr.Mission!.ElsMissionType == ElsMissionTypeEnum.POL_BAO)
				: otherMissionsPredicate.And(mr => !MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mr.Mission!.ElsMissionType));
			otherMissionsPredicate = otherMissionsPredicate.And(predicate);
			var missionResourcesInOtherMission = await missionResourceRepository
					.GetMany(otherMissionsPredicate, "Mission", "Resource")
					.ToListAsync();

			// One timestamp is shared by every resource finished in this call.
			var now = DateTime.UtcNow;

			if (missionResourcesInOtherMission.Any())
			{
				foreach (var missionResource in missionResourcesInOtherMission)
				{
					missionResource.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.Finished;
					missionResource.ResourceMissionStatusEnum = ResourceMissionStatusEnum.Finished;
					missionResource.ResourceMissionStatusEnumDate = now;
					missionResource.ResourceWorkingStatusEnumDate = now;

					// A grouping resource also finishes all its members; a member finishes its
					// group head and every resource with the same group id, itself included.
					// Example: head H with members M1 and M2, finishing M1 loads H, M1 and M2.
					if (missionResource.IsGroupingResource || missionResource.GroupingMissionResourceId != null)
					{
						Expression<Func<MissionResource, bool>> groupingPredicate = mr => true;
						if (missionResource.IsGroupingResource)
							groupingPredicate = groupingPredicate.And(mr => mr.GroupingMissionResourceId == missionResource.Id);
						else
							groupingPredicate = groupingPredicate.And(mr => (mr.Id == missionResource.GroupingMissionResourceId) || (mr.GroupingMissionResourceId == missionResource.GroupingMissionResourceId));

						// This query filters by group ids alone and has no mission or status
						// condition.
						var groupingItems = await missionResourceRepository.GetMany(groupingPredicate).ToListAsync();
						foreach (var item in groupingItems)
						{
							item.ResourceWorkingStatusEnum = ResourceWorkingStatusEnum.Finished;
							item.ResourceMissionStatusEnum = ResourceMissionStatusEnum.Finished;
							item.ResourceMissionStatusEnumDate = now;
							item.ResourceWorkingStatusEnumDate = now;
						}
						await missionResourceRepository.UpdateRangeAsync(groupingItems);
					}
				}
				// The directly matched resources are saved in one batch after all grouping items
				// have been saved.
				await missionResourceRepository.UpdateRangeAsync(missionResourcesInOtherMission);

				await SendMissionResourcesChangedNotification(missionId, missionResourcesInOtherMission);
			}
		}
	}

	/// <summary>
	/// Sends one Update notification per directly matched resource, using that resource's own
	/// mission id and its new Finished status; the grouping items updated above are not part of
	/// this list.
	/// </summary>
	private async Task SendMissionResourcesChangedNotification(Guid missionId, List<MissionResource> missionResourcesInOtherMission)
	{
		foreach (var mr in missionResourcesInOtherMission)
			await resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract()
			{
				ActionType = ActionTypeEnum.Update,
				MissionId = mr.MissionId,
				MissionResourceId = mr.Id,
				ResourceMissionStatus = mr.ResourceMissionStatusEnum
			});
	}
}
