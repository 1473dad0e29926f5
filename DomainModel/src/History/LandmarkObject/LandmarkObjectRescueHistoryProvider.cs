/*
 * Records field-level history for LandmarkObjectRescue entities under the Rescue history type. The
 * base provider renders the four temporary capacity level fields as a split checkbox list, and
 * Wheelchair, Sitting, Lying and CareLevel as a radio button list.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectRescue.
    /// </summary>
    public class LandmarkObjectRescueHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectRescue, LandmarkObjectRescueFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Rescue;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectRescue;
            return entity.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectRescueFieldEnum enumValue)
        {
            // Guid fields are logged with their ids and empty display text.
            return string.Empty;
        }
    }
}
