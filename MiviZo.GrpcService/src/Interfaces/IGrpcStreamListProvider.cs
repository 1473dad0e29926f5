/*
 * Contract for gRPC server streams held per user. A stream writer is set, written to and removed
 * by its user's Guid, and each write returns an asynchronous bool.
 */
using Grpc.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcStreamListProvider<T> where T : Google.Protobuf.IMessage
    {
        void SetGrpcStream(Guid userId, IServerStreamWriter<T> responseStream);
        void RemoveGrpcStream(Guid userId);

        Task<bool> AddMessageToStream(Guid userId, T grpcMessageRequest);
    }
}
