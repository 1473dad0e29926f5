/*
 * Pairs a resource id with one resource stream URL id.
 */
namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceStreamSynchronizationDeleteContract
    {
        public Guid ResourceId { get; set; }
        public Guid ResourceStreamUrlId { get; set; }
    }
}
