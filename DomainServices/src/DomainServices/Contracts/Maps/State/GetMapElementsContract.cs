/*
 * Groups the element states that belong to one map, keyed by that map's id.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Maps.State
{
    public class GetMapElementsContract
    {
        public Guid MapId { get; set; }
        
        public ICollection<GetMapElementStateContract> MapElements { get; set; }
    }
}
