/*
 * Contract that asynchronously yields a UTC DateTime for an optional mission id.
 */
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageDateTimeProvider
    {
        Task<DateTime> GetCalculatedUtcNow(Guid? missionId);
    }
}
