/*
 * Wraps a sequence of organogram template contracts. The constructor stores the enumerable without
 * copying it, so a lazy query that is passed in runs again on each enumeration.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Templates
{
    public class GetOrganogramTemplatesContract
    {
        public IEnumerable<GetOrganogramTemplateContract> OrganogramTemplates { get; set; }

        public GetOrganogramTemplatesContract(IEnumerable<GetOrganogramTemplateContract> templates)
        {
            OrganogramTemplates = templates;
        }
    }
}
