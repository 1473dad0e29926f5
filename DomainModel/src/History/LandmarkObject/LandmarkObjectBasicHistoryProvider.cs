/*
 * Records field-level history for LandmarkObject entities under the Basic history type. It
 * supplies the base provider with the owning object's id and the display text for Guid-typed
 * fields. Under the Basic type the base provider renders LegalStatusOwner as a select list and
 * Status as an object status.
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
    /// History provider object for LandmarkObjectBasic.
    /// </summary>
    public class LandmarkObjectBasicHistoryProvider : LandmarkObjectBaseProvider<Entitites.LandmarkObject, LandmarkObjectFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Basic;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            // The id is read from the object built from the entry's current values, not from the
            // tracked entity. It becomes the LandmarkObjectId on every history row for this entry.
            var entity = item.CurrentValues.ToObject() as Entitites.LandmarkObject;
            return entity.Id;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectFieldEnum enumValue)
        {
            // Called twice per changed Guid field, once with the before string and once with the
            // after string. Each case finds the referenced row by parsed id and returns its
            // display text; any other field yields null.
            return enumValue switch
            {
                LandmarkObjectFieldEnum.LandmarkObjectTypeId => item.Context.Set<LandmarkObjectType>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => EnumHelper.GetTranslationKey(s.SystemType.GetValueOrDefault()))
                    .FirstOrDefault(),
                LandmarkObjectFieldEnum.DocumentArchiveFileId => item.Context
                    .Set<LandmarkObjectDocument>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => s.Name)
                    .FirstOrDefault(),
                LandmarkObjectFieldEnum.SymbolId => item.Context.Set<Symbol>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => s.SymbolName).FirstOrDefault(),
                _ => null,
            };
        }
    }
}
