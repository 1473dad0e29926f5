/*
 * Records field-level history for LandmarkObjectContact entities under the Contact history type.
 * The base provider renders ContactStatus changes as an object status.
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
    /// History provider object for LandmarkObjectContact.
    /// </summary>
    public class LandmarkObjectContactHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectContact, LandmarkObjectContactFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Contact;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            // The contact holds the owning landmark object's id directly, so no navigation has to
            // be loaded.
            var entity = item.Entity as LandmarkObjectContact;
            return entity.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectContactFieldEnum enumValue)
        {
            // For the document archive file field, the stored id is turned into the referenced
            // document's Name, and an id with no matching row gives null. Any other Guid field
            // also gets null display text, while its ids are still kept.
            return enumValue switch
            {
                LandmarkObjectContactFieldEnum.DocumentArchiveFileId => item.Context.Set<LandmarkObjectDocument>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => s.Name)
                    .FirstOrDefault(),
                _ => null,
            };
        }
    }
}
