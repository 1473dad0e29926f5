/*
 * Records field-level history for LandmarkObjectRescueWard entities under the RescueWard history
 * type. The base provider renders every RescueWard field as a checkbox, whatever its property
 * type.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectRescueWard.
    /// </summary>
    public class LandmarkObjectRescueWardHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectRescueWard, LandmarkObjectRescueWardFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.RescueWard;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectRescueWard;
            // The ward reaches its landmark object through the LandmarkObjectRescue navigation,
            // which must be loaded when history is saved.
            return entity.LandmarkObjectRescue.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectRescueWardFieldEnum enumValue)
        {
            // Only ids are kept for Guid fields, and their display text is empty.
            return string.Empty;
        }
    }
}
