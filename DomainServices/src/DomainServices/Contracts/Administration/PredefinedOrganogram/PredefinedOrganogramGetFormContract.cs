/*
 * Holds only the radio channel and department station lists, with none of an entry's own fields.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramGetFormContract
    {
        public List<GetCompactRadioChannelContract> RadioChannels { get; set; }
        public List<AbbreviatedNamedItemContract> DepartmentStations { get; set; }
    }
}
