using Common.Enums.EntityEnums;
using Framework.Exceptions;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions
{
    /// <summary>
    /// Takes over alert-system missions: the main alert-system mission becomes the working mission (it
    /// gets a takeover date, creator and department), the other selected ones are marked as taken over
    /// into it. Also adds missions to a taken-over mission, rejects and deletes alert-system missions.
    /// </summary>
    public class ElsMissionService : IElsMissionService
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IMissionService missionService;
        private readonly IMissionSynchronizationSubservice missionSynchronizationSubservice;
        private readonly Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory;

        public ElsMissionService(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Mission> missionRepository,
            IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
            IUserSessionManager userSessionManager,
            IMissionService missionService,
            IMissionSynchronizationSubservice missionSynchronizationSubservice,
            Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory)
        {
            this.dataContextProvider = dataContextProvider;
            this.missionRepository = missionRepository;
            this.elsMissionTakeOverHistoryRepository = elsMissionTakeOverHistoryRepository;
            this.userSessionManager = userSessionManager;
            this.missionService = missionService;
            this.missionSynchronizationSubservice = missionSynchronizationSubservice;
            this.missionNotificationHandlerFactory = missionNotificationHandlerFactory;
        }

        public async Task<AddOperationResultContract> Takeover(Guid elsMissionId, ElsMissionTypeEnum? elsMissionType = null, Guid? newMissionId = null, DateTime? dateModified = null)
        {
            return await TakeoverMany(new ElsTakeoverInputContract
            {
                MainElsMissionId = elsMissionId,
                ElsMissionsIds = [elsMissionId],
                ElsMissionType = elsMissionType
            }, newMissionId, dateModified);
        }

        public async Task<AddOperationResultContract> TakeoverMany(ElsTakeoverInputContract contract, Guid? newMissionId = null, DateTime? dateModified = null)
        {
            ArgumentNullException.ThrowIfNull(contract);

            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var takeoverDate = dateModified ?? DateTime.UtcNow;
            var elsMissionIds = (contract.ElsMissionsIds ?? []).Append(contract.MainElsMissionId).Distinct().ToList();

            Mission mainMission;
            List<Mission> elsMissions;
            using (var transaction = dataContextProvider.CreateTransactionScope())
            {
                elsMissions = await missionRepository.GetMany(m => elsMissionIds.Contains(m.Id)).ToListAsync();
                mainMission = elsMissions.SingleOrDefault(m => m.Id == contract.MainElsMissionId)
                    ?? throw new ObjectNotFoundException($"No alert-system mission found. ID: '{contract.MainElsMissionId}'.");

                if (mainMission.TakeoverDate != null || await CheckIfMissionIsTakeovered(mainMission.Id))
                {
                    return AddOperationResultContract.ResFail("The mission has already been taken over.");
                }

                mainMission.MissionCategory = MissionCategoryEnum.Els;
                mainMission.TakeoverDate = takeoverDate;
                mainMission.CreatorUserId = currentUserSession.UserId;
                mainMission.CreatorDepartmentId = currentUserSession.DepartmentStationId;
                if (contract.ElsMissionType.HasValue)
                {
                    mainMission.ElsMissionType = contract.ElsMissionType;
                }
                await missionRepository.UpdateAsync(mainMission);

                var otherMissions = elsMissions.Where(m => m.Id != mainMission.Id).ToList();
                foreach (var mission in otherMissions)
                {
                    mission.IsElsTakenover = true;
                }
                await missionRepository.UpdateRangeAsync(otherMissions);

                await SetIsTakenoverForElsMissions(elsMissions, mainMission.Id, mainMission.Id, takeoverDate);

                await transaction.CommitAsync();
            }

            await missionSynchronizationSubservice.PublishElsTakeoverMissionEvent(new MissionTakeoverContract
            {
                MissionId = mainMission.Id,
                CreatorUserId = currentUserSession.UserId,
                CreatorDepartmentId = currentUserSession.DepartmentStationId,
                MainDepartmentStationId = mainMission.MainDepartmentStationId,
                TakeoverDate = takeoverDate,
                MapLongitude = mainMission.MapLongitude,
                MapLatitude = mainMission.MapLatitude,
                MapAddress = mainMission.MapAddress,
                MissionIds = elsMissions.Where(m => m.Id != mainMission.Id).Select(m => m.Id).ToList()
            }, mainMission.SiteId);

            await missionNotificationHandlerFactory().Handle(new MissionNotification(mainMission, MissionNotificationChangeType.TakenOver), CancellationToken.None);

            return AddOperationResultContract.ResSuccess(mainMission.Id);
        }

        public async Task<OperationResultContract> AddElsMissionToRegularCreatedByTakeOver(Guid regularMissionId, Guid elsMissionId)
        {
            var elsMission = await missionRepository.GetSingleByIdAsync(elsMissionId);
            if (elsMission == null)
            {
                return OperationResultContract.ResFail();
            }

            elsMission.IsElsTakenover = true;
            await missionRepository.UpdateAsync(elsMission);
            await SetIsTakenoverForElsMissions([elsMission], regularMissionId, regularMissionId);

            return OperationResultContract.ResSuccess();
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract idsContract)
        {
            ArgumentNullException.ThrowIfNull(idsContract);

            var success = true;
            foreach (var id in idsContract.Ids)
            {
                var result = await missionService.DeleteSingle(id);
                success &= result?.Success ?? false;
            }

            return new OperationResultContract(success);
        }

        public async Task<bool> CheckIfMissionIsTakeovered(Guid missionId)
        {
            return await elsMissionTakeOverHistoryRepository.AnyAsync(h => h.MissionId == missionId);
        }

        public async Task SetIsTakenoverForElsMissions(List<Mission> elsMissions, Guid missionId, Guid mainElsMissionId, DateTime? dateModified = null)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            var histories = elsMissions.Select(m => new ElsMissionTakeOverHistory
            {
                MissionId = m.Id,
                UserId = currentUserSession?.UserId,
                IsMainElsMission = m.Id == mainElsMissionId,
                DateCreated = dateModified ?? DateTime.UtcNow
            }).ToList();

            await elsMissionTakeOverHistoryRepository.AddRangeAsync(histories);
        }

        public async Task<OperationResultContract> DeclineEls(ElsMissionRejectContract rejectContract)
        {
            ArgumentNullException.ThrowIfNull(rejectContract);

            var mission = await missionRepository.GetSingleByIdAsync(rejectContract.MissionId);
            if (mission == null)
            {
                return OperationResultContract.ResFail();
            }

            await missionNotificationHandlerFactory().Handle(new MissionNotification(mission, MissionNotificationChangeType.DeclineEls, rejectContract.RejectionReason ?? string.Empty), CancellationToken.None);

            return await missionService.DeleteSingle(mission.Id);
        }
    }
}
