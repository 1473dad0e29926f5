/*
 * Describes a resource offered for selection in the group form, together with its devices. The
 * four nominal counts are typed dynamic with internal setters, so any value can be stored and
 * member access on them is resolved at run time.
 */
using DomainServices.Contracts.Administration.Resources.ResourceDevices;

using System.Text.Json.Serialization;

namespace DomainServices.Contracts.Administration.Resources.ResourcesGroups
{
    public class SelectableResource
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string RadioCall { get; set; }
        public Guid? RadioChannelId { get; set; }
        public IEnumerable<ResourceDeviceContract> Devices { get; set; }
        public dynamic NominalScbaCount { get; internal set; }
        public dynamic NominalStaffCount { get; internal set; }
        public dynamic NominalResourceLeaderCount { get; internal set; }
        public dynamic NominalGroupLeaderCount { get; internal set; }
    }
}
