/*
 * Contract for sending organogram area data over gRPC. Each of its three methods sends one kind of
 * request: the area structure, a modification to it, or a position.
 */
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcOrganogramAreaService
    {
        Task SendOrganogramAreaStructure(GrpcOrganogramAreaStructureRequest grpcOrganogramAreaStructureRequest);

        Task SendOrganogramAreaModification(GrpcOrganogramAreaModificationRequest grpcOrganogramAreaModificationRequest);

        Task SendOrganogramAreaPosition(GrpcOrganogramAreaPositionRequest grpcOrganogramAreaPositionRequest);
    }
}
