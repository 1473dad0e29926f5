/*
 * Defines calls that start and stop video processing for a mission resource and start a tub
 * search.
 */
using System.Threading.Tasks;

namespace MiviZo.SmartSenseRescueClient
{
    public interface ISmartSenseRescueClient
    {
        Task<StartProcessingResult> Start(ProcessingRequestContract contract);
        Task<bool> Stop(ProcessingRequestContract contract);
        Task<bool> StartSearch(TubSearchContract searchContract);
    }
}
