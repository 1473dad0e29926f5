/*
 * Contract for sending a single request that assigns a resource to an organogram over gRPC.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcMissionResourceOrganogramService
    {
        Task SendAssignResourceToOrganogram(GrpcAssignResourceToOrganogramRequest assignResourceToOrganogramRequest);
    }
}
