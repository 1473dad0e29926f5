/*
 * Describes a stream URL with its optional type, and an add/edit variant that ties such a stream
 * to a resource id.
 */
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Resource
{
    public class ResourceStreamUrlRestApiContract : BaseRestApiContract
    {
        public String Url { get; set; }
        public ResourceStreamTypeEnum? Type { get; set; }
    }

    public class ResourceStreamUrlAddEditRestApiContract : ResourceStreamUrlRestApiContract
    {
        public Guid ResourceId { get; set; }

        public ResourceStreamUrlAddEditRestApiContract() { }

        /// <summary>
        /// Copies Id, ExternalId, Type and Url from contract and sets ResourceId, so a null
        /// contract throws NullReferenceException.
        /// </summary>
        public ResourceStreamUrlAddEditRestApiContract(Guid resourceId, ResourceStreamUrlRestApiContract contract) 
        {
            Id = contract.Id;
            ExternalId = contract.ExternalId;
            Type = contract.Type;
            Url = contract.Url;
            ResourceId = resourceId;
        }
    }
}
