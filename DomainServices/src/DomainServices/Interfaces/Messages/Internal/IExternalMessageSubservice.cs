/*
 * Contract for asynchronously adding a message described by an AddExternalMessageContract,
 * returning nothing.
 */
using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IExternalMessageSubservice
    {
        Task AddExternalMessage(AddExternalMessageContract contract);
    }
}
