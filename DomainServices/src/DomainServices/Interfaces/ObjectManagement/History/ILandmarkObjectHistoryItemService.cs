/*
 * Contract for helpers that turn landmark object history rows into displayable items: resolving
 * field names from an entity type and a numeric field code, deciding whether a value is translated
 * or rendered, building labels and extra text from the surrounding history list, and rebuilding
 * rescue, temporary rescue and rescue ward snapshots.
 */
using DomainServices.Contracts.ObjectManagement.History;
using DomainServices.Dto.ObjectManagement.History;
using Common.Enums;

namespace DomainServices.Interfaces.ObjectManagement.History;

public interface ILandmarkObjectHistoryItemService
{
    /// <summary>
    /// Fields are passed as a plain int together with a LoggableHistoryEntityEnum, so the pair
    /// identifies a field rather than the int alone.
    /// </summary>
    bool CheckIfShouldTranslate(Guid? valueIdAfter, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField);
    string GetLandmarkObjectFieldName(int landmarkObjectField, LoggableHistoryEntityEnum landmarkObjectType);
    bool CheckCanRender(LandmarkObjectHistoryContract landmarkObjectHistoryContract, List<LandmarkObjectHistoryDto> LandmarkObjectHistoryDtos);
    /// <summary>
    /// Both this and GetLabelPrefix take the entry's creation time and the whole history list, so
    /// callers pass the full list and not only the single item.
    /// </summary>
    string GetAdditionalInformation(DateTime dateCreated, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField, List<LandmarkObjectHistoryDto> historyList);
    string GetLabelPrefix(DateTime dateCreated, LoggableHistoryEntityEnum landmarkObjectType, int landmarkObjectField, List<LandmarkObjectHistoryDto> historyList);
    Guid? GetSymbolId(LoggableHistoryEntityEnum landmarkObjectTypeEnum, int landmarkObjectField, Guid? symbolId);
    /// <summary>
    /// The three rescue methods share one shape: the item, the full history list and a before flag
    /// choosing which side of the change is built.
    /// </summary>
    LandmarkObjectRescueDto GetRescueData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before);
    LandmarkObjectRescueTemporaryDto GetRescueTemporaryData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before);
    LandmarkObjectRescueWardDto GetRescueWardData(LandmarkObjectHistoryDto historyItem, IList<LandmarkObjectHistoryDto> historyList, bool before);
}
