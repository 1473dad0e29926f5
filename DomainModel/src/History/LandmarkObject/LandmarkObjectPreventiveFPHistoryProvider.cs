/*
 * Records field-level history for LandmarkObjectPreventiveFP entities under the PreventiveFP
 * history type, filing each change under the preventive FP's landmark object.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectPreventiveFP.
    /// </summary>
    public class LandmarkObjectPreventiveFPHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectPreventiveFP, LandmarkObjectPreventiveFPFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.PreventiveFP;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectPreventiveFP;
            return entity.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectPreventiveFPFieldEnum enumValue)
        {
            // With no reference lookups, changed Guid fields are logged with their before and
            // after ids and empty display text.
            return string.Empty;
        }
    }
}
