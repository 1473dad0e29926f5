/*
 * Sets an FMS status value for the resource given by an optional id.
 */
using System;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class UpdateGroupFmsStatusRequest
    {
        public Guid? ResourceId { get; set; }
        public FMSResourceStatusEnum FMSStatus { get; set; }
    }
}
