/*
 * Turns pending inserts and updates of missions into MissionHistory rows, one for each changed
 * field. SaveEntityHistory picks the Added and Modified entries, and GetItemChanges compares each
 * entry's current values with the row read back from the database. CreateMissionHistoryDifference
 * packs each difference into a DTO, and Add queues a MissionHistory on the same DbContext. Nothing
 * is saved here: the new rows are only tracked, and they reach the database when the caller next
 * saves the context.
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
    public class MissionHistoryProvider : ILogEntityHistoryProvider
    {
        public LoggableHistoryEntityEnum LoggableHistoryEntity => LoggableHistoryEntityEnum.Mission;

        public async Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId)
        {
            var newAndModifiedEntries = entityEntries.Where(e =>
            e.State == EntityState.Added || e.State == EntityState.Modified).ToList();

            // If the batch already holds MissionHistory rows, the whole batch is skipped, so
            // saving history rows does not produce more history.
            if (newAndModifiedEntries.Any(e => e.Entity is MissionHistory))
            {
                return;
            }

            foreach (var item in newAndModifiedEntries)
            {
                var itemsChanges = this.GetItemChanges(item);
                foreach (var missionHistoryDifferencesDto in itemsChanges)
                {
                    await this.Add(item.Entity as Mission, dbContext, userId, missionHistoryDifferencesDto, siteId, currentRoleId);
                }
            }
        }

        private List<MissionHistoryDifferencesDto> GetItemChanges(EntityEntry item)
        {
            var list = new List<MissionHistoryDifferencesDto>();
            // GetDatabaseValues queries the database for this entry. An Added entity has no stored
            // row yet, so this yields null and every mapped property with a non-null current value
            // counts as changed.
            var databaseValues = item.GetDatabaseValues();
            var historySavableEntity = item.Entity as IHistorySavable;
            string info = historySavableEntity?.HistoryInformation;
            var dateModified = historySavableEntity.DateModified;

            foreach (var property in item.CurrentValues.Properties)
            {
                var after = item.CurrentValues[property.Name]?.ToString();
                var before = databaseValues?[property.Name]?.ToString();

                // Values are compared as strings, and only properties whose names match a
                // MissionFieldEnum member exactly (case-sensitive) are recorded. For example, a
                // matching int property going from 3 to 5 gives OldValue "3" and Value "5".
                if (before != after && Enum.TryParse(property.Name, false, out MissionFieldEnum enumValue))
                {
                    list.Add(this.CreateMissionHistoryDifference(info, before, after, enumValue, dateModified));
                }
            }

            if (historySavableEntity != null)
            {
                // The information text serves this one pass and is then cleared on the entity, so
                // a later save does not attach it again unless it is set anew.
                historySavableEntity.HistoryInformation = string.Empty;
            }

            return list;
        }

        private MissionHistoryDifferencesDto CreateMissionHistoryDifference(string info, string valueBefore, string valueAfter, MissionFieldEnum enumValue, DateTime dateModified)
        {
            return new MissionHistoryDifferencesDto
            {
                MissionField = enumValue,
                Value = valueAfter,
                OldValue = valueBefore,
                Information = info,
                DateModified = dateModified
            };
        }
        /// <summary>
        /// OldValueId and ValueId come from the DTO, but CreateMissionHistoryDifference never sets
        /// them, so they hold the DTO's defaults.
        /// </summary>
        private async Task Add(Mission mission, DbContext dbContext, Guid userId, MissionHistoryDifferencesDto missionHistoryDifferencesDto, Guid siteId, Guid? currentRoleId)
        {
            var missionHistory = new MissionHistory
            {
                Mission = mission,
                UserId = userId,
                SiteId = siteId,
                OldValue = missionHistoryDifferencesDto.OldValue,
                OldValueId = missionHistoryDifferencesDto.OldValueValueId,
                Value = missionHistoryDifferencesDto.Value,
                MissionField = missionHistoryDifferencesDto.MissionField,
                ValueId = missionHistoryDifferencesDto.ValueId,
                DateModified = missionHistoryDifferencesDto.DateModified,
                Information = missionHistoryDifferencesDto.Information
            };

            missionHistory.RoleId = currentRoleId;
            await dbContext.Set<MissionHistory>().AddAsync(missionHistory);
        }
    }
}
