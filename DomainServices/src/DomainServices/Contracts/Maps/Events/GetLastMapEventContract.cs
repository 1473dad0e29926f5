/*
 * Query for the latest map event of a given type, with both MapId and EventType marked
 * TranslatedRequired.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events
{
    public class GetLastMapEventContract
    {
        [TranslatedRequired]
        public Guid? MapId { get; set; }
        [TranslatedRequired]         
        public MapEventType? EventType { get; set; }
    }
}
