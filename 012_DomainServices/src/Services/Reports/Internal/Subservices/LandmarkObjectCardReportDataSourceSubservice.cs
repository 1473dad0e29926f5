using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bogus;
using Common;
using Common.Dto;
using Common.Enums.EntityEnums;
using Common.Enums.Enums;
using Common.Exceptions;
using DevExpress.DataAccess.ObjectBinding;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Entitites;
using DomainServices.DataAccess.Queries.Generic;
using DomainServices.DataAccess.Repositories.Implementations.Abstractions;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Reports.Common;
using DomainServices.Services.ObjectManagement;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Localization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Services.Reports.Interfaces;

namespace Services.Reports.Internal.Subservices;

[HighlightedClass]
public class LandmarkObjectCardReportDataSourceSubservice(IServiceProvider serviceProvider)
  : ReportDataSourceSubservice<LandmarkObjectCardReportDto>(serviceProvider)
{
  private readonly DomainServices.Settings.Sites.ISiteSettingsProvider siteSettingsProvider = serviceProvider?.GetRequiredService<ISiteSettingsProvider>();
  private readonly ILocalizationProvider localizationProvider = serviceProvider?.GetRequiredService<ILocalizationProvider>();
  private readonly IRepository<LandmarkObject> landmarkObjectRepository = serviceProvider?.GetRequiredService<IRepository<LandmarkObject>>();
  private Guid landmarkObjectId;
  public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Print;
  public override LandmarkObjectCardReportDto CreateReportDataSource(Dictionary<string, string> parameters)
  {
    // Both a missing parameter set and a missing print right are reported as forbidden.
    if (parameters == null || !CanPrint()) throw new ForbiddenOperationException();
    // The parameter key is looked up in lower case, so callers must supply "landmarkobjectid". A
    // missing key throws, and a value that is not a GUID fails to parse.
    Guid landmarkObjectId = new(parameters["landmarkObjectId".ToLower()]);
    return GetCardReportDto(landmarkObjectId).Result;
  }
  private async Task<LandmarkObjectCardReportDto> GetCardReportDto(Guid landmarkObjectId)
  {
    return await BuildCardReportDto(await GetLandmarkObjectEntity(landmarkObjectId));
  }
  private string GetNoAvailableString() => localizationProvider.GetLocalizedValue("ObjectCard_NotAvailable");
  /// <summary>
  /// A null or empty value adds nothing, so it also adds no blank line.
  /// </summary>
  private string GetWithNewLineBeginning(String value) => string.IsNullOrEmpty(value) ? "" : "\n" + value;
  /// <summary>
  /// An empty string rather than null keeps the report text fields blank when a hazard does not
  /// apply.
  /// </summary>
  private string GetHazardType(bool isHazardType, string localizedValue) => isHazardType ? localizedValue : "";
  private string GetSeeObjectPlanString(bool value) => value ? localizationProvider.GetLocalizedValue("ObjectCard_SeeObjectPlan") : "";
  private string GetWithNewLineEnding(String value) => string.IsNullOrEmpty(value) ? "" : value + "\n";
  private List<LandmarkObjectCardHazard> GetOtherItems(List<LandmarkObjectFireDepartmentOtherItem> otherItems)
  {
    // A null or empty list yields an empty list, so the report never binds to null here.
    if (otherItems is null || !otherItems.Any()) return [];
    return otherItems.Select(x => new LandmarkObjectCardHazard
    {
      Label = x.Header,
      Note = x.Notes
    }).ToList();
  }
  private async Task<LandmarkObjectCardReportDto> BuildCardReportDto(LandmarkObject landmarkObject)
  {
    LandmarkObjectSettings landmarkSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);
    // An object with no fire-department record gets an empty placeholder with an empty OtherItems
    // list. Every fire field below can then be read without null checks, and its flags default to
    // false.
    LandmarkObjectFireDepartment fireDepartment = landmarkObject.LandmarkObjectFireDepartment ?? new LandmarkObjectFireDepartment
    {
      OtherItems = []
    };
    // The empty preventive record makes Persons come out as 0 and Contacts as an empty string.
    LandmarkObjectPreventiveFP preventiveFp = landmarkObject.LandmarkObjectPreventiveFP ?? new LandmarkObjectPreventiveFP
    {
      LandmarkObjectContactPersonIncidents = []
    };
    // The empty hazard record gives all six standard hazards with an empty type and plan text, and
    // no custom hazards.
    LandmarkObjectHazard hazards = landmarkObject.LandmarkObjectHazard ?? new LandmarkObjectHazard
    {
      InnerItems = []
    };
    LandmarkObjectCardReportDto objectCardReportDto = new()
    {
      Items = [
        new LandmarkObjectCardDto
        {
          ObjectId = landmarkObject.GetObjectId(landmarkSettings.AreObjectIdsAutoGenerated),
          Name = landmarkObject.Name,
          ObjectType = landmarkObject.LandmarkObjectType.GetName(localizationProvider),
          ObjectStatus = localizationProvider.GetLocalizedValue(landmarkObject.Status.GetTranslationKey()),
          ObjectFieldNumber = landmarkObject.OperatingFileNumber,
          Address = landmarkObject.StreetAndNumberOrPoi + GetWithNewLineBeginning(landmarkObject.PostCode + " " + landmarkObject.City),
          GuardArea = fireDepartment.AreaWatchArea,
          ExitProfessionalFireDepartment = fireDepartment.ExitProfessionalFireDepartment,
          ExitVolunteerFireDepartment = fireDepartment.ExitVolunteerFireDepartment,
          Floors = fireDepartment.AreaFloors,
          ArrivalPlatoon1 = fireDepartment.ArrivalPlatoon1,
          ArrivalPlatoon2 = fireDepartment.ArrivalPlatoon2,
          ArrivalRescue = fireDepartment.ArrivalRescue,
          FacpValue = fireDepartment.FacpNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.FacpSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.FacpFap) + GetWithNewLineBeginning(fireDepartment.FacpFdios) + GetWithNewLineBeginning(fireDepartment.FacpNotes),
          FdkdValue = fireDepartment.FdkdNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.FdkdSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.FdkdNotes),
          Release = fireDepartment.ReleaseElementNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.ReleaseElementSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.ReleaseElementNotes),
          Persons = (preventiveFp.Staff ?? 0) + (preventiveFp.Guests ?? 0),
          WetRiser = fireDepartment.WetRiserNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.WetRiserSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.WetRiserWallHydrantTypeF),
          DryRiser = fireDepartment.DryRiserNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.DryRiserSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.DryRiserWithdrawal) + GetWithNewLineBeginning(fireDepartment.DryRiserFeed),
          Sprinkler = fireDepartment.SprinklerNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.SprinklerSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.SprinklerSpz),
          WaterWithdrawal = fireDepartment.WaterWithdrawalNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.WaterWithdrawalSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.WaterWithdrawalPublicFireWaterSupply) + GetWithNewLineBeginning(fireDepartment.WaterWithdrawalExtinguishingWaterCistern),
          ShevsNotAvailable = fireDepartment.ShevsNotAvailable ? GetNoAvailableString() : GetSeeObjectPlanString(fireDepartment.ShevsSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.ShevsNotes),
          FireOther = GetOtherItems(fireDepartment.OtherItems),
          Gas = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Gas"), hazards.Gas, hazards.GasSeeObjectPlan, hazards.GasNotes),
          Oil = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Oil"), hazards.Oil, hazards.OilSeeObjectPlan, hazards.OilNotes),
          Electricity = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Electricity"), hazards.Electricity, hazards.ElectricitySeeObjectPlan, hazards.ElectricityNotes),
          DistrictHeating = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Heating"), hazards.DistrictHeating, hazards.HeatingSeeObjectPlan, hazards.HeatingNotes),
          AuxilaryPower = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_AuxiliaryPower"), hazards.AuxiliaryPowerPvPlant, hazards.AuxiliaryPowerSeeObjectPlan, hazards.AuxiliaryPowerNotes),
          FreshWater = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Water"), hazards.FreshWater, hazards.WaterSeeObjectPlan, hazards.WaterNotes),
          CustomHazards = GetCustomHazards(hazards.InnerItems),
          OtherNotes = landmarkObject.Notes,
          Contacts = GetPreventiveContacts(preventiveFp.LandmarkObjectContactPersonIncidents),
          SpecialHazardsVisible = hazards.SpecialHazardsGeneralHazardSymbol,
          Equipment = landmarkObject.LandmarkObjectEquipments?.Select(x => new LandmarkObjectCardSpecialEquipment
          {
            Name = x.SpecialEquipment.Name,
            CountSupplied = (int)(x.Supplied ?? 0),
            UnitOfMeasure = x.SpecialEquipment.UnitOfMeasure,
            AdditionalInfo = x.SpecialEquipment.AdditionalInfo,
            DateOfLastChange = x.DateModified
          }).ToList()
        }
      ]
    };
    return objectCardReportDto;
  }
  /// <summary>
  /// A standard hazard keeps its label even when it is not flagged. IsHazardType repeats the label
  /// only when the hazard applies, and is empty otherwise.
  /// </summary>
  private LandmarkObjectCardHazard GetHazardItem(string label, bool isType, bool isObjectPlan, string notes) => new LandmarkObjectCardHazard
  {
    Label = label,
    IsHazardType = GetHazardType(isType, label),
    IsSeeObjectPlan = GetSeeObjectPlanString(isObjectPlan),
    Note = notes
  };
  private List<LandmarkObjectCardHazard> GetCustomHazards(List<LandmarkObjectHazardInnerItem> innerItems)
  {
    // Custom hazards have no separate type flag, so their name is used as both the label and the
    // type text.
    if (innerItems is null || !innerItems.Any()) return [];
    return innerItems.Select(x => new LandmarkObjectCardHazard
    {
      Label = x.Hazard,
      IsHazardType = x.Hazard,
      IsSeeObjectPlan = GetSeeObjectPlanString(x.SeeObjectPlan),
      Note = x.Notes
    }).ToList();
  }
  private string GetHazardItemString(LandmarkObjectHazardInnerItem hazardItem)
  {
      return $@"<p><strong>{hazardItem.Hazard ?? ""}</strong><br/>{(hazardItem.SeeObjectPlan ? GetSeeObjectPlanString(hazardItem.SeeObjectPlan) + "<br/>" : "")}{GetWithNewLineEnding(hazardItem.Notes)}</p>";
  }

  private string GetPreventiveContacts(ICollection<LandmarkObjectContactIncidentPerson> contacts)
  {
    // Contacts go one per line as title, last name, first name, then mobile and e-mail. Links with
    // no contact person are skipped, and an empty or null collection gives an empty string.
    return contacts is not null && contacts.Any() ? string.Join("\n", contacts
      .Where(x => x.LandmarkObjectContact is not null)
      .Select(x => x.LandmarkObjectContact)
      .Select(x => $"{x.Title} {x.LastName} {x.FirstName} {GetContactEntries(x.LandmarkObjectContactEntries)}")) : "";
  }
  private string GetContactEntries(ICollection<LandmarkObjectContactEntry> landmarkObjectContactEntries)
  {
    // Only the first mobile number and the first e-mail are used. Any further entries of the same
    // type are ignored.
    LandmarkObjectContactEntry? mobileNumber = landmarkObjectContactEntries?.FirstOrDefault(x => x.ContactEntryType == LandmarkObjectContactEntryTypeEnum.MobileNumber);
    LandmarkObjectContactEntry? eMail = landmarkObjectContactEntries?.FirstOrDefault(x => x.ContactEntryType == LandmarkObjectContactEntryTypeEnum.Email);
    // The mobile number is always followed by a space. A contact with only a mobile number
    // therefore ends in a trailing space.
    return (mobileNumber != null ? mobileNumber.EntryValue + " " : "") + (eMail != null ? eMail.EntryValue : "");
  }
  private async Task<LandmarkObject> GetLandmarkObjectEntity(Guid landmarkObjectId)
  {
    // Every navigation that the card reads has to be included here. Anything left out stays null
    // and falls back to the empty placeholders above, or gives an empty section. The result is
    // null when no object has this ID.
    return await landmarkObjectRepository
      .GetMany(x => x.Id == landmarkObjectId)
      .Include(x => x.LandmarkObjectType)
      .Include(x => x.LandmarkObjectFireDepartment)
        .ThenInclude(x => x.OtherItems)
      .Include(x => x.LandmarkObjectHazard)
        .ThenInclude(x => x.InnerItems)
      .Include(x => x.LandmarkObjectPreventiveFP)
        .ThenInclude(x => x.LandmarkObjectContactPersonIncidents)
        .ThenInclude(x => x.LandmarkObjectContact)
        .ThenInclude(x => x.LandmarkObjectContactEntries)
      .Include(x => x.LandmarkObjectEquipments)!
        .ThenInclude(x => x.SpecialEquipment)
      .FirstOrDefaultAsync();
  }

  public override LandmarkObjectCardReportDto CreateReportDummyData(Dictionary<string, string> parameters)
  {
    // The sample data needs a Mission of the fire-report category, set on this instance before the
    // card items are generated.
    Mission = new DefaultFaker<Mission>().Generate();
    Mission.MissionCategory = MissionCategoryEnum.FireReport;

    DefaultFaker<LandmarkObjectCardDto> fake = new();
    // Ten generated cards give the report designer several pages to preview. No database access or
    // permission check takes place.
    List<LandmarkObjectCardDto> items = fake.Generate(10);
    return new LandmarkObjectCardReportDto
    {
      Items = items
    };
  }
}
