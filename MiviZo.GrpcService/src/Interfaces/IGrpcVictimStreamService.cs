/*
 * Contract for sending one victim request to the Dorbevex target over gRPC.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcVictimStreamService
    {
        Task SendVictimToDorbevex(GrpcVictimRequest grpcVictimRequest);
    }
}
