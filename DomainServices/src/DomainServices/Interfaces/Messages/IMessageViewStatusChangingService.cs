using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages
{
    /// <summary>
    /// Serverdienst, der die Sichtkennzeichnung einer Nachricht ändert
    /// </summary>
    public interface IMessageViewStatusChangingService
    {
        /// <summary>
        /// Ändert die Sichtkennzeichnung einer Nachricht für die angegebene Rolle.
        /// </summary>                
        Task<OperationResultContract> MessageViewed(MessageViewedContract contract);
    }
}
