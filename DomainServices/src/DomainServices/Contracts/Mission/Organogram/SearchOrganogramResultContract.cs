/*
 * Returns the ids of the organogram areas that match a search.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class SearchOrganogramResultContract
    {
        public List<Guid> OrganogramAreasIds { get; set; }
    }
}
