/*
 * One extra hazard in a hazard contract's InnerItems list: hazard text, a SeeObjectPlan flag and
 * notes.
 */
using System;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectHazardInnerItemContract
    {
        public Guid? Id { get; set; }
        public string? Hazard { get; set; }
        public bool SeeObjectPlan { get; set; }
        public string? Notes { get; set; }
    }
}
