/*
 * Service that applies an edit from a form contract, optionally taking a synchronization
 * modification date, and returns success with a message.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IEditableEntityService<T>
        where T : IFormInputContract
    {
        Task<OperationResultContract> Edit(T editContract, SynchronizedEntityModificationParams syncedEntityParams = null);
    }
}
