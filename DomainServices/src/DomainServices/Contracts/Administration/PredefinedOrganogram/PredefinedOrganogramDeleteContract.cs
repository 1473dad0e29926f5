/*
 * Holds a list of ids for a delete of predefined organogram entries.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramDeleteContract
    {
        public IList<Guid> Ids { get; set; }
    }
}
