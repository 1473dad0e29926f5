/*
 * Assigns a hex color string to one FMS status, with an IsActive flag on each entry.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    public class ResourcesFmsColors : SitedEntity
    {
        public FMSResourceStatusEnum FmsStatus { get; set; }
        public string ColorHex { get; set; }
        public bool IsActive { get; set; }
    }
}
