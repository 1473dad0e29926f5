using MiviZo.GrpcService.Interfaces;
using Grpc.Core;
using Google.Protobuf;

namespace MiviZo.GrpcService.Providers
{
    /// <summary>
    /// Holds one writer per user id. Access to the dictionary is guarded by a lock.
    /// </summary>
    public class GrpcStreamListProvider<T> : IGrpcStreamListProvider<T> where T : IMessage
    {
        private readonly Dictionary<Guid, IServerStreamWriter<T>> _grpcResponseStreams;
        private readonly object _streamsLock = new object();

        public GrpcStreamListProvider()
        {
            _grpcResponseStreams = new Dictionary<Guid, IServerStreamWriter<T>>();
        }

        public async Task<bool> AddMessageToStream(Guid userId, T grpcMessageRequest)
        {
            IServerStreamWriter<T>? stream;
            lock (_streamsLock)
            {
                _grpcResponseStreams.TryGetValue(userId, out stream);
            }

            if (stream != null)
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
            lock (_streamsLock)
            {
                _grpcResponseStreams[userId] = responseStream;
            }
        }

        public void RemoveGrpcStream(Guid userId)
        {
            lock (_streamsLock)
            {
                _grpcResponseStreams.Remove(userId);
            }
        }
    }
}
