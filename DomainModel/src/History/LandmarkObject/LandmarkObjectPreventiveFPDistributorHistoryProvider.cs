/*
 * Records field-level history for LandmarkObjectPreventiveFPDistributor entities under the
 * PreventiveFPDistributor history type. Each change is logged against the landmark object of the
 * parent preventive FP.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectPreventiveFPDistributor.
    /// </summary>
    public class LandmarkObjectPreventiveFPDistributorHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectPreventiveFPDistributor, LandmarkObjectPreventiveFPDistributorFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.PreventiveFPDistributor;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectPreventiveFPDistributor;
            // Relies on the LandmarkObjectPreventiveFP navigation being loaded on the distributor
            // when history is saved.
            return entity.LandmarkObjectPreventiveFP.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectPreventiveFPDistributorFieldEnum enumValue)
        {
            // Guid fields get empty display text, while their ids are still recorded.
            return string.Empty;
        }
    }
}
