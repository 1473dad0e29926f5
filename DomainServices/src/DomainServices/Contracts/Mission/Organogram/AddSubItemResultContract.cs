/*
 * Result of adding a sub-item. It reports success, structure change data, the source item, its
 * mission and site, the modification time and an optional message.
 */
using System;
using DomainModel.Common;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddSubItemResultContract
    {
        public bool Success { get; set; }
        public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }
        public Guid OrganogramItemSourceId { get; set; }
        public Guid MissionId { get; set; }
        public DateTime ModificationDate { get; set; }
        public Guid SiteId { get; set; }
        public string? Message { get; set; }
    }
}
