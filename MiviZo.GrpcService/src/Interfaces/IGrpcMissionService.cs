/*
 * Contract for sending one mission request over gRPC as an asynchronous call.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcMissionService
    {
        Task SendMission(GrpcMissionRequest missionRequest);
    }
}
