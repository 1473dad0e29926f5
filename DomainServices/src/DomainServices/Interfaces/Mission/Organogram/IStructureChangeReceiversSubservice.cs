/*
 * Declares asynchronous lookups of the receivers of a structure-change message, one per kind of
 * change: merge or subsector, add, and delete. Each returns a sequence of receiver contracts.
 */
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Interfaces.Mission.Organogram
{
    internal interface IStructureChangeReceiversSubservice
    {
        /// <summary>
        /// destinationId and missionId may be null. mode is an OrganogramStructureChangeModeEnum
        /// value.
        /// </summary>
        Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenMergeOrSubsector(Guid sourceId, Guid? destinationId, global::Common.Enums.EntityEnums.OrganogramStructureChangeModeEnum mode, Guid? missionId);
        Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenAdd(Guid id, Guid? parentId, Guid missionId);
        /// <summary>
        /// Takes no id for the deleted area itself, only its nullable parent id and the mission id.
        /// </summary>
        Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenDelete(Guid? parentAreaid, Guid missionId);
    }
}
