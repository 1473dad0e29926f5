/*
 * Declares publishers for CRM timeline event creation, update and deletion. Unlike the shift
 * schedule publishers, each call also carries the mission id along with the event id, site id and
 * timestamp.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Dto.Mission.Crm;

namespace Interfaces.Mission
{
    public interface ICrmTimelineEventSynchronizationSubservice
    {
        Task PublishCreateTimelineEvent(AddUpdateCrmTimelineEventDto contract, Guid id, Guid missionId, Guid siteId, DateTime dateCreated);
        Task PublishUpdateTimelineEvent(AddUpdateCrmTimelineEventDto contract, Guid id, Guid missionId, Guid siteId, DateTime dateUpdated);
        Task PublishDeleteTimelineEvent(Guid id, Guid missionId, Guid siteId, DateTime dateDeleted);
    }
}
