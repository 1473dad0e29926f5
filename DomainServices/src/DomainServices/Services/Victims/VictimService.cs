/*
 * Adds a batch of victims to one mission by sending each of seven gender-age groups to a per-group
 * AddMultipleAsync overload of the same class, then merging what those calls return. The session,
 * the resolved mission and a single triage timestamp are shared by every step. Local requests are
 * then published through the victim synchronization subservice, while replayed ones are not. Both
 * kinds notify connected clients for the mission and, when it has one, for the mission of its
 * organogram area. The summed category counts go back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Common;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Victims;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.ExtendedProperties;
using MediatR;

namespace DomainServices.Services.Victims
{
	internal partial class VictimService : IVictimService
	{
		/// <summary>
		/// All dependencies are set once by the constructor and never reassigned. The bulk add
		/// below reads only the session manager, the mission repository, the victim synchronization
		/// subservice and the client notifier.
		/// </summary>
		private readonly IExtendedPropertyServices extendedPropertyServices;
		private readonly IRepository<Entitites.ExtendedProperty> extendedPropertyRepository;
		private readonly IRepository<Victim> victimRepository;
		private readonly IRepository<OrganogramArea> organogramAreaRepository;
		private readonly IRepository<Mission> missionRepository;
		private readonly IRepository<VictimHistory> victimHistoryRepository;
		private readonly IRepository<VictimTriageHistory> victimTriageHistoryRepository;
		private readonly IVictimFormSubservice victimFormSubservice;
		private readonly IVictimValidationSubservice victimValidationSubservice;
		private readonly IVictimTriageHistoryService victimTriageHistoryService;
		private readonly IVictimMarkerSubservice victimMarkerSubservice;
		private readonly IVictimNumberSubservice victimNumberSubservice;
		private readonly IVictimInjuryService victimInjuryService;
		private readonly IVictimInputLogicSubservice victimInputLogicSubservice;
		private readonly IVictimsReportSubservice victimsReportSubservice;
		private readonly DomainServices.Interfaces.Messages.Internal.IMessageReceiverSubservice messageReceiverSubservice;
		private readonly IUserSessionManager userSessionManager;
		private readonly IRoleConfigurationManager roleConfigurationManager;
		private readonly IRepository<DepartmentStation> departmentStationRepository;
		private readonly IMissionShareService missionShareService;
		private readonly IResourceOrganogramSubservice resourceOrganogramSubservice;
		private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
		private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
		private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
		private readonly IVictimSynchronizationSubservice victimSynchronizationSubservice;
		private readonly IVictimIsFavouriteSubservice victimIsFavouriteSubservice;
		private readonly IRepository<VictimTriageLocation> victimTriageLocationDictionary;
		private readonly IMediator mediator;
		private readonly IRepository<MissionResource> missionResourceRepository;
		private readonly IRepository<LandmarkObject> landmarkObjectRepository;
		private readonly IVictimClientNotifier victimClientNotifier;
		private readonly IVictimDestinationNameFormatterService victimDestinationNameFormatterService;
		private readonly IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository;

		/// <summary>
		/// Stores each argument in the field of the same name without checking it, so a null
		/// dependency is accepted here and only fails when a method first dereferences it.
		/// </summary>
		public VictimService(
			IExtendedPropertyServices extendedPropertyServices,
			IRepository<Entitites.ExtendedProperty> extendedPropertyRepository,
			IRepository<Victim> victimRepository,
			IRepository<OrganogramArea> organogramAreaRepository,
			IRepository<Mission> missionRepository,
			IRepository<VictimHistory> victimHistoryRepository,
			IRepository<VictimTriageHistory> victimTriageHistoryRepository,
			IVictimFormSubservice victimFormSubservice,
			IVictimValidationSubservice victimValidationSubservice,
			IVictimTriageHistoryService victimTriageHistoryService,
			IVictimMarkerSubservice victimMarkerSubservice,
			IVictimNumberSubservice victimNumberSubservice,
			IVictimInjuryService victimInjuryService,
			IVictimInputLogicSubservice victimInputLogicSubservice,
			IVictimsReportSubservice victimsReportSubservice,
			DomainServices.Interfaces.Messages.Internal.IMessageReceiverSubservice messageReceiverSubservice,
			IUserSessionManager userSessionManager,
			IRoleConfigurationManager roleConfigurationManager,
			IRepository<DepartmentStation> departmentStationRepository,
			IMissionShareService missionShareService,
			IResourceOrganogramSubservice resourceOrganogramSubservice,
			IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
			IMessageSynchronizationSubservice messageSynchronizationSubservice,
			IDataContextProvider<DataEntitiesContext> dataContextProvider,
			IVictimSynchronizationSubservice victimSynchronizationSubservice,
			IVictimIsFavouriteSubservice victimIsFavouriteSubservice,
			IRepository<VictimTriageLocation> victimTriageLocationDictionary,
			IMediator mediator,
			IRepository<MissionResource> missionResourceRepository,
            IRepository<LandmarkObject> landmarkObjectRepository,
			IVictimClientNotifier victimClientNotifier,
			IVictimDestinationNameFormatterService victimDestinationNameFormatterService,
			IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository)
		{
			this.extendedPropertyServices = extendedPropertyServices;
			this.extendedPropertyRepository = extendedPropertyRepository;
			this.victimRepository = victimRepository;
			this.organogramAreaRepository = organogramAreaRepository;
			this.missionRepository = missionRepository;
			this.victimHistoryRepository = victimHistoryRepository;
			this.victimTriageHistoryRepository = victimTriageHistoryRepository;
			this.victimFormSubservice = victimFormSubservice;
			this.victimValidationSubservice = victimValidationSubservice;
			this.victimTriageHistoryService = victimTriageHistoryService;
			this.victimMarkerSubservice = victimMarkerSubservice;
			this.victimNumberSubservice = victimNumberSubservice;
			this.victimInjuryService = victimInjuryService;
			this.victimInputLogicSubservice = victimInputLogicSubservice;
			this.victimsReportSubservice = victimsReportSubservice;
			this.messageReceiverSubservice = messageReceiverSubservice;
			this.userSessionManager = userSessionManager;
			this.roleConfigurationManager = roleConfigurationManager;
			this.departmentStationRepository = departmentStationRepository;
			this.missionShareService = missionShareService;
			this.resourceOrganogramSubservice = resourceOrganogramSubservice;
			this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
			this.messageSynchronizationSubservice = messageSynchronizationSubservice;
			this.dataContextProvider = dataContextProvider;
			this.victimSynchronizationSubservice = victimSynchronizationSubservice;
			this.victimIsFavouriteSubservice = victimIsFavouriteSubservice;
			this.victimTriageLocationDictionary = victimTriageLocationDictionary;
			this.mediator = mediator;
			this.missionResourceRepository = missionResourceRepository;
			this.landmarkObjectRepository = landmarkObjectRepository;
			this.victimClientNotifier = victimClientNotifier;
			this.victimDestinationNameFormatterService = victimDestinationNameFormatterService;
			this.victimFavouriteForRoleRepository = victimFavouriteForRoleRepository;
		}

		/// <summary>
		/// Registers victims in bulk for one mission, split into seven gender-age groups, then shares
		/// them with the parent mission when there is one, notifies connected clients, and returns
		/// per-category counts. multipleVictimsSynchronizationInfo is null for a local request and
		/// holds the victim data when the call replays a synchronized one. createdDate is passed
		/// through to each group add.
		/// </summary>
		public async Task<AddMultipleVictimsResultContract> AddMultipleAsync(AddMultipleVictimsContract contract, List<VictimForAddMultipleSynchronizationContract> multipleVictimsSynchronizationInfo, DateTime? createdDate = null)
		{
			// Taken in UTC before any awaited work, so it marks when the request began, not when
			// any group finished.
			DateTime triageDate = DateTime.UtcNow;

			// Read once and used twice: as the fallback mission when the request names none, and
			// for SiteId on the publish path. A local request therefore needs a session with a
			// SiteId, or SiteId.Value throws.
			UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

			// Select is deferred, so no overload call starts until Task.WhenAll enumerates this
			// sequence once. All seven groups are dispatched with the same BaseData and sync list,
			// including groups whose count is zero; the last pair passes a null group for the
			// unknown case.
			var tasks = new[]
			{
				(contract.AdultMale, VictimGenderAgeEnum.AdultMale),
				(contract.AdultFemale, VictimGenderAgeEnum.AdultFemale),
				(contract.Senior, VictimGenderAgeEnum.Senior),
				(contract.Infant, VictimGenderAgeEnum.Infant),
				(contract.ChildMale, VictimGenderAgeEnum.ChildMale),
				(contract.ChildFemale , VictimGenderAgeEnum.ChildFemale),
				(contract.UknownGenderAge, (VictimGenderAgeEnum?)null)
			}.Select(x => AddMultipleAsync(contract.BaseData, x.Item1, x.Item2,triageDate, multipleVictimsSynchronizationInfo, createdDate));

			// All seven group adds run concurrently and share one triageDate, so every victim
			// created by this call carries the same triage timestamp, and that same value is
			// published and returned. If any group add throws, WhenAll rethrows and nothing after
			// this point runs: no synchronization event, no client notification.
			var results = await Task.WhenAll(tasks);

			// Task.WhenAll returns results in input order, not completion order, so the flattened
			// list runs AdultMale first and the unknown group last. For example, a Senior batch
			// that finishes first still lands after both adult groups.
			var addedVictims = results.SelectMany(x => x.AddedVictims).ToList();
            // The request's MissionId wins; only when it is absent does the session's current
            // mission apply. Publishing and both notifications all use this one value.
            Guid missionId = contract.BaseData.MissionId.HasValue ? contract.BaseData.MissionId.Value : currentUserSession.CurrentMissionId.GetValueOrDefault();

            // MissionAsOrganogramArea is loaded eagerly so that the null checks below reflect
            // stored data. The result is dereferenced without a check, so missionId must name an
            // existing mission.
            var mission = await missionRepository.GetSingleByIdAsync(missionId, includePropertyPaths: new[] { nameof(Mission.MissionAsOrganogramArea) });

            // Only a local request, where the list is null, publishes events. A replay that
            // arrives with the list already filled skips straight to notification, so it does not
            // publish the batch again.
            if (multipleVictimsSynchronizationInfo == null)
			{
                // One contract carries both the original request and every victim just added, and
                // the same instance is sent to both missions.
                AddMultipleVictimsSynchronizationContract synchronizationContract = new AddMultipleVictimsSynchronizationContract()
                {
                    AddMultipleVictimsContract = contract,
                    MultipleVictimsSynchronizationInfo = addedVictims
                };

                // This publishes with the same missionId that the notification below uses,
                // resolved from the request or, when absent there, from the session.
                await victimSynchronizationSubservice.PublishAddMultipleVictimEvent(synchronizationContract, missionId, triageDate, currentUserSession.SiteId.Value);

				// When the mission sits under an organogram area, the same batch and triageDate
				// are also published to the area's mission. That area's MissionId must then have a
				// value, or .Value throws.
				if (mission.MissionAsOrganogramArea != null)
				{
					await victimSynchronizationSubservice.PublishAddMultipleVictimEvent(synchronizationContract, mission.MissionAsOrganogramArea.MissionId.Value, triageDate, currentUserSession.SiteId.Value);
				}
            }

			// The ids are projected once and reused by both notifications.
			var victims = addedVictims.Select(a => a.Id).ToList();

            // Unlike publishing, client notification runs for both local and replayed calls, so
            // clients on every site that applies the batch hear about it.
            await victimClientNotifier.VictimsChanged(new VictimChangedEvent()
			{
                MissionId = missionId,
				ActionType = ActionTypeEnum.Add,
				VictimIds = victims,
			});

			// This mirrors the publish step: the parent mission's clients get the same ids. Here
			// it also happens on the replay path.
			if (mission.MissionAsOrganogramArea != null)
			{
                await victimClientNotifier.VictimsChanged(new VictimChangedEvent()
                {
                    MissionId = mission.MissionAsOrganogramArea.MissionId.Value,
                    ActionType = ActionTypeEnum.Add,
                    VictimIds = victims,
                });
            }

            // Each count is summed across the seven group results. TotalVictimsCount adds a
            // group's eight category counts first and then sums across groups, rather than
            // counting AddedVictims. For example, groups of {first 2, dead 1} and {third 3} give a
            // total of 6.
            return new AddMultipleVictimsResultContract()
			{
				TriageDate = triageDate,
				FirstTriageVictimsCount = results.Sum(x => x.FirstTriageVictimsCount),
				SecondTriageVictimsCount = results.Sum(x => x.SecondTriageVictimsCount),
				ThirdTriageVictimsCount = results.Sum(x => x.ThirdTriageVictimsCount),
				FourthTriageVictimsCount = results.Sum(x => x.FourthTriageVictimsCount),
				InvolvedVictimsCount = results.Sum(x => x.InvolvedVictimsCount),
				DeadVictimsCount = results.Sum(x => x.DeadVictimsCount),
				NoneTriageVictimsCount = results.Sum(x => x.NoneTriageVictimsCount),
				PsychosocialSupportVictimsCount = results.Sum(x => x.PsychosocialSupportVictimsCount),
				TotalVictimsCount = results.Sum(x => x.FirstTriageVictimsCount + x.SecondTriageVictimsCount + x.ThirdTriageVictimsCount + x.FourthTriageVictimsCount + x.InvolvedVictimsCount + x.DeadVictimsCount + x.NoneTriageVictimsCount + x.PsychosocialSupportVictimsCount)
			};
		}
	}
}
