/*
 * Outcome of adding resources to a mission, with usage-check details for resources that were not
 * added.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class AddResourcesResultContract
    {
        public ResourceAddEditResultEnum AddResult { get; set; } 
        public ResourceUsageCheckResult NotAdded { get; set; }
        public  List<Guid> Guids { get; set; }
        public string Message { get; set; }
        public IEnumerable<DispatchNoteDataContract> DispatchNotesData { get; set; } = Enumerable.Empty<DispatchNoteDataContract>();
        /// <summary>
        /// Sets only the result and the not-added details; Guids and Message stay null until
        /// assigned, while DispatchNotesData starts as an empty sequence.
        /// </summary>
        public AddResourcesResultContract(ResourceAddEditResultEnum result, ResourceUsageCheckResult notAdded)
        {
            NotAdded = notAdded;
            AddResult = result;
        }
    }
}
