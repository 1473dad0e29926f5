/*
 * Contract for pushing message requests over gRPC, one method for the Dorbevex target and one for
 * Tetra.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcMessageStreamService
    {
        Task SendMessageToDorbevex(GrpcMessageRequest grpcMessageRequest);

        Task SendMessageToTetra(GrpcMessageTetraRequest grpcMessageTetraRequest);
    }
}
