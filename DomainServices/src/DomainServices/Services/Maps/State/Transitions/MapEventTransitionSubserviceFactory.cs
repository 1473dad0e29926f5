/*
 * Picks the transition checker for a map event category by matching the EventCategory of every
 * registered IMapEventTransitionSubservice implementation.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Transitions;
using Stateless;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Maps.State.Transitions
{
    internal class MapEventTransitionSubserviceFactory : IMapEventTransitionSubserviceFactory
    {
        private readonly IEnumerable<IMapEventTransitionSubservice> mapEventTranistionSubservices;

        public MapEventTransitionSubserviceFactory(IEnumerable<IMapEventTransitionSubservice> mapEventTranistionSubservices)
        {
            this.mapEventTranistionSubservices = mapEventTranistionSubservices;
        }

        public IMapEventTransitionSubservice Create(MapEventCategory mapEventCategory)
        {
            // SingleOrDefault requires each category to be unique: two implementations with the
            // same category throw InvalidOperationException, and no match leads to the
            // NotSupportedException below.
            var subservice = mapEventTranistionSubservices.SingleOrDefault(s => s.EventCategory == mapEventCategory);
            if (subservice == null)
            {
                throw new NotSupportedException($"No {nameof(IMapEventTransitionSubserviceFactory)} implementation " 
                    + $" found for map event category type: '{mapEventCategory}'");
            }

            return subservice;
        }
    }
}
