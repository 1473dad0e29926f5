/*
 * Holds the choices offered as filters for material requests: mission priorities and predefined
 * materials, both empty by default.
 */
using DomainServices.Contracts.Administration.MissionPriorities;
using System.Collections.Generic;

namespace Contracts.LogisticModule
{
    public class MaterialRequestFilterOptionsContract
    {
        public List<MissionPriorityContract> Priorities { get; set; } = [];
        public List<PredefinedMaterialContract> PredefinedMaterials { get; set; } = [];
    }
}
