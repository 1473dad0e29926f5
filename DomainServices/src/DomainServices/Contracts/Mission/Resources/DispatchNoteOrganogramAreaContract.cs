/*
 * Describes an organogram area for a dispatch note by id, abbreviation, name and optional map
 * position and address.
 */
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class DispatchNoteOrganogramAreaContract
    {
        public Guid Id { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
    }
}
