/*
 * Contract for a single gRPC server stream: a stream writer is set, then messages are added to it
 * with an asynchronous bool result.
 */
using Grpc.Core;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcStreamProvider<T> where T : Google.Protobuf.IMessage
    {
        void SetGrpcStream(IServerStreamWriter<T> responseStream);
        Task<bool> AddMessageToStream(T grpcMessageRequest);
    }
}
