/*
 * Page wrappers for resource group templates and for resources. Each holds a total count and a
 * list that starts empty rather than null, and the resource page also carries an IsWritePermited
 * flag.
 */
using System.Collections.Generic;
using DomainModel.Entitites;

namespace MiviZo.Controllers.Mission
{
    public class ResourcesGroupTemplatePagedMainDataContract
    {
        public int TotalCount { get; set; }
        public List<DomainServices.Contracts.Mission.Resources.ResourceGroupTemplateMainDataContract> Resources { get; set; } = 
            new List<DomainServices.Contracts.Mission.Resources.ResourceGroupTemplateMainDataContract>();
    }

    public class ResourcesPagedMainDataContract
    {
        public int TotalCount { get; set; }
        public List<DomainServices.Contracts.Mission.Resources.ResourceMainDataContract> Resources { get; set; } = 
            new List<DomainServices.Contracts.Mission.Resources.ResourceMainDataContract>();

        public bool IsWritePermited { get; set; }
    }
}
