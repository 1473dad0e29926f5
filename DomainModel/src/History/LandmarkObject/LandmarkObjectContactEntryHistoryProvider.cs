/*
 * Records field-level history for LandmarkObjectContactEntry entities under the ContactEntry
 * history type, filing each change under the landmark object that owns the entry's contact.
 */
using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectContactEntry.
    /// </summary>
    public class LandmarkObjectContactEntryHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectContactEntry, LandmarkObjectContactEntryFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.ContactEntry;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            // The id is reached through the LandmarkObjectContact navigation, so that navigation
            // must be loaded when history is saved.
            var entity = item.Entity as LandmarkObjectContactEntry;
            return entity.LandmarkObjectContact.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectContactEntryFieldEnum enumValue)
        {
            // Guid-typed fields get empty display text here, while the base provider still stores
            // their before and after ids.
            return string.Empty;
        }
    }
}
