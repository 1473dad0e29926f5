/*
 * Exposes a single GrpcInvoker instance to consumers through a read-only property.
 */
namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcInvokerAccessor
    {
        MiviZo.GrpcService.GrpcInvoker Invoker { get; }
    }
}
