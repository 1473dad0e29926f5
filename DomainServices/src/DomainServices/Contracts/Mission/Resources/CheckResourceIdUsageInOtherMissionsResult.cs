/*
 * Lists resource ids already used in other missions; any entry means saving needs confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckResourceIdUsageInOtherMissionsResult
    {
        public List<Guid> IdsOfAlreadyUsedResources { get; set; }
        public bool IsSaveConfirmationNeeded => IdsOfAlreadyUsedResources.Any();
    }
}
