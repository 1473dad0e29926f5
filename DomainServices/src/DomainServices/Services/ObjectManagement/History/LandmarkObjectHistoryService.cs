/*
 * Reads landmark object change history from the repository and shapes it into a nested,
 * newest-first report, along with the option lists used to filter it. GetHistory calls
 * GetHistoryList, which applies FilterHistory to the repository query and projects rows to DTOs in
 * the database before loading them. Grouping, enrichment through the history item service and
 * sorting then happen in memory. GetSectionList flattens the field enums of twelve history entity
 * types into section entries. Its output offers the section filters and also turns selected
 * section names back into field and type pairs when filtering.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainModel.Helpers;
using Common;
using Common.Enums;
using DomainServices.Contracts.ObjectManagement.History;
using DomainServices.Dto.ObjectManagement.History;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.ObjectManagement.History;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.ObjectManagement.History
{
  public class LandmarkObjectHistoryService : ILandmarkObjectHistoryService
  {
    private readonly IRepository<LandmarkObjectHistory> landmarkObjectHistoryRepository;
    private readonly ILandmarkObjectHistoryItemService landmarkObjectHistoryItemService;
    private readonly ILocalizationProvider localizationProvider;
    /// <summary>
    /// Drops change items whose field value is 9 when their type is RescueWard or Rescue. It runs
    /// on built contracts rather than rows, and each access returns a new delegate.
    /// </summary>
    private Func<LandmarkObjectHistoryContract, bool> FilterExpression => x =>
      !(x.LandmarkObjectType == LoggableHistoryEntityEnum.RescueWard && x.LandmarkObjectField == 9) &&
      !(x.LandmarkObjectType == LoggableHistoryEntityEnum.Rescue && x.LandmarkObjectField == 9);

    public LandmarkObjectHistoryService(IRepository<LandmarkObjectHistory> landmarkObjectHistoryRepository, ILandmarkObjectHistoryItemService landmarkObjectHistoryItemService, ILocalizationProvider localizationProvider)
    {
      this.landmarkObjectHistoryRepository = landmarkObjectHistoryRepository;
      this.landmarkObjectHistoryItemService = landmarkObjectHistoryItemService;
      this.localizationProvider = localizationProvider;
    }

    public async Task<List<LandmarkObjectHistoryResultContract>> GetHistory(LandmarkObjectHistorySearchContract searchContract)
    {
      // Loads every matching row at once, and all later work in this method runs in memory on this
      // list.
      var historyList = await GetHistoryList(searchContract);

      // Groups rows by landmark object and then by entity type, so three rows of one object, two
      // Basic and one Hazard, give one result with two Items. The object label joins the first
      // row's file number and name with a space, and each group's date is its latest DateModified.
      // Each row is enriched through the item service, which gets the whole loaded list so it can
      // consult rows beyond the group. FilterExpression and CheckCanRender drop items only after
      // they are built, so a type group can remain with an empty item list.
      var dtos = historyList
        .GroupBy(x => x.LandmarkObjectId)
        .Select(landmarkObject => new LandmarkObjectHistoryResultContract
        {
          LandmarkObjectId = landmarkObject.Key,
          LandmarkObjectName = landmarkObject.Select(s => s.LandmarkObjectNumber + " " + s.LandmarkObjectName).FirstOrDefault(),
          LandmarkDate = landmarkObject.OrderByDescending(s => s.DateModified).Select(s => s.DateModified).FirstOrDefault(),
          Items = landmarkObject
          .GroupBy(landmarkObjectItem => landmarkObjectItem.LandmarkObjectType)
          .Select(landmarkObjectChangesGroup => new LandmarkObjectHistoryResultItemContract
          {
            LandmarkObjectType = new EnumContract<LoggableHistoryEntityEnum>(landmarkObjectChangesGroup.Key),
            LandmarkDate = landmarkObjectChangesGroup.OrderByDescending(s => s.DateModified).Select(s => s.DateModified).FirstOrDefault(),
            LandmarkObjectTypeItems = landmarkObjectChangesGroup
              .Select(landmarkObjectChangeItem => new LandmarkObjectHistoryContract
              {
                Id = landmarkObjectChangeItem.Id,
                LandmarkObjectField = landmarkObjectChangeItem.LandmarkObjectField,
                LandmarkObjectType = landmarkObjectChangeItem.LandmarkObjectType,
                LandmarkObjectFieldName = landmarkObjectHistoryItemService.GetLandmarkObjectFieldName(landmarkObjectChangeItem.LandmarkObjectField, landmarkObjectChangeItem.LandmarkObjectType),
                ShouldTranslate = landmarkObjectHistoryItemService.CheckIfShouldTranslate(landmarkObjectChangeItem.ValueIdAfter, landmarkObjectChangeItem.LandmarkObjectType, landmarkObjectChangeItem.LandmarkObjectField),
                AdditionalInformation = landmarkObjectHistoryItemService.GetAdditionalInformation(landmarkObjectChangeItem.DateCreated, landmarkObjectChangeItem.LandmarkObjectType, landmarkObjectChangeItem.LandmarkObjectField, historyList),
                LabelPrefix = landmarkObjectHistoryItemService.GetLabelPrefix(landmarkObjectChangeItem.DateCreated, landmarkObjectChangeItem.LandmarkObjectType, landmarkObjectChangeItem.LandmarkObjectField, historyList),
                DateCreated = landmarkObjectChangeItem.DateCreated,
                DateModified = landmarkObjectChangeItem.DateModified,
                UserName = landmarkObjectChangeItem.UserName,
                ValueAfter = landmarkObjectChangeItem.ValueAfter,
                ValueBefore = landmarkObjectChangeItem.ValueBefore,
                ValueIdAfter = landmarkObjectChangeItem.ValueIdAfter,
                ValueIdBefore = landmarkObjectChangeItem.ValueIdBefore,
                SymbolIdAfter = landmarkObjectHistoryItemService.GetSymbolId(landmarkObjectChangeItem.LandmarkObjectType, landmarkObjectChangeItem.LandmarkObjectField, landmarkObjectChangeItem.ValueIdAfter),
                SymbolIdBefore = landmarkObjectHistoryItemService.GetSymbolId(landmarkObjectChangeItem.LandmarkObjectType, landmarkObjectChangeItem.LandmarkObjectField, landmarkObjectChangeItem.ValueIdBefore),
                RescueWardDataBefore = landmarkObjectHistoryItemService.GetRescueWardData(landmarkObjectChangeItem, historyList, true),
                RescueWardDataAfter = landmarkObjectHistoryItemService.GetRescueWardData(landmarkObjectChangeItem, historyList, false),
                RescueTemporaryDataBefore = landmarkObjectHistoryItemService.GetRescueTemporaryData(landmarkObjectChangeItem, historyList, true),
                RescueTemporaryDataAfter = landmarkObjectHistoryItemService.GetRescueTemporaryData(landmarkObjectChangeItem, historyList, false),
                RescueDataBefore = landmarkObjectHistoryItemService.GetRescueData(landmarkObjectChangeItem, historyList, true),
                RescueDataAfter = landmarkObjectHistoryItemService.GetRescueData(landmarkObjectChangeItem, historyList, false),
                RenderType = landmarkObjectChangeItem.RenderType
              })
              .Where(FilterExpression)
              .Where(landmarkObjectChangeItem => landmarkObjectHistoryItemService.CheckCanRender(landmarkObjectChangeItem, landmarkObjectChangesGroup.ToList()))
              .OrderByDescending(landmarkObjectChangeItem => landmarkObjectChangeItem.DateModified)
              .ThenBy(landmarkObjectChangeItem => landmarkObjectChangeItem.LabelPrefix)
              .ToList(),
          })
          .OrderByDescending(landmarkObjectChangesGroup => landmarkObjectChangesGroup.LandmarkDate)
          .ToList(),
        })
        .OrderByDescending(landmarkObject => landmarkObject.LandmarkDate)
        .ToList();

      // Objects come back ordered by their latest change, newest first, and type groups within
      // them the same way. Items are sorted by DateModified descending, with LabelPrefix ascending
      // breaking ties.
      return dtos;
    }

    /// <summary>
    /// Builds the three option lists that history can be filtered by: entity type tabs, field
    /// sections and creators.
    /// </summary>
    public async Task<LandmarkObjectHistoryFiltersContract> GetHistoryFilters()
    {
      // Sections are deduplicated by translated text, so when fields of different entity types
      // share a label, only the first entry in GetSectionList order is offered.
      var result = new LandmarkObjectHistoryFiltersContract
      {
        Tabs = EnumHelper.GetVisibleEnumContractList<LoggableHistoryEntityEnum>(),
        Sections = GetSectionList().DistinctBy(x => x.TranslationValue).ToList(),
      };

      // Creators are the distinct user names across all history rows, independent of any search,
      // fetched in one database query.
      result.Creators = await landmarkObjectHistoryRepository.GetAll().Select(s => s.User.Name).Distinct().ToListAsync();

      return result;
    }

    /// <summary>
    /// Concatenates the visible field entries of each history entity type into one flat list. Each
    /// entry keeps the entity type it came from, because FilterHistory matches the field value
    /// together with its type.
    /// </summary>
    private List<LandmarkObjectHistorySectionContract> GetSectionList()
    {
      var result = new List<List<LandmarkObjectHistorySectionContract>>
      {
        GetLandmarkObjectHistorySectionContract<LandmarkObjectFieldEnum>(LoggableHistoryEntityEnum.Basic),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectFireDepartmentFieldEnum>(LoggableHistoryEntityEnum.FireDepartment),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectHazardFieldEnum>(LoggableHistoryEntityEnum.Hazard),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectRescueFieldEnum>(LoggableHistoryEntityEnum.Rescue),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectPreventiveFPFieldEnum>(LoggableHistoryEntityEnum.PreventiveFP),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectPreventiveFPDistributorFieldEnum>(LoggableHistoryEntityEnum.PreventiveFPDistributor),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectContactFieldEnum>(LoggableHistoryEntityEnum.Contact),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectContactEntryFieldEnum>(LoggableHistoryEntityEnum.ContactEntry),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectFireDepartmentOtherItemFieldEnum>(LoggableHistoryEntityEnum.FireDepartmentOtherItem),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectHazardInnerItemFieldEnum>(LoggableHistoryEntityEnum.HazardInnerItem),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectRescueWardFieldEnum>(LoggableHistoryEntityEnum.RescueWard),
        GetLandmarkObjectHistorySectionContract<LandmarkObjectManagerTaskFieldEnum>(LoggableHistoryEntityEnum.ManagerTask)
      }.SelectMany(section => section).ToList();

      return result;
    }

    /// <summary>
    /// Turns each visible member of enum T into a section entry tagged with the given entity type.
    /// Value and Name both hold the member name, IntValue holds its numeric value, and
    /// TranslationValue holds the text the localization provider returns for its key.
    /// </summary>
    private List<LandmarkObjectHistorySectionContract> GetLandmarkObjectHistorySectionContract<T>(LoggableHistoryEntityEnum loggableHistoryEntity)
    where T : struct, Enum
    {
      var result = EnumHelper.GetVisibleEnumContractList<T>()
      .Select(s =>
        new LandmarkObjectHistorySectionContract
        {
          LoggableHistoryEntity = loggableHistoryEntity,
          TranslationKey = s.TranslationKey,
          TranslationValue = localizationProvider.GetLocalizedValue(s.TranslationKey),
          Value = s.Value.ToString(),
          Name = s.Value.ToString(),
          IntValue = Convert.ToInt32(s.Value),
        })
        .ToList();

      return result;
    }

    /// <summary>
    /// Projects straight to DTOs inside the query, so object name, file number and user name are
    /// read through navigation properties in the same database call before the list is loaded.
    /// </summary>
    private async Task<List<LandmarkObjectHistoryDto>> GetHistoryList(LandmarkObjectHistorySearchContract searchContract)
    {
      var query = landmarkObjectHistoryRepository.GetAll();
      query = FilterHistory(searchContract, query);

      var list = await query.Select(historyListItem => new LandmarkObjectHistoryDto
      {
        Id = historyListItem.Id,
        LandmarkObjectId = historyListItem.LandmarkObjectId,
        LandmarkObjectName = historyListItem.LandmarkObject.Name,
        LandmarkObjectNumber = historyListItem.LandmarkObject.OperatingFileNumber,
        LandmarkObjectField = historyListItem.LandmarkObjectField,
        LandmarkObjectType = historyListItem.LandmarkObjectType,
        DateCreated = historyListItem.DateCreated,
        DateModified = historyListItem.DateModified,
        ValueAfter = historyListItem.ValueAfter,
        ValueBefore = historyListItem.ValueBefore,
        ValueIdAfter = historyListItem.ValueIdAfter,
        ValueIdBefore = historyListItem.ValueIdBefore,
        RenderType = historyListItem.RenderType,
        UserName = historyListItem.User.Name,
      }).ToListAsync();

      return list;
    }

    /// <summary>
    /// Narrows the query once for each supplied criterion, and the criteria combine with AND. Null
    /// or empty lists are skipped instead of matching nothing.
    /// </summary>
    private IQueryable<LandmarkObjectHistory> FilterHistory(LandmarkObjectHistorySearchContract searchContract, IQueryable<LandmarkObjectHistory> query)
    {
      // An Id restricts history to a single landmark object.
      if (searchContract.Id.HasValue)
      {
        query = query
          .Where(historyListItem => historyListItem.LandmarkObjectId == searchContract.Id.Value);
      }

      // Without Filters, only the Id restriction applies.
      if (searchContract.Filters != null)
      {
        if (searchContract.Filters.DateFrom.HasValue)
        {
          // Truncating to the date includes the whole start day, whatever time was sent.
          query = query.Where(s => s.DateCreated >= searchContract.Filters.DateFrom.Value.Date);
        }

        if (searchContract.Filters.DateTo.HasValue)
        {
          // Moves the bound to midnight after the given day so changes at any time that day are
          // included; a DateTo at 15:30 becomes midnight at the start of the next day.
          var endDate = searchContract.Filters.DateTo.Value.Date.AddDays(1);
          query = query.Where(s => s.DateCreated <= endDate);
        }

        if (searchContract.Filters.Tabs?.Any() == true)
        {
          // Tabs select whole entity types, compared against each row's LandmarkObjectType.
          query = query.Where(s => searchContract.Filters.Tabs.Contains(s.LandmarkObjectType));
        }

        if (searchContract.Filters.Creators?.Any() == true)
        {
          // Creators are matched by user name, the same values GetHistoryFilters offers.
          query = query.Where(s => searchContract.Filters.Creators.Contains(s.User.Name));
        }

        if (searchContract.Filters.Sections?.Any() == true)
        {
          // Starts from false and ORs in one condition per selected section, so a row passes when
          // it matches any selected field and type pair. If no selected name matches a section,
          // the predicate stays false and no rows pass.
          var predicate = PredicateBuilder.False<LandmarkObjectHistory>();

          // Names are matched against the full, undeduplicated section list, so a member name
          // shared by several field enums selects that field in each of their entity types.
          foreach (var subSection in GetSectionList().Where(s => searchContract.Filters.Sections.Contains(s.Name)))
          {
            // Both field and type are compared, since a field number is only read against the enum
            // of its own entity type.
            predicate = predicate.Or(p => p.LandmarkObjectField == subSection.IntValue && p.LandmarkObjectType == subSection.LoggableHistoryEntity);
          }

          query = query.Where(predicate);
        }
      }

      return query;
    }
  }
}
