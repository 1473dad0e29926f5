using System.Threading.Tasks;

namespace Services.Mobile
{
    public interface IMobileSyncService
    {
        /// <summary>
        /// Reports failure through the tuple and its error message.
        /// </summary>
        Task<(bool Succeeded, string ErrorMessage)> HandleEvent(object message);
    }
}
