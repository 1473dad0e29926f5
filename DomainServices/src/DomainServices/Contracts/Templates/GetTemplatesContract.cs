/*
 * Wraps a sequence of template contracts, stored by reference as passed to the constructor and
 * settable afterwards.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Templates
{
    public class GetTemplatesContract
    {
        public IEnumerable<GetTemplateContract> Templates { get; set; }

        public GetTemplatesContract(IEnumerable<GetTemplateContract> templates)
        {
            this.Templates = templates;
        }
    }
}
