/*
 * Records field-level history for LandmarkObjectHazardInnerItem entities under the HazardInnerItem
 * history type. Each change is logged against the landmark object of the parent hazard.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectHazardInnerItemHistoryProvider.
    /// </summary>
    public class LandmarkObjectHazardInnerItemHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectHazardInnerItem, LandmarkObjectHazardInnerItemFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.HazardInnerItem;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectHazardInnerItem;
            // Relies on the LandmarkObjectHazard navigation being loaded on the inner item when
            // history is saved.
            return entity.LandmarkObjectHazard.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectHazardInnerItemFieldEnum enumValue)
        {
            // Guid fields get empty display text, while their ids are still recorded.
            return string.Empty;
        }
    }
}
