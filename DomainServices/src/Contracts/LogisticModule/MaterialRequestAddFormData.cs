/*
 * Lookup lists of sectors and priorities for the material request form, with an edit variant that
 * also carries the existing request.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace Contracts.LogisticModule
{
    public class MaterialRequestAddFormData
    {
        public List<MaterialRequestSectorContract> Sectors { get; set; } = new();
        public List<MissionPriorityContract> Priorities { get; set; } = new();
    }
    
    public class MaterialRequestEditFormData : MaterialRequestAddFormData
    {
        /// <summary>
        /// Starts as an empty contract rather than null.
        /// </summary>
        public MaterialRequestContract MaterialRequest { get; set; } = new MaterialRequestContract();
    }
}
