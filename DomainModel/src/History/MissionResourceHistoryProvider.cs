/*
 * Records field-level MissionResourceHistory rows for pending inserts and updates of mission
 * resources, following the same path as the mission provider. SaveEntityHistory filters the
 * entries, and GetItemChanges diffs each one against its stored row.
 * CreateMissionResourceHistoryDifference builds the DTO, and Add queues the history entity on the
 * caller's DbContext. Unlike the mission provider, it formats numbers and other formattable values
 * with German culture before comparing them, and only entities implementing IHistorySavable yield
 * any changes.
 */
using Common.Entities.Interfaces;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.History.Differences;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Globalization;

namespace DomainModel.History
{
    public class MissionResourceHistoryProvider : ILogEntityHistoryProvider
    {
        public LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.MissionResource;

        public async Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId)
        {
            var newAndModifiedEntries = entityEntries.Where(e =>
            e.State == EntityState.Added || e.State == EntityState.Modified).ToList();

            // Any MissionResourceHistory entry in the batch means history rows are being saved, so
            // no further history is produced for that batch.
            if (newAndModifiedEntries.Any(e => e.Entity is MissionResourceHistory))
            {
                return;
            }

            foreach (var item in newAndModifiedEntries)
            {
                var itemsChanges = this.GetItemChanges(item);
                foreach (var missionResourceHistoryDifferencesDto in itemsChanges)
                {
                    await this.Add(item.Entity as MissionResource, dbContext, userId, missionResourceHistoryDifferencesDto, siteId, currentRoleId);
                }
            }
        }

        private List<MissionResourceHistoryDifferencesDto> GetItemChanges(EntityEntry item)
        {
            var list = new List<MissionResourceHistoryDifferencesDto>();
            // For Added entries there is no stored row, so databaseValues is null and before stays
            // null for every property.
            var databaseValues = item.GetDatabaseValues();
            var historySavableEntity = item.Entity as IHistorySavable;
            string info = historySavableEntity?.HistoryInformation;
            // Entries whose entity does not implement IHistorySavable return an empty list, so
            // they never get history rows.
            if (historySavableEntity != null)
            {
                var dateModified = historySavableEntity.DateModified;
                foreach (var property in item.CurrentValues.Properties)
                {
                    var germanCulture = new CultureInfo("de-DE");
                    // Both sides go through the same de-DE formatting, so the text is compared
                    // consistently; for example, a double 1234.5 becomes "1234,5". Values that are
                    // not IFormattable, such as strings, use plain ToString.
                    var after = item.CurrentValues[property.Name] is IFormattable formattableAfter ? formattableAfter.ToString(null, germanCulture) : item.CurrentValues[property.Name]?.ToString();
                    var before = databaseValues?[property.Name] is IFormattable formattableBefore ? formattableBefore.ToString(null, germanCulture) : databaseValues?[property.Name]?.ToString();
                    // Only properties named exactly like a MissionResourceFieldEnum member are
                    // recorded, and only when their formatted text differs.
                    if (before != after && Enum.TryParse(property.Name, false, out MissionResourceFieldEnum enumValue))
                    {
                        list.Add(this.CreateMissionResourceHistoryDifference(info, before, after, enumValue, dateModified));
                    }
                }

                // Clears the information text once it has been copied into the DTOs, so it is tied
                // to this save only.
                historySavableEntity.HistoryInformation = string.Empty;
            }

            return list;
        }

        private MissionResourceHistoryDifferencesDto CreateMissionResourceHistoryDifference(string info, string valueBefore, string valueAfter, MissionResourceFieldEnum enumValue, DateTime dateModified)
        {
            return new MissionResourceHistoryDifferencesDto
            {
                MissionResourceField = enumValue,
                Value = valueAfter,
                OldValue = valueBefore,
                Information = info,
                DateModified = dateModified
            };
        }

        private async Task Add(MissionResource missionResource, DbContext dbContext, Guid userId, MissionResourceHistoryDifferencesDto missionResourceHistoryDifferencesDto, Guid siteId, Guid? currentRoleId)
        {
            var missionResourceHistory = new MissionResourceHistory
            {
                MissionResource = missionResource,
                UserId = userId,
                SiteId = siteId,
                OldValue = missionResourceHistoryDifferencesDto.OldValue,
                OldValueId = missionResourceHistoryDifferencesDto.OldValueValueId,
                Value = missionResourceHistoryDifferencesDto.Value,
                MissionResourceField = missionResourceHistoryDifferencesDto.MissionResourceField,
                ValueId = missionResourceHistoryDifferencesDto.ValueId,
                DateModified = missionResourceHistoryDifferencesDto.DateModified,
                Information = missionResourceHistoryDifferencesDto.Information
            };

            missionResourceHistory.RoleId = currentRoleId;
            // AddAsync only starts tracking the new row; the row is written when the caller saves
            // the context.
            await dbContext.Set<MissionResourceHistory>().AddAsync(missionResourceHistory);
        }
    }
}
