/*
 * Records field-level history for LandmarkObjectDocument entities under the Document history type,
 * filing each change under the document's landmark object.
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
    /// History provider object for LandmarkObjectDocument.
    /// </summary>
    public class LandmarkObjectDocumentHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectDocument, LandmarkObjectDocumentFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Document;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectDocument;
            return entity.LandmarkObjectId;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectDocumentFieldEnum enumValue)
        {
            // When the document type id changes, the before id and the after id are each looked up
            // and shown by the type's Name, and an id with no matching row gives null. Other Guid
            // fields get an empty string instead of null.
            return enumValue switch
            {
                LandmarkObjectDocumentFieldEnum.LandmarkObjectDocumentTypeId => item.Context.Set<LandmarkObjectDocumentType>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => s.Name)
                    .FirstOrDefault(),
                _ => string.Empty,
            };
        }
    }
}
