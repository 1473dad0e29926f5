/*
 * Contract that expands message ids, or a single Message, into the ids of all messages in their
 * groups.
 */
using DomainModel.Entitites.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IOverviewMessageGroupService
    {
        Task<IEnumerable<Guid>> GetIdsOfAllMessagesBelongingToGroups(IEnumerable<Guid> ids);

        Task<List<Guid>> GetIdsOfAllMessagesBelongingToGroups(Message m);
    }
}
