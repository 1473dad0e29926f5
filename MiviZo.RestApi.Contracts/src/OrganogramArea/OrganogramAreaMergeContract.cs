/*
 * Names, by id, the source and destination areas of an organogram area merge.
 */
using System;

namespace MiviZo.RestApi.Contracts.OrganogramArea
{
    public class OrganogramAreaMergeContract
    {
        public Guid SourceId { get; set; }
        public Guid DestinationId { get; set; }
    }
}
