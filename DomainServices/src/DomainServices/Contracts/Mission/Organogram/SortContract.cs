/*
 * Moves the source item to the given target index.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class SortContract
    {
        public Guid SourceId { get; set; }

        public int DestinationIndex { get; set; }
    }
}
