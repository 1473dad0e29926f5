/*
 * Declares internal structure-change messaging: sending a message, plus three builders that
 * produce message data for merge or sub-item, add, and delete changes.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Interfaces.Mission.Organogram
{
    internal interface IStructureChangeSubservice
    {
        Task SendStructureChangeMessage(SendStructureChangeMessageContract contract);
        /// <summary>
        /// roleId is required here but nullable in the delete builder.
        /// </summary>
        Task<StructureChangeMessageDataContract> GetStructureChangeMessageDataWhenMergeOrSubItem(Guid sourceId, Guid? destinationId, OrganogramStructureChangeModeEnum mode, Guid roleId);
        Task<StructureChangeMessageDataContract> GetStructureChangeMessageDataWhenAdd(Guid organogramAreaId, AddEditOrganogramItemContract contract);
        /// <summary>
        /// parentId, sourceType and roleId may all be null.
        /// </summary>
        Task<StructureChangeMessageDataContract> GetStructureChangeMessageDataWhenDelete(Guid sourceId, Guid? parentId, OrganogramAreaTypeEnum? sourceType, Guid? roleId);
    }
}
