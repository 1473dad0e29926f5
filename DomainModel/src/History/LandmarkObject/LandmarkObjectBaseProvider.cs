using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.History.Differences;
using DomainModel.Interfaces;
using Framework.DataAccess.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.History.LandmarkObject
{
    /// <summary>
    /// Base provider for landmark object differences.
    /// </summary>
    /// <typeparam name="T">Entity<<typeparamref name="T"/> type.</typeparam>
    /// <typeparam name="E">Entity's type enum.</typeparam>
    public abstract class LandmarkObjectBaseProvider<T, E> : ILogEntityHistoryProvider where T : IEntity
        where E : struct
    {
        /// <summary>
        /// Loggale history entity enum.
        /// </summary>
        public abstract LoggableHistoryEntityEnum LoggableHistoryEntity { get; }

        /// <summary>
        /// Entry point for one save: every tracked entry is offered, and only those whose entity is
        /// T produce history rows for this provider.
        /// </summary>
        public async Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries,
            DbContext dbContext,
            Guid userId,
            Guid siteId,
            Guid? currentRoleId)
        {
            // A batch that already contains history rows is skipped whole, so saving the history
            // itself never records history of its own.
            if (entityEntries.Any(s => s.Entity is LandmarkObjectHistory))
                return;

            // Entries of other types are ignored here and left for the provider of their own type.
            var filteredEntries = entityEntries.Where(e => e.Entity is T);
            foreach (var item in filteredEntries)
            {
                // Awaited one at a time because each entry reads database values through the same
                // context, which cannot run parallel operations.
                await SaveEntityEntryChanges(dbContext, userId, siteId, item);
            }
        }

        /// <summary>
        /// Save differences for single entity.
        /// </summary>
        /// <param name="dbContext">HomeNetDbContext</param>
        /// <param name="userId">User's id.</param>
        /// <param name="item">Working entity.</param>
        private async Task SaveEntityEntryChanges(DbContext dbContext,
            Guid userId,
            Guid siteId,
            EntityEntry item)
        {
            // One history row is added per changed property that has a matching member in E; an
            // entry with no such change adds nothing.
            var itemChanges = GetEntityEntryChanges(item);

            foreach (var itemChange in itemChanges)
            {
                // The landmark object id is resolved per change, so a derived provider that walks
                // a navigation is evaluated once for each row.
                await AddLandmarkObjectHistory(GetLandmarkObjectId(item),
                    dbContext,
                    itemChange,
                    siteId,
                    userId,
                    LoggableHistoryEntity);
            }
        }

        /// <summary>
        /// Add single difference for specific <typeparam name="T">Entity</typeparam> object.
        /// </summary>
        /// <param name="landmarkObjectId">LandmarkObject identifier.</param>
        /// <param name="dbContext">HomeNetDbContext</param>
        /// <param name="itemsChange">LandmarkObject entity differences.</param>
        /// <param name="siteId">Associated site's identifier.</param>
        /// <param name="userId">User's identifer.</param>
        /// <param name="landmarkObjectType"><See cref="LoggableHistoryEntityEnum"/>.</param>
        private async Task AddLandmarkObjectHistory(Guid landmarkObjectId,
            DbContext dbContext,
            LandmarkObjectDifferencesDto itemsChange,
            Guid siteId,
            Guid userId,
            LoggableHistoryEntityEnum landmarkObjectType)
        {
            // Only adds to the context; the rows are written when the caller saves, not here.
            await dbContext.AddAsync(new LandmarkObjectHistory()
            {
                ValueAfter = itemsChange.ValueAfter,
                ValueIdAfter = itemsChange.ValueIdAfter,
                ValueBefore = itemsChange.ValueBefore,
                ValueIdBefore = itemsChange.ValueIdBefore,
                LandmarkObjectField = itemsChange.LandmarkObjectField,
                RenderType = itemsChange.RenderType,
                LandmarkObjectType = landmarkObjectType,
                LandmarkObjectId = landmarkObjectId,
                UserId = userId,
                SiteId = siteId
            });
        }

        /// <summary>
        /// Get landmark object identifier.
        /// </summary>
        /// <param name="item"><see cref="EntityEntry"/></param>
        protected abstract Guid GetLandmarkObjectId(EntityEntry item);

        /// <summary>
        /// Compare EntityEntry entity values.
        /// </summary>
        /// <param name="item"><see cref="EntityEntry"/></param>
        private List<LandmarkObjectDifferencesDto> GetEntityEntryChanges(EntityEntry item)
        {
            var result = new List<LandmarkObjectDifferencesDto>();
            // Queries the store for the current row; it is null for an entity not yet saved, so
            // every property then compares against an empty string.
            var propValues = item.GetDatabaseValues();

            foreach (var prop in item.CurrentValues.Properties)
            {
                // Values are compared as strings, and null and empty both become empty, so a
                // change from null to an empty string is not recorded.
                var currentValue = item.CurrentValues[prop.Name]?.ToString() ?? string.Empty;
                var valueBeforeChange = propValues?[prop.Name]?.ToString() ?? string.Empty;

                // Only properties whose name is a member of E are logged; renaming a property or
                // an enum member silently stops its history.
                if (valueBeforeChange != currentValue && Enum.TryParse(typeof(E), prop.Name, out object? enumValue))
                {
                    // Guid keys are stored both as a readable value from the derived provider and
                    // as parsed ids.
                    if (prop.ClrType == typeof(Guid?) || prop.ClrType == typeof(Guid))
                    {
                        // Derived providers may return null or empty for the readable value, in
                        // which case only the ids carry the change.
                        result.Add(CreateVictimHistoryDifferenceReferenceType(item, valueBeforeChange, currentValue, (E)enumValue, prop.ClrType));
                    }
                    else
                    {
                        result.Add(CreateLandmarkObjectDifferencesDto(valueBeforeChange, currentValue, (E)enumValue, prop.ClrType));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Create single <see cref="LandmarkObjectDifferencesDto"/> when property type is reference type.
        /// </summary>
        /// <param name="item"><see cref="EntityEntry"/></param>
        /// <param name="valueBefore"><see cref="LandmarkObjectDifferencesDto.ValueBefore"/></param>
        /// <param name="valueAfter"><see cref="LandmarkObjectDifferencesDto.ValueAfter"/></param>
        /// <param name="enumValue">LandmarkObject specific enum value.</param>
        /// <param name="type">Working propery type.</param>
        private LandmarkObjectDifferencesDto CreateVictimHistoryDifferenceReferenceType(EntityEntry item,
            string valueBefore,
            string valueAfter,
            E enumValue,
            Type type)
        {
            return new LandmarkObjectDifferencesDto
            {
                ValueBefore = GetReferenceValue(item, valueBefore, enumValue),
                ValueAfter = GetReferenceValue(item, valueAfter, enumValue),
                ValueIdBefore = GuidHelper.TryParseGuid(valueBefore),
                ValueIdAfter = GuidHelper.TryParseGuid(valueAfter),
                LandmarkObjectField = Convert.ToInt32(enumValue),
                RenderType = GetRenderType(type, enumValue),
            };
        }

        /// <summary>
        /// Get reference value.
        /// </summary>
        /// <param name="item"><see cref="EntityEntry"/></param>
        /// <param name="value">Valeu before/after.</param>
        /// <param name="enumValue">ENtity particular enum value. <see cref="LandmarkObjectDifferencesDto.LandmarkObjectField"/></param>
        protected abstract string GetReferenceValue(EntityEntry item, string value, E enumValue);

        /// <summary>
        /// Create single <see cref="LandmarkObjectDifferencesDto"/> when property type is standard.
        /// </summary>
        /// <param name="valueBefore">Value before <see cref="LandmarkObjectDifferencesDto.ValueBefore"/></param>
        /// <param name="valueAfter">Value after <see cref="LandmarkObjectDifferencesDto.ValueAfter"/></param>
        /// <param name="enumValue">LandmarkObject specific enum value.</param>
        /// <param name="type">Working propery type.</param>
        private LandmarkObjectDifferencesDto CreateLandmarkObjectDifferencesDto(string valueBefore,
            string valueAfter,
            E enumValue,
            Type type)
        {
            // The render type is computed once so both values are formatted by the same rule.
            var renderType = GetRenderType(type, enumValue);

            return new LandmarkObjectDifferencesDto
            {
                ValueAfter = GetValue(valueAfter, renderType, type),
                ValueBefore = GetValue(valueBefore, renderType, type),
                LandmarkObjectField = Convert.ToInt32(enumValue),
                RenderType = renderType
            };
        }

        /// <summary>
        /// Get type and enum specific <see cref="HistoryObjectRenderTypeEnum"/> value.
        /// </summary>
        /// <param name="valueType">Propery type.</param>
        /// <param name="enumValue">LandmarkObject specific enum value.</param>
        private HistoryObjectRenderTypeEnum GetRenderType(Type valueType, E enumValue)
        {
            // Checks run in order and the first match wins, so entity and field rules take
            // precedence over the bool and enum fallbacks.
            if (LoggableHistoryEntity == LoggableHistoryEntityEnum.Basic &&
                Convert.ToInt32(enumValue) == (int)LandmarkObjectFieldEnum.LegalStatusOwner)
            {
                return HistoryObjectRenderTypeEnum.SelectList;
            }

            if ((LoggableHistoryEntity == LoggableHistoryEntityEnum.Basic && Convert.ToInt32(enumValue) == (int)LandmarkObjectFieldEnum.Status) ||
                (LoggableHistoryEntity == LoggableHistoryEntityEnum.Contact && Convert.ToInt32(enumValue) == (int)LandmarkObjectContactFieldEnum.ContactStatus))
            {
                return HistoryObjectRenderTypeEnum.ObjectStatus;
            }

            // Every field of this entity renders as a checkbox list, whatever its CLR type.
            if (LoggableHistoryEntity == LoggableHistoryEntityEnum.RescueWard)
            {
                return HistoryObjectRenderTypeEnum.Checkbox;
            }

            // Rescue fields 1 to 4 (the capacity levels) render as a split checkbox list and 5 to 8
            // (the shelter places) as a radio list.
            if (LoggableHistoryEntity == LoggableHistoryEntityEnum.Rescue &&
                new[] { (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeFirstLevel, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeSecondLevel,
                        (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeThirdLevel, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeInvolvedLevel }
                    .Contains(Convert.ToInt32(enumValue)))
            {
                return HistoryObjectRenderTypeEnum.CheckboxListSplit;
            }

            if (LoggableHistoryEntity == LoggableHistoryEntityEnum.Rescue &&
                new[] { (int)LandmarkObjectRescueFieldEnum.Wheelchair, (int)LandmarkObjectRescueFieldEnum.Sitting,
                        (int)LandmarkObjectRescueFieldEnum.Lying, (int)LandmarkObjectRescueFieldEnum.CareLevel }
                    .Contains(Convert.ToInt32(enumValue)))
            {
                return HistoryObjectRenderTypeEnum.RadioButtonList;
            }

            if (valueType == typeof(bool))
            {
                return HistoryObjectRenderTypeEnum.Checkbox;
            }

            // A nullable enum has BaseType ValueType, so it is not matched here and falls to
            // Standard.
            if (valueType.BaseType == typeof(Enum))
            {
                return HistoryObjectRenderTypeEnum.Enum;
            }

            return HistoryObjectRenderTypeEnum.Normal;
        }

        /// <summary>
        /// Get property value.
        /// </summary>
        /// <param name="valueBefore">Value.</param>
        /// <param name="renderType">Render type.</param>
        /// <param name="type">Property type.</param>
        private string GetValue(string valueBefore,
            HistoryObjectRenderTypeEnum renderType,
            Type type)
        {
            // Empty and whitespace values are stored as an empty string without parsing.
            if (!string.IsNullOrWhiteSpace(valueBefore))
            {
                // Enum values arrive as their ToString name and are parsed back to store a
                // translation key; a value that is not a member name makes Enum.Parse throw.
                return renderType == HistoryObjectRenderTypeEnum.Enum ? EnumHelper.GetTranslationKey(Enum.Parse(type, valueBefore)) : valueBefore;
            }

            return string.Empty;
        }
    }
}
