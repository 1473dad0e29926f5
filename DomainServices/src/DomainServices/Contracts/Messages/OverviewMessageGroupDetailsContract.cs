/*
 * Per-message arrays for a grouped overview row; OverviewMessageContract stores this object as
 * JSON through GroupDetailsJson.
 */
using System;

namespace DomainServices.Contracts.Messages
{
    public class OverviewMessageGroupDetailsContract
    {
        public Guid[] Ids { get; set; }
        public string[] ReceiverNames { get; set; }
        public int[] Statuses { get; set; }
        public string[] GlobalNumbers { get; set; }
        public string[] LocalNumbers { get; set; }
        public bool[] IsViewed { get; set; }
    }
}
