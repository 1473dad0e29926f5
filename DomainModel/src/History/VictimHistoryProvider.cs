/*
 * Records VictimHistory rows for each changed field of updated victims. SaveEntityHistory takes
 * Modified entries only, and GetItemChanges compares current values with a fresh read of the
 * stored row. Fields holding a Guid keep their id and get a display name looked up through
 * GetReferenceValue, while other fields are kept as plain strings. Add then queues each record on
 * the caller's DbContext without saving it.
 */
using Common.Entities.Interfaces;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.History.Differences;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History
{
    public class VictimHistoryProvider : ILogEntityHistoryProvider
    {
        public LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Victim;

        public async Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId)
        {
            // Added entries are excluded, so a newly created victim gets no history rows until it
            // is later modified.
            var newAndModifiedEntries = entityEntries.Where(e => e.State == EntityState.Modified).ToList();

            // A batch that already contains VictimHistory rows is skipped entirely, so saving
            // history does not generate more history.
            if (newAndModifiedEntries.Any(e => e.Entity is VictimHistory))
            {
                return;
            }

            foreach (var item in newAndModifiedEntries)
            {
                var itemsChanges = this.GetItemChanges(item);
                foreach (var victimHistoryDifferencesDto in itemsChanges)
                {
                    await this.Add(item.Entity as Victim, dbContext, userId, victimHistoryDifferencesDto, siteId, currentRoleId);
                }
            }
        }

        private List<VictimHistoryDifferencesDto> GetItemChanges(EntityEntry item)
        {
            var list = new List<VictimHistoryDifferencesDto>();
            var databaseValues = item.GetDatabaseValues();
            foreach (var property in item.CurrentValues.Properties)
            {
                var after = item.CurrentValues[property.Name]?.ToString();
                var before = databaseValues?[property.Name]?.ToString();

                // Only properties named exactly after a VictimFieldEnum member are recorded, and
                // only when their string forms differ.
                if (before != after && Enum.TryParse(property.Name, false, out VictimFieldEnum enumValue))
                {
                    // Guid and Guid? properties are treated as references: the id is kept and a
                    // name is looked up, instead of storing the raw Guid text.
                    if (property.ClrType == typeof(Guid) || property.ClrType == typeof(Guid?))
                    {
                        list.Add(this.CreateVictimHistoryDifferenceReferenceType(item, before, after, enumValue));
                    }
                    else
                    {
                        list.Add(this.CreateVictimHistoryDifference(before, after, enumValue));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Plain fields get only the field, the new text and the old text. DateModified and
        /// Information are not set here, so the history row receives the DTO's defaults for them.
        /// </summary>
        private VictimHistoryDifferencesDto CreateVictimHistoryDifference(string valueBefore, string valueAfter, VictimFieldEnum enumValue)
        {
            return new VictimHistoryDifferencesDto
            {
                VictimField = enumValue,
                Value = valueAfter,
                OldValue = valueBefore
            };
        }

        /// <summary>
        /// Each side is handled on its own. For example, SectorId changing from id A to id B gives
        /// ValueId B with the name of OrganogramArea B, and OldValueValueId A with the name of A. A
        /// side that is null or empty gives null for both id and name.
        /// </summary>
        private VictimHistoryDifferencesDto CreateVictimHistoryDifferenceReferenceType(EntityEntry item, string valueBefore, string valueAfter, VictimFieldEnum enumValue)
        {
            return new VictimHistoryDifferencesDto
            {
                VictimField = enumValue,
                ValueId = !string.IsNullOrEmpty(valueAfter) ? Guid.Parse(valueAfter) : null,
                Value = string.IsNullOrEmpty(valueAfter) ? null : this.GetReferenceValue(item, valueAfter, enumValue),
                OldValueValueId = !string.IsNullOrEmpty(valueBefore) ? Guid.Parse(valueBefore) : null,
                OldValue = string.IsNullOrEmpty(valueBefore) ? null : this.GetReferenceValue(item, valueBefore, enumValue)
            };
        }

        /// <summary>
        /// Runs one query against the entity set matching the field and returns its Name. It
        /// returns null when no row has that id or when the field is not one of the five mapped
        /// here. A changed reference therefore costs up to two queries, and the parameter carries
        /// either the old or the new id.
        /// </summary>
        private string GetReferenceValue(EntityEntry item, string valueAfter, VictimFieldEnum enumValue)
        {
            return enumValue switch
            {
                VictimFieldEnum.SectorId => item.Context.Set<OrganogramArea>().Where(s => s.Id == Guid.Parse(valueAfter)).Select(s => s.Name).FirstOrDefault(),
                VictimFieldEnum.CollectionPointTriageId => item.Context.Set<VictimTriageLocation>().Where(s => s.Id == Guid.Parse(valueAfter)).Select(s => s.Name).FirstOrDefault(),
                VictimFieldEnum.LandmarkObjectId => item.Context.Set<Entitites.LandmarkObject>().Where(s => s.Id == Guid.Parse(valueAfter)).Select(s => s.Name).FirstOrDefault(),
                VictimFieldEnum.DoctorResourceId => item.Context.Set<MissionResource>().Where(s => s.Id == Guid.Parse(valueAfter)).Select(s => s.Name).FirstOrDefault(),
                VictimFieldEnum.TransportResourceId => item.Context.Set<MissionResource>().Where(s => s.Id == Guid.Parse(valueAfter)).Select(s => s.Name).FirstOrDefault(),
                _ => null
            };
        }

        /// <summary>
        /// Builds a VictimHistory linked to the victim through its navigation property and tracks
        /// it with AddAsync; it is written when the caller saves the context.
        /// </summary>
        private async Task Add(Victim victim, DbContext dbContext, Guid userId, VictimHistoryDifferencesDto victimHistoryDifferencesDto, Guid siteId, Guid? currentRoleId)
        {
            var victimHistory = new VictimHistory
            {
                OldValue = victimHistoryDifferencesDto.OldValue,
                OldValueId = victimHistoryDifferencesDto.OldValueValueId,
                DateModified = victimHistoryDifferencesDto.DateModified,
                Information = victimHistoryDifferencesDto.Information,
                RoleId = currentRoleId,
                Victim = victim,
                UserId = userId,
                SiteId = siteId,
                Value = victimHistoryDifferencesDto.Value,
                VictimField = victimHistoryDifferencesDto.VictimField,
                ValueId = victimHistoryDifferencesDto.ValueId
            };

            await dbContext.Set<VictimHistory>().AddAsync(victimHistory);
        }
    }
}
