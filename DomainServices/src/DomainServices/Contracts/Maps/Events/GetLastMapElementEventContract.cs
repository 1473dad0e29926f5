using Common.Attributes.Validation;
using System;

namespace DomainServices.Contracts.Maps.Events
{
    /// <summary>
    /// Use this one when requesting MapElement events from system/server
    /// </summary>
    public class GetLastMapElementEventContract
    {
        /// <summary>
        /// Both ids are required, so the lookup covers a single client's elements on a map.
        /// </summary>
        [TranslatedRequired]
        public Guid? MapId { get; set; }
        [TranslatedRequired]
        public Guid? ClientId { get; set; }
    }
}
