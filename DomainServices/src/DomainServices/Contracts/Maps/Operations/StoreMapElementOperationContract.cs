/*
 * Carries input for storing a map element, with a required map id, client id and JSON data, and
 * converts it into a map element event.
 */
using System;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Enums;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Contracts.Maps.Operations
{
    public class StoreMapElementOperationContract
    {
        [TranslatedRequired]
        public Guid? MapId { get; set; }

        [TranslatedRequired]
        public Guid? ClientId { get; set; }

        [TranslatedRequired]
        public string JsonData { get; set; }
        

        /// <summary>
        /// Reads MapId.Value and ClientId.Value, so it relies on the required checks having passed;
        /// a null in either throws InvalidOperationException.
        /// </summary>
        public MapElementEventContract ToEventContract(MapEventType eventType)
        {
            return new MapElementEventContract
            {
                MapId = MapId.Value,
                JsonData = JsonData,
                ClientId = ClientId.Value,
                EventType = eventType,
            };
        }
    }
}
