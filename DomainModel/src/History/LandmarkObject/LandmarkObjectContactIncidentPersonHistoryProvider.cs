/*
 * Records field-level history for LandmarkObjectContactIncidentPerson entities under the
 * ContactIncidentPerson history type. Each change is filed under a landmark object reached through
 * one of two parent links.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// History provider object for LandmarkObjectContactIncidentPerson.
    /// </summary>
    public class LandmarkObjectContactIncidentPersonHistoryProvider : LandmarkObjectBaseProvider<LandmarkObjectContactIncidentPerson, LandmarkObjectContactIncidentPersonFieldEnum>
    {
        /// <inheritdoc />
        public override LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.ContactIncidentPerson;

        /// <inheritdoc />
        protected override Guid GetLandmarkObjectId(EntityEntry item)
        {
            var entity = item.Entity as LandmarkObjectContactIncidentPerson;
            // The preventive FP parent is used when it is set, and the contact parent otherwise.
            // If neither navigation is loaded, the change is logged against Guid.Empty.
            return entity.LandmarkObjectPreventiveFP?.LandmarkObjectId ?? entity.LandmarkObjectContact?.LandmarkObjectId ?? Guid.Empty;
        }

        /// <inheritdoc />
        protected override string GetReferenceValue(EntityEntry item, string value, LandmarkObjectContactIncidentPersonFieldEnum enumValue)
        {
            // Turns a contact id into display text. A Department contact shows its Name, and any
            // other contact shows its first and last name joined by a space: FirstName "A" and
            // LastName "B" give "A B". Other fields yield null.
            return enumValue switch
            {
                LandmarkObjectContactIncidentPersonFieldEnum.LandmarkObjectContactId => item.Context.Set<LandmarkObjectContact>()
                    .Where(s => s.Id == GuidHelper.TryParseGuid(value))
                    .Select(s => s.ContactType == LandmarkObjectContactTypeEnum.Department ? s.Name : s.FirstName + " " + s.LastName)
                    .FirstOrDefault(),
                _ => null,
            };
        }
    }
}
