/*
 * Service that restores an entity by id and reports success with a message.
 */
using DomainServices.Contracts.Common;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IRestorableEntityService
    {
        Task<OperationResultContract> Restore(Guid id);
    }
}
