using MiviZo.GrpcService.Interfaces;
using Grpc.Core;
using Google.Protobuf;

namespace MiviZo.GrpcService.Providers
{
    /// <summary>
    /// Holds one writer per user id. The dictionary is not synchronized.
    /// </summary>
    public class GrpcStreamListProvider<T> : IGrpcStreamListProvider<T> where T : IMessage
    {
        private readonly Dictionary<Guid, IServerStreamWriter<T>> _grpcResponseStreams;

        public GrpcStreamListProvider()
        {
            _grpcResponseStreams = new Dictionary<Guid, IServerStreamWriter<T>>();
        }

        public async Task<bool> AddMessageToStream(Guid userId, T grpcMessageRequest)
        {
            if (_grpcResponseStreams.TryGetValue(userId, out var stream))
            {
                // Write exceptions propagate to the caller; the entry is not removed.
                await stream.WriteAsync(grpcMessageRequest);
                return true;
            }

            return false;
        }

        public void SetGrpcStream(Guid userId, IServerStreamWriter<T>? responseStream)
        {
            // Null is ignored here; removal goes through RemoveGrpcStream.
            if (responseStream == null) return;
            _grpcResponseStreams[userId] = responseStream;
        }

        public void RemoveGrpcStream(Guid userId)
        {
            _grpcResponseStreams.Remove(userId);
        }
    }
}
