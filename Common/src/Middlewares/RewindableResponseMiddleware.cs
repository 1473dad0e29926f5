/*
 * Buffers each HTTP response body in a seekable memory stream while the rest of the pipeline
 * writes to it. Once the pipeline finishes, the buffer is copied to the real response stream.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Common.Middlewares
{
    public class RewindableResponseMiddleware
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly RequestDelegate m_next;

        private const string grpcContent = "application/grpc";
        
        public RewindableResponseMiddleware(RequestDelegate next) => m_next = next;

        public async Task InvokeAsync(HttpContext context)
        {
            // gRPC and /geoserver requests pass through without buffering. The content-type test
            // is an exact match, so "application/grpc+proto" is still buffered.
            if (context.Request.ContentType == grpcContent)
            {
                await m_next(context);
                return;
            }
            
            // Matches "/geoserver" and "/geoserver/wms" but not "/geoserverx".
            if (context.Request.Path.StartsWithSegments("/geoserver"))
            {
                await m_next(context);
                return;
            }
            
            var originalResponse = context.Response.Body;
            using var newResponse = new MemoryStream();
            context.Response.Body = newResponse;

            try
            {
                await m_next(context);
            
                context.Response.Body.Seek(0, SeekOrigin.Begin);
                await context.Response.Body.CopyToAsync(originalResponse);
            }
            finally
            {
                // Puts back the original stream even when an exception is thrown, in which case
                // the buffered bytes are dropped rather than copied.
                context.Response.Body = originalResponse;
            }
        }
    }
}
