/*
 * Builds display data for landmark object history entries from a flat list of history DTOs and
 * holds no state of its own. A numeric field code is read against a different field enum for each
 * history entity type, which gives translation keys and decides symbol and translation handling.
 * The rescue methods rebuild a snapshot at one change: they keep entries of the same entity type
 * up to the item's DateModified and take the last value of each field, and the before flag
 * switches to ValueBefore. CheckCanRender keeps one rescue row for each group of entries that
 * share a timestamp.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Enums;
using DomainServices.Dto.ObjectManagement.History;
using DomainServices.Interfaces.ObjectManagement.History;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectHistoryItemService : ILandmarkObjectHistoryItemService
    {
        /// <summary>
        /// Passes symbolId through only for a Basic entry whose field code is SymbolId. Every other
        /// type or field gives null.
        /// </summary>
        public Guid? GetSymbolId(LoggableHistoryEntityEnum landmarkObjectTypeEnum, int landmarkObjectField, Guid? symbolId)
            => landmarkObjectTypeEnum == LoggableHistoryEntityEnum.Basic && (LandmarkObjectFieldEnum)landmarkObjectField == LandmarkObjectFieldEnum.SymbolId ? symbolId : null;

        /// <summary>
        /// The same int means a different field depending on the entity type, so the type picks the
        /// enum the code is cast to before the translation key is looked up. Any type not listed
        /// throws NotImplementedException.
        /// </summary>
        public string GetLandmarkObjectFieldName(int landmarkObjectField, LoggableHistoryEntityEnum landmarkObjectType)
            => landmarkObjectType switch
            {
                LoggableHistoryEntityEnum.Basic => EnumHelper.GetTranslationKey((LandmarkObjectFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.Contact => EnumHelper.GetTranslationKey((LandmarkObjectContactFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.ContactEntry => EnumHelper.GetTranslationKey((LandmarkObjectContactEntryFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.FireDepartment => EnumHelper.GetTranslationKey((LandmarkObjectFireDepartmentFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.PreventiveFP => EnumHelper.GetTranslationKey((LandmarkObjectPreventiveFPFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.PreventiveFPDistributor => EnumHelper.GetTranslationKey((LandmarkObjectPreventiveFPDistributorFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.Rescue => EnumHelper.GetTranslationKey((LandmarkObjectRescueFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.Hazard => EnumHelper.GetTranslationKey((LandmarkObjectHazardFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.Document => EnumHelper.GetTranslationKey((LandmarkObjectDocumentFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.HazardInnerItem => EnumHelper.GetTranslationKey((LandmarkObjectHazardInnerItemFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.RescueWard => EnumHelper.GetTranslationKey((LandmarkObjectRescueWardFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.FireDepartmentOtherItem => EnumHelper.GetTranslationKey((LandmarkObjectFireDepartmentOtherItemFieldEnum)landmarkObjectField),
                LoggableHistoryEntityEnum.ContactIncidentPerson => EnumHelper.GetTranslationKey((LandmarkObjectContactIncidentPersonFieldEnum)landmarkObjectField),
                _ => throw new NotImplementedException(),
            };

        /// <summary>
        /// Returns null unless the item renders as RescueWard.
        /// </summary>
        public LandmarkObjectRescueWardDto? GetRescueWardData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before)
        {
            if (historyItem.RenderType == HistoryObjectRenderTypeEnum.RescueWard)
            {
                // OrderBy is stable, so entries with equal DateModified keep their list order.
                // Entries after the item, or of another entity type, are dropped, and the snapshot
                // reflects the ward as of this change.
                var filteredHistory = historyList
                    .OrderBy(x => x.DateModified)
                    .Where(s => s.DateModified <= historyItem.DateModified && s.LandmarkObjectType == historyItem.LandmarkObjectType);
                // Name stays null when no entry for it exists, and it becomes an empty string in
                // the DTO.
                var name = GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.Name, before);
                // A missing or unparsable value leaves TryParse at its default, 0 for the ints and
                // false for the flags below. Example: a capacity logged only as "12" at an earlier
                // change still gives 12, because the earlier entry passes the date filter.
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.CapacityFirstLevel, before), out int capacityFirstLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.CapacitySecondLevel, before), out int capacitySecondLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.CapacityThirdLevel, before), out int capacityThirdLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.CapacityInvolvedLevel, before), out int capacityInvolvedLevel);
                _ = bool.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.IsCPU, before), out bool isCpu);
                _ = bool.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.IsER, before), out bool isEr);
                _ = bool.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueWardFieldEnum.IsICU, before), out bool isIcu);
                return new LandmarkObjectRescueWardDto
                {
                    Name = name ?? string.Empty,
                    CapacityFirstLevel = capacityFirstLevel,
                    CapacitySecondLevel = capacitySecondLevel,
                    CapacityThirdLevel = capacityThirdLevel,
                    CapacityInvolvedLevel = capacityInvolvedLevel,
                    IsCPU = isCpu,
                    IsER = isEr,
                    IsICU = isIcu,

                };
            }
            return null;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true for a Basic entry that has
        /// valueIdAfter, or for a ContactEntry entry on the ContactEntryType field whether or not
        /// valueIdAfter has a value.
        /// </summary>
        public bool CheckIfShouldTranslate(Guid? valueIdAfter, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField)
            => valueIdAfter.HasValue && landmarkObjectType == LoggableHistoryEntityEnum.Basic || (landmarkObjectType == LoggableHistoryEntityEnum.ContactEntry && (LandmarkObjectContactEntryFieldEnum)landmarkObjectField == LandmarkObjectContactEntryFieldEnum.ContactEntryType);

        public bool CheckCanRender(Contracts.ObjectManagement.History.LandmarkObjectHistoryContract landmarkObjectHistoryItem, List<LandmarkObjectHistoryDto> LandmarkObjectHistoryDtos)
        {
            // Only the three rescue render types are grouped. Every other entry always renders.
            if (landmarkObjectHistoryItem.RenderType == HistoryObjectRenderTypeEnum.RescueData ||
                    landmarkObjectHistoryItem.RenderType == HistoryObjectRenderTypeEnum.RescueTemporary ||
                    landmarkObjectHistoryItem.RenderType == HistoryObjectRenderTypeEnum.RescueWard)
            {
                // Entries with the same render type and the exact same DateModified form one
                // group. DocumentCreated entries are left out of it.
                var f = LandmarkObjectHistoryDtos
                    .Where(hi => hi.RenderType == landmarkObjectHistoryItem.RenderType && landmarkObjectHistoryItem.DateModified == hi.DateModified && hi.LandmarkObjectField != (int)LandmarkObjectFieldEnum.DocumentCreated)
                    .OrderBy(o => o.DateModified);
                // Only the last Id of the group renders, so a save that logs several rescue fields
                // at once shows as one row. The other entries' data is rebuilt by the Get*Data
                // methods.
                return landmarkObjectHistoryItem.Id == f.Select(s => s.Id).LastOrDefault();
            }
            return true;
        }

        /// <summary>
        /// Works like GetRescueWardData but reads the four temporary capacity fields. It returns
        /// null unless the render type is RescueTemporary.
        /// </summary>
        public LandmarkObjectRescueTemporaryDto? GetRescueTemporaryData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before)
        {
            if (historyItem.RenderType == HistoryObjectRenderTypeEnum.RescueTemporary)
            {
                var filteredHistory = historyList
                    .OrderBy(x => x.DateModified)
                    .Where(s => s.DateModified <= historyItem.DateModified && s.LandmarkObjectType == historyItem.LandmarkObjectType);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeFirstLevel, before), out int capacityFirstLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeSecondLevel, before), out int capacitySecondLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeThirdLevel, before), out int capacityThirdLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.TemporaryCapacityChangeInvolvedLevel, before), out int capacityInvolvedLevel);
                return new LandmarkObjectRescueTemporaryDto
                {
                    TemporaryCapacityChangeFirstLevel = capacityFirstLevel,
                    TemporaryCapacityChangeSecondLevel = capacitySecondLevel,
                    TemporaryCapacityChangeThirdLevel = capacityThirdLevel,
                    temporaryCapacityChangeInvolvedLevel = capacityInvolvedLevel,
                };
            }
            return null;
        }

        /// <summary>
        /// Reads care level and the lying, sitting and wheelchair counts for RescueData items. A
        /// value that doesn't parse leaves careLevel at its enum default and the counts at 0.
        /// </summary>
        public LandmarkObjectRescueDto? GetRescueData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before)
        {
            if (historyItem.RenderType == HistoryObjectRenderTypeEnum.RescueData)
            {
                var filteredHistory = historyList
                    .OrderBy(x => x.DateModified)
                    .Where(s => s.DateModified <= historyItem.DateModified && s.LandmarkObjectType == historyItem.LandmarkObjectType);
                _ = Enum.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.CareLevel, before), out LandmarkObjectRescueCareLevelEnum careLevel);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.Lying, before), out int lying);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.Sitting, before), out int sitting);
                _ = int.TryParse(GetValue(filteredHistory, (int)LandmarkObjectRescueFieldEnum.Wheelchair, before), out int wheelchair);
                return new LandmarkObjectRescueDto
                {
                    CareLevel = careLevel,
                    Lying = lying,
                    Sitting = sitting,
                    Wheelchair = wheelchair
                };
            }
            return null;
        }

        /// <summary>
        /// Applies only to Basic entries on CPX and to Contact entries whose code matches Vysilacka
        /// in the contact entry field enum. Everything else gets an empty string.
        /// </summary>
        public string GetAdditionalInformation(DateTime dateCreated, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField, List<LandmarkObjectHistoryDto> historyList)
        {
            if ((landmarkObjectType == LoggableHistoryEntityEnum.Basic && (LandmarkObjectFieldEnum)landmarkObjectField == LandmarkObjectFieldEnum.CPX) ||
                (landmarkObjectType == LoggableHistoryEntityEnum.Contact && (LandmarkObjectContactEntryFieldEnum)landmarkObjectField == LandmarkObjectContactEntryFieldEnum.Vysilacka))
            {
                // The list is not sorted, and the match uses only the field number of ContactEntry
                // Name, with no type check. The first entry in list order that was created at or
                // before dateCreated wins. When none matches, FirstOrDefault yields null.
                return historyList.Where(s => s.DateCreated <= dateCreated && s.LandmarkObjectField == (int)LandmarkObjectContactEntryFieldEnum.Name).Select(s => s.ValueAfter).FirstOrDefault();
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the contact prefix shown in front of ContactEntry labels from the contact's
        /// values as they stood at dateCreated. Other entity types get an empty string.
        /// </summary>
        public string GetLabelPrefix(DateTime dateCreated, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField, List<LandmarkObjectHistoryDto> historyList)
        {
            if (landmarkObjectType == LoggableHistoryEntityEnum.ContactEntry)
            {
                // Sorting by DateCreated descending makes FirstOrDefault pick the newest
                // ContactType value at or before dateCreated.
                string type = historyList
                     .OrderByDescending(d => d.DateCreated)
                     .Where(s => s.DateCreated <= dateCreated && s.LandmarkObjectType == LoggableHistoryEntityEnum.Contact && s.LandmarkObjectField == (int)LandmarkObjectContactFieldEnum.ContactType)
                     .Select(s => s.ValueAfter).FirstOrDefault();
                // The stored value is compared with the translation key of Person, so the history
                // holds the key rather than the enum name.
                if (type == EnumHelper.GetTranslationKey(LandmarkObjectContactTypeEnum.Person))
                {
                    string countryCode = historyList.OrderByDescending(d => d.DateCreated).Where(s => s.DateCreated <= dateCreated && s.LandmarkObjectType == LoggableHistoryEntityEnum.Contact && s.LandmarkObjectField == (int)LandmarkObjectContactFieldEnum.CountryCode).Select(s => s.ValueAfter).FirstOrDefault();
                    string service = historyList.OrderByDescending(d => d.DateCreated).Where(s => s.DateCreated <= dateCreated && s.LandmarkObjectType == LoggableHistoryEntityEnum.Contact && s.LandmarkObjectField == (int)LandmarkObjectContactFieldEnum.CladService).Select(s => s.ValueAfter).FirstOrDefault();
                    // Null parts concatenate as empty. Example: country code "C" and service "S"
                    // give "C S/ ", and with neither logged the result is " / ".
                    return countryCode + " " + service + "/ ";
                }
                else
                {
                    // Any type other than Person, including no logged type at all, falls through
                    // to the contact number. With no number the result is just "/ ".
                    string number = historyList.OrderByDescending(d => d.DateCreated).Where(s => s.DateCreated <= dateCreated && s.LandmarkObjectType == LoggableHistoryEntityEnum.Contact && s.LandmarkObjectField == (int)LandmarkObjectContactFieldEnum.Number).Select(s => s.ValueAfter).FirstOrDefault();
                    return number + "/ ";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the last matching entry in the order the caller provides, so after the callers'
        /// date sort it is the newest one. When nothing matches the result is null.
        /// </summary>
        private string GetValue(IEnumerable<LandmarkObjectHistoryDto> list, int field, bool beforeValue) => list.Where(s => s.LandmarkObjectField == field).Select(s => beforeValue ? s.ValueBefore : s.ValueAfter).LastOrDefault()!;
    }
}
