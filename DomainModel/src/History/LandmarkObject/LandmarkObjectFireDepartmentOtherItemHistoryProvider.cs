/*
 * Records field-level history for LandmarkObjectFireDepartmentOtherItem entities under the
 * FireDepartmentOtherItem history type. Each change is logged against the landmark object of the
 * item's parent fire department.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectFireDepartmentOtherItemHistoryProvider.
    /// </summary>
    public class LandmarkObjectFireDepartmentOtherItemHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectFireDepartmentOtherItem, LandmarkObjectFireDepartmentOtherItemFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.FireDepartmentOtherItem;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectFireDepartmentOtherItem;
            // The id is reached through the LandmarkObjectFireDepartment navigation, which must be
            // loaded on the item when history is saved.
            return entity.LandmarkObjectFireDepartment.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectFireDepartmentOtherItemFieldEnum enumValue)
        {
            // Guid fields keep only their before and after ids, and their display text is empty.
            return string.Empty;
        }
    }
}
