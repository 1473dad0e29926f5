/*
 * Records field-level history for LandmarkObjectHazard entities under the Hazard history type,
 * filing each change under the hazard's landmark object.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectHazard.
    /// </summary>
    public class LandmarkObjectHazardHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectHazard, LandmarkObjectHazardFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Hazard;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectHazard;
            return entity.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectHazardFieldEnum enumValue)
        {
            // With no reference lookups, a changed Guid field is stored with its before and after
            // ids and empty display text on both sides.
            return string.Empty;
        }
    }
}
