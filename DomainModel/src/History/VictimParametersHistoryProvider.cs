/*
 * Records field-level history for modified victim parameters. SaveEntityHistory keeps only
 * Modified entries and compares each property's current value with the row read back from the
 * database. For every differing property whose name matches a VictimFieldEnum member, it adds one
 * VictimHistory record to the same context. The records are only staged, and they reach the
 * database when the caller saves.
 */
using Common.Entities.Interfaces;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.History.Differences;
using DomainModel.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace History
{
    public class VictimParametersHistoryProvider : ILogEntityHistoryProvider
    {
        public Common.Enums.LoggableHistoryEntityEnum LoggableHistoryEntity => Common.Enums.LoggableHistoryEntityEnum.VictimParameters;

        private List<VictimHistoryDifferencesDto> GetItemChanges(EntityEntry item)
        {
            var result = new List<VictimHistoryDifferencesDto>();

            // GetDatabaseValues queries the stored row and returns null when the row no longer
            // exists, which makes every old value null.
            var databaseValues = item.GetDatabaseValues();
            var historySavableEntity = item.Entity as IHistorySavable;
            var info = historySavableEntity?.HistoryInformation;
            var date = historySavableEntity.DateModified;
            foreach (var prop in item.CurrentValues.Properties)
            {
                // Values are compared as strings, so a Pulse change from 80 to 95 compares "80"
                // with "95"; null on one side differs from any non-null value.
                var nValue = item.CurrentValues[prop.Name]?.ToString();
                var oValue = databaseValues?[prop.Name]?.ToString();

                if (oValue != nValue)
                {
                    // Only properties whose names parse as VictimFieldEnum members are logged; any
                    // other changed column is ignored.
                    if (Enum.TryParse(prop.Name, out VictimFieldEnum enumValue))
                    {
                        result.Add(CreateVictimHistoryDifference(info, oValue, nValue, enumValue, date));
                    }
                }
            }

            // The note is cleared after use, so it attaches only to this save's records; because
            // the property is not mapped, this does not mark the entity modified.
            if (historySavableEntity != null)
                historySavableEntity.HistoryInformation = string.Empty;

            return result;
        }

        private VictimHistoryDifferencesDto CreateVictimHistoryDifference(string info, string valueBefore, string valueAfter, VictimFieldEnum enumValue, DateTime dateModified)
        {
            return new VictimHistoryDifferencesDto()
            {
                VictimField = enumValue,
                Value = valueAfter,
                OldValue = valueBefore,
                Information = info,
                DateModified = dateModified
            };
        }

        public async Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId)
        {
            List<EntityEntry> newAndModifiedEntries = entityEntries
                .Where(e => e.State == EntityState.Modified)
                .ToList();

            // If the batch already contains a modified VictimHistory, no history is written for
            // any entry in it.
            if (newAndModifiedEntries.Any(e => e.Entity is VictimHistory))
            {
                return;
            }

            foreach (EntityEntry item in newAndModifiedEntries)
            {
                List<VictimHistoryDifferencesDto> itemsChanges = GetItemChanges(item);

                foreach (var dto in itemsChanges)
                {
                    await Add((item.Entity as Entitites.VictimParameters), dbContext, userId, dto, siteId, currentRoleId);
                }
            }
        }
        private async Task Add(Entitites.VictimParameters victimParameters, DbContext dbContext, Guid userId, VictimHistoryDifferencesDto victimHistoryDifferencesDto, Guid siteId, Guid? currentRoleId)
        {
            // The victim is looked up through its Parameters navigation once per difference, and
            // it is null when no victim references these parameters.
            var victimHistory = new VictimHistory
            {
                OldValue = victimHistoryDifferencesDto.OldValue,
                OldValueId = victimHistoryDifferencesDto.OldValueValueId,
                Information = victimHistoryDifferencesDto.Information,
                DateModified = victimHistoryDifferencesDto.DateModified,
                RoleId = currentRoleId,
                Victim = dbContext.Set<Victim>().FirstOrDefault(v => v.Parameters == victimParameters),
                UserId = userId,
                SiteId = siteId,
                Value = victimHistoryDifferencesDto.Value,
                VictimField = victimHistoryDifferencesDto.VictimField,
                ValueId = victimHistoryDifferencesDto.ValueId
            };

            // AddAsync only starts tracking the record; nothing is saved here.
            await dbContext.Set<VictimHistory>().AddAsync(victimHistory);
        }
    }
}
