/*
 * A flat, settable read shape for one resource group. It holds identity, station and department
 * details, radio call, the four nominal counts, a nested service type and symbol, the resource
 * type as both id and text, and the group's monitoring ids. There is no constructor logic, so
 * every value comes from whoever fills it.
 */
using Common.Enums.EntityEnums;
using Common.Attributes.Validation;

using DomainModel.Entitites;

using DomainServices.Contracts.Administration.Resources.ResourceDevices;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class GetResourceGroupContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? DepartamentStationId { get; set; }
        public string DepartmentStationName { get; set; }
        public string RadioCall { get; set; }
        public int NominalGroupLeaderCount { get; set; }
        public int NominalStaffCount { get; set; }
        public int NominalResourceLeaderCount { get; set; }
        public int NominalScbaCount { get; set; }
        public string Station { get; set; }
        public DomainServices.Contracts.Common.ServiceTypeContract ServiceType { get; set; }
        public DomainServices.Contracts.Common.SymbolContract Symbol { get; set; }
        public Guid? ResourceTypeId { get; set; }
        public string ResourceType { get; set; }
        /// <summary>
        /// Typed as IEnumerable, so it may hold a deferred query rather than a materialised list,
        /// depending on what is assigned.
        /// </summary>
        public IEnumerable<string> MonitoringIds { get; set; }
    }
}
