/*
 * Holds the standard organogram result as a list of standard items, which the constructor
 * initializes to an empty list so that it starts non-null.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramStandardContract : GetOrganogramContract
    {
        public GetOrganogramStandardContract()
        {
            OrganogramItems = new List<OrganogramStandardItemContract>();
        }

        public List<OrganogramStandardItemContract> OrganogramItems { get; set; }
    }
}
