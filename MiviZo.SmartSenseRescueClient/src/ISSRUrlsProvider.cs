/*
 * Supplies the service base URLs that the rescue client reads before each request.
 */
using System.Threading.Tasks;

namespace MiviZo.SmartSenseRescueClient
{
    public interface ISSRUrlsProvider
    {
        Task<SSRUrlsContract> Get();
    }
}
