/*
 * Holds one map element's state as JSON, identified by its client id and owning map id.
 */
using System;

namespace DomainServices.Contracts.Maps.State
{
    public class GetMapElementStateContract
    {
        public Guid ClientId { get; set; }

        public string JsonData { get; set; }

        public Guid MapId { get; set; }
    }
}
