using MiviZo.GrpcService.Interfaces;
using Grpc.Core;
using Google.Protobuf;

namespace MiviZo.GrpcService.Providers
{
    /// <summary>
    /// Holds at most one writer; setting a new one replaces the old.
    /// </summary>
    public class GrpcStreamProvider<T> : IGrpcStreamProvider<T> where T : IMessage
    {
        private IServerStreamWriter<T> _grpcResponseStream;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        public void SetGrpcStream(IServerStreamWriter<T>? responseStream)
        {
            _grpcResponseStream = responseStream;
        }

        public async Task<bool> AddMessageToStream(T grpcMessageRequest)
        {
            try
            {
                if (_grpcResponseStream == null) return false;
                await _writeLock.WaitAsync();
                try
                {
                    await _grpcResponseStream.WriteAsync(grpcMessageRequest);
                }
                finally
                {
                    _writeLock.Release();
                }
                return true;
            }
            catch (Exception e)
            {
                // After any write failure the writer is dropped, so every later send returns false
                // until a client reconnects.
                SetGrpcStream(null);
                return false;
            }
        }
    }

}
