/*
 * Contract for sending a notification that a session changed, addressed to the single user given
 * by userId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace MiviZo.GrpcService.Interfaces
{
    public interface IGrpcSessionStreamService
    {
        public Task SendSessionChangedNotification(Guid userId, GrpcSessionChangedRequest grpcSessionChangedRequest);
    }
}
