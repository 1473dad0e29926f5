/*
 * Service that adds an entity from a form contract, optionally taking synchronization creation
 * params, and reports the new id.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IAddableEntityService<T>
        where T : IFormInputContract
    {
        Task<AddOperationResultContract> Add(T addContract, SynchronizedEntityCreationParams syncedEntityParams = null);
    }
}
