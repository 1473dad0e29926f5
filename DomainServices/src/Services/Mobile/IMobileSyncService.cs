/*
 * Handles one untyped mobile sync message, returning success and an error message.
 */
using System.Threading.Tasks;

namespace Services.Mobile
{
    public interface IMobileSyncService
    {
        Task<(bool success, string errorMessage)> HandleEvent(object message);
    }
}
