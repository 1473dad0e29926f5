/*
 * Contract for sending a mission resource notification over gRPC as one asynchronous call.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcMissionResourceService
    {
        Task SendResource(GrpcMissionResourceNotification resourceRequest);
    }
}
