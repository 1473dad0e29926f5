/*
 * Builds map markers for active missions that are shown on the map, and publishes marker-updated
 * and marker-deleted notifications through MediatR. Markers come from the shared mission query
 * pipeline: a search contract limited to the Active label becomes a query contract, the querying
 * service returns a filtered and sorted query, and that query is projected to MissionMarkerDto and
 * run with ToListAsync. Each notification method takes either an id, which it loads through the
 * repository, or an entity. It publishes only when the mission passes one shared check.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Notifications;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Missions
{
    class MissionMarkerSubservice : IMissionMarkerSubservice
    {
        private readonly IRepository<Mission> missionRepository;
        private readonly IMediator mediator;
        private readonly IMissionQueryingService missionQueryingService;
        private readonly IGetMissionQueryContractCreator getMissionQueryContractCreator;
        private readonly IUserSessionManager userSessionManager;

        public MissionMarkerSubservice(
            IRepository<Mission> missionRepository,
            IMediator mediator,
            IMissionQueryingService missionQueryingService,
            IGetMissionQueryContractCreator getMissionQueryContractCreator,
            IUserSessionManager userSessionManager
        )
        {
            this.missionRepository = missionRepository;
            this.mediator = mediator;
            this.missionQueryingService = missionQueryingService;
            this.getMissionQueryContractCreator = getMissionQueryContractCreator;
            this.userSessionManager = userSessionManager;
        }

        /// <summary>
        /// The user session is read once per call. Its CurrentMissionId marks at most one marker as
        /// opened by the user, and no marker when the id is null.
        /// </summary>
        public async Task<IEnumerable<MissionMarkerDto>> GetCurrentMarkersAsync()
        {
            // Get the user session to check if user has opened mission
            var userSession = await this.userSessionManager.GetCurrentUserSession();

            //Get active missions
            var missionSearchContract = new GetMissionSearchContract
            {
                Filters = new GetMissionSearchContract.GetMissionSearchFilter
                {
                    MissionState = new global::Common.Enums.EntityEnums.MissionStateLabelEnum[]
                        { global::Common.Enums.EntityEnums.MissionStateLabelEnum.Active }
                }
            };
            // Going through the contract creator and querying service makes markers follow the
            // same filter rules as the mission search. Visibility on the map is then added as an
            // extra condition.
            var missionQueryContract = await this.getMissionQueryContractCreator.Create(missionSearchContract);
            var query = (await this.missionQueryingService.GetFilteredAndSortedQuery(missionQueryContract))
               .Where(m => m.IsVisibleOnMap);

            // The projection is part of the query, so District.Name and Priority.Name are read
            // through the query rather than from loaded navigation properties. The list is
            // materialised here, before the method returns.
            return await query.Select(m =>
                new MissionMarkerDto
                {
                    MissionId = m.Id,
                    MapLongitude = m.MapLongitude.Value,
                    MapLatitude = m.MapLatitude.Value,
                    MapAddress = m.MapAddress,
                    MarkerRotationAngle = m.MarkerRotationAngle,
                    DispatchNumber = m.DispatchNumber,
                    AlarmKeyword = m.AlarmKeyword,
                    AlarmDefinition = m.AlarmDefinition,
                    AlarmDetail = m.AlarmDetail,
                    MissionType = m.MissionType,
                    Street = m.Street,
                    StreetNumber = m.StreetNumber,
                    PostCode = m.PostCode,
                    City = m.City,
                    DistrictId = m.DistrictId,
                    DistrictName = m.District.Name,
                    ObjectName = m.ObjectName,
                    ObjectId = m.ObjectId,
                    StartDate = m.StartDate,
                    ExpectedOperationDuration = m.ExpectedOperationDuration,
                    PriorityId = m.PriorityId,
                    PriorityName = m.Priority.Name,
                    ReporterContactPerson = m.ReporterContactPerson,
                    SituationObserved = m.SituationObserved,
                    MissionState = m.MissionState,
                    Description = m.Description,
                    AdditionalInformation = m.AdditionalInformation,
                    EndDate = m.EndDate,
                    MissionCategory = m.MissionCategory,
                    YearId = m.YearId,
                    IsOpenedByUser = userSession.CurrentMissionId != null && userSession.CurrentMissionId == m.Id
                }).ToListAsync();
        }

        public async Task SendMarkerUpdatedNotificationAsync(Guid missionId)
        {
            // District and Priority are loaded with the mission so that the entity overload
            // receives them along with the mission.
            await this.SendMarkerUpdatedNotificationAsync(await this.missionRepository.GetSingleByIdAsync(missionId, nameof(Mission.District), nameof(Mission.Priority)));
        }

        public async Task SendMarkerUpdatedNotificationAsync(Mission mission)
        {
            if (IsMissionValidForNotification(mission))
            {
                var notification = new MissionMarkerUpdated(mission);

                await this.mediator.Publish(notification);
            }
        }

        /// <summary>
        /// Only Id and SiteId are published, so the mission is loaded without related entities.
        /// </summary>
        public async Task SendMarkerDeletedNotificationAsync(Guid missionId)
        {
            await this.SendMarkerDeletedNotificationAsync(await this.missionRepository.GetSingleByIdAsync(missionId));
        }

        public async Task SendMarkerDeletedNotificationAsync(Mission mission)
        {
            if (IsMissionValidForNotification(mission))
            {
                await this.mediator.Publish(new MissionMarkerDeleted
                {
                    MissionId = mission.Id,
                    SiteId = mission.SiteId
                });
            }
        }

        /// <summary>
        /// A null mission, an empty Id or SiteId, a mission hidden from the map, or one whose
        /// IsActive is not true gives no notification. So does a mission flagged as being taken
        /// over, already taken over, or being deleted. For example, a visible, active mission with
        /// IsElsBeingDeleted set is skipped. This check is what drops a mission the id lookup did
        /// not find.
        /// </summary>
        private static bool IsMissionValidForNotification(Mission mission)
        {
            return mission != null
                && mission.Id != Guid.Empty
                && mission.SiteId != Guid.Empty
                && mission.IsVisibleOnMap
                && mission.IsActive == true
                && !mission.IsElsBeingTakenover
                && !mission.IsElsTakenover
                && !mission.IsElsBeingDeleted;
        }
    }
}
