/*
 * Contract that asynchronously supplies a MessageOperatingUserContract and takes no arguments.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageOperatingUserProvider
    {
        Task<MessageOperatingUserContract> Get();
    }
}
