/*
 * Turns the check-list states of one mission into create or edit synchronization events.
 * CreateEvents queries the states through the repository and, when a date is given, narrows them
 * to those modified since that date. Each state's creation date then picks which of the two static
 * builders wraps it. Both builders make the same contract from the state and differ only in the
 * wrapper and the event type. No delete events are produced.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators
{
    public class MissionCheckListSynchronizationEventCreator : ISynchronizationMissionEventCreator
    {
        /// <summary>
        /// Source of the check-list states, read only in CreateEvents.
        /// </summary>
        private readonly IRepository<MissionCheckListState> missionCheckListStateRepository;

        /// <summary>
        /// Position of this creator, taken from the shared creator ordering enum.
        /// </summary>
        public int Order => (int)SynchronizationCreatorOrderEnum.MissionCheckList;

        public MissionCheckListSynchronizationEventCreator(IRepository<MissionCheckListState> missionCheckListStateRepository)
        {
            this.missionCheckListStateRepository = missionCheckListStateRepository;
        }

        public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
        {
            // The query is only composed here. The date filter and the sort below are added to it
            // before it runs once, in ToListAsync.
            var missionCheckLists = missionCheckListStateRepository.GetMany(a => a.MissionId == missionId);

            var events = new List<BaseMissionSynchronizationEvent>();

            if (dateFrom.HasValue)
                missionCheckLists = missionCheckLists.Where(a => a.DateModified >= dateFrom.Value);

            foreach (var missionCheckList in await missionCheckLists.OrderBy(a => a.DateModified).ToListAsync())
            {
                // With dateFrom at 10:00, a state created at 10:30 gives a create event. One
                // created at 09:00, or exactly at 10:00, and modified at 11:00 gives an edit
                // event. With no dateFrom, every state gives a create event.
                if (dateFrom == null || missionCheckList.DateCreated > dateFrom)
                {
                    events.Add(PrepareCreatedMissionCheckListEvent(missionCheckList, missionCheckList.MissionId));
                }
                else
                {
                    events.Add(PrepareEditedMissionCheckListvent(missionCheckList, missionCheckList.MissionId));
                }
            }

            return events;
        }

        private static BaseMissionSynchronizationEvent PrepareCreatedMissionCheckListEvent(MissionCheckListState missionCheckListState, Guid missionId)
        {
            var missionCheckListContract = new MissionCheckListAddEditContract(missionCheckListState);

            var syncContract = new BaseSynchronizationCreateContract<MissionCheckListAddEditContract>(missionCheckListContract, missionCheckListState.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_CheckList_Create, SynchronizationEventCategory.MissionCheckList, missionId, syncContract, missionCheckListState.Id, missionCheckListState.SiteId);
        }

        private static BaseMissionSynchronizationEvent PrepareEditedMissionCheckListvent(MissionCheckListState missionCheckListState, Guid missionId)
        {
            var missionCheckListContract = new MissionCheckListAddEditContract(missionCheckListState);

            var syncContract = new BaseSynchronizationUpdateContract<MissionCheckListAddEditContract>(missionCheckListContract, missionCheckListState.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_CheckList_Edit, SynchronizationEventCategory.MissionCheckList, missionId, syncContract, missionCheckListState.Id, missionCheckListState.SiteId);
        }
    }
}
