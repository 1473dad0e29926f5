/*
 * Holds pending change-status requests in memory, grouped per mission resource id, for a periodic
 * job to pick up. GetAll returns only the requests for one site whose deadline has passed. Handled
 * items are taken out one at a time by job item id, and an entry is dropped once its list is
 * empty. Removals run under one lock, while adds and reads go straight to the concurrent
 * dictionary.
 */
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Resources.Access;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Resources.Access
{
    public class MissionResourceChangeStatusRequestsContainer : IMissionResourceChangeStatusRequestsContainer, IJobItemsContainer<MissionResourceChangeStatusRequestDto>
    {
        private readonly object syncRoot = new object();
        private readonly ConcurrentDictionary<Guid, MissionResourceChangeStatusRequestListDto> missionResourceChangeStatusRequests =
            new ConcurrentDictionary<Guid, MissionResourceChangeStatusRequestListDto>();

        public IEnumerable<MissionResourceChangeStatusRequestDto> GetAll(Guid siteId)
        {
            // Flattens every list and copies the matches with ToList, so the caller can iterate
            // while items are being removed.
            return missionResourceChangeStatusRequests.Values
                .SelectMany(x => x.RequestList.Where(a => a.Deadline <= DateTime.UtcNow && a.SiteId == siteId)).ToList();
        }

        public bool TryAdd(Guid missionResourceId, MissionResourceChangeStatusRequestListDto request)
        {
            // Returns false when the id already has a list; lists are never merged.
            return missionResourceChangeStatusRequests.TryAdd(missionResourceId, request);
        }

        public bool TryGetValue(Guid missionResourceId, out MissionResourceChangeStatusRequestListDto value)
        {
            return missionResourceChangeStatusRequests.TryGetValue(missionResourceId, out value);
        }

        public bool TryRemove(Guid missionResourceId)
        {
            lock (syncRoot)
            {
                if (missionResourceChangeStatusRequests.TryGetValue(missionResourceId, out _))
                {
                    return missionResourceChangeStatusRequests.TryRemove(missionResourceId, out _);
                }
            }

            return false;
        }

        public bool TryRemove(Guid missionResourceId, Guid jobItemId)
        {
            lock (syncRoot)
            {
                if (missionResourceChangeStatusRequests.TryGetValue(missionResourceId, out var oldValue))
                {
                    // Builds a new list without the job item instead of editing the stored one,
                    // and TryUpdate swaps it in only if the stored value still equals the one
                    // read. With items A and B, removing A stores [B]; removing B afterwards
                    // deletes the key.
                    var updatedStatusRequests = oldValue.RequestList.Where(s => (s.JobItemId != jobItemId)).ToList();

                    if (updatedStatusRequests.Any())
                    {
                        return missionResourceChangeStatusRequests.TryUpdate(missionResourceId,
                            new MissionResourceChangeStatusRequestListDto { RequestList = updatedStatusRequests }, oldValue);
                    }
                    else
                    {
                        return missionResourceChangeStatusRequests.TryRemove(missionResourceId, out _);
                    }
                }
            }

            return false;
        }
    }
}
