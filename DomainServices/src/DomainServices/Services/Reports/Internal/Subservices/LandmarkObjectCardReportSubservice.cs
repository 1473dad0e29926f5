/*
 * Produces a landmark object's card report as bytes, either for a caller or as a file saved
 * automatically. A landmark object and its fire department, hazard and preventive data are loaded
 * in one query and flattened into a single-item DTO whose fields are mostly ready-made text. That
 * DTO is wrapped in a report definition, given a logo and localized labels, and rendered by the
 * report viewer provider. CreateOrUpdateCard renders the same report only when site settings
 * enable auto-save, then writes it to the card folder and, if configured, to a backup folder. The
 * class keeps no state besides its injected services; site settings are read anew on each call.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Administration.Reports;
using DomainServices.Interfaces.Reports.Internal;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using DomainServices.Services.ObjectManagement;
using DomainServices.Services.Reports.Internal.ReportsDefinitions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Localization;
using Common;
using Common.Logging;
using Dto.Reports;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Services.Reports.Internal.Subservices
{

    public class LandmarkObjectCardReportSubservice : ILandmarkObjectCardReportSubservice
    {
        /// <summary>
        /// Read through GetLandmarkObjectEntity, whose eager-loading chain supplies every
        /// navigation that BuildCardReportDto reads.
        /// </summary>
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly IReportViewerProvider reportViewerProvider;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IReportSettingsService reportSettingsService;
        /// <summary>
        /// Used only by CreateOrUpdateCard, which logs failures instead of rethrowing them.
        /// </summary>
        private readonly ILogger logger;

        public LandmarkObjectCardReportSubservice(
            IRepository<LandmarkObject> landmarkObjectRepository,
            IReportViewerProvider reportViewerProvider,
            ILocalizationProvider localizationProvider,
            ISiteSettingsProvider siteSettingsProvider,
            IReportSettingsService reportSettingsService,
            ILogger logger)
        {
            this.landmarkObjectRepository = landmarkObjectRepository;
            this.reportViewerProvider = reportViewerProvider;
            this.localizationProvider = localizationProvider;
            this.siteSettingsProvider = siteSettingsProvider;
            this.reportSettingsService = reportSettingsService;
            this.logger = logger;
        }

        /// <summary>
        /// Public entry point that returns the rendered bytes. It chains load, build and render. No
        /// exception is caught here, so a missing object or a rendering error reaches the caller.
        /// </summary>
        public async Task<byte[]> ExecuteReport(Guid landmarkObjectId)
        {
            return await ExecuteReport(await GetCardReportDto(landmarkObjectId));
        }

        /// <summary>
        /// Used by SaveReportFile, which already holds the loaded entity and so skips a second
        /// query.
        /// </summary>
        private async Task<byte[]> ExecuteReport(LandmarkObject landmarkObjectEntity)
        {
            return await ExecuteReport(await BuildCardReportDto(landmarkObjectEntity));
        }

        /// <summary>
        /// Parameters must be added before the viewer runs, because the definition is handed over
        /// complete and the template reads the logo and labels from it.
        /// </summary>
        private async Task<byte[]> ExecuteReport(LandmarkObjectCardReportDto reportData)
        {
            LandmarkObjectCardReportDefinition reportDefinition = new LandmarkObjectCardReportDefinition(reportData);
            await AddParameters(reportDefinition);

            return await reportViewerProvider.ExecuteReport<LandmarkObjectCardReportDto>(reportDefinition);
        }

        /// <summary>
        /// Every label is looked up in the current localization on each call, so the card follows
        /// the UI language at render time.
        /// </summary>
        private async Task AddParameters(LandmarkObjectCardReportDefinition reportDefinition)
        {
            var logo = await reportSettingsService.GetLogo();
            // The logo bytes go in as a Base64 string, for example three bytes 0x01 0x02 0x03
            // become "AQID".
            reportDefinition.AddParameter("LogoInBase64", Convert.ToBase64String(logo.Content));
            reportDefinition.AddParameter("ObjectCardTitle", localizationProvider.GetLocalizedValue("ObjectCard_Title"));
            reportDefinition.AddParameter("ObjectLabel", localizationProvider.GetLocalizedValue("ObjectCard_Object"));
            reportDefinition.AddParameter("AddressLabel", localizationProvider.GetLocalizedValue("ObjectCard_Address"));
            reportDefinition.AddParameter("ExitLabel", localizationProvider.GetLocalizedValue("ObjectCard_Exit"));
            reportDefinition.AddParameter("ArrivalLabel", localizationProvider.GetLocalizedValue("ObjectCard_Arrival"));
            reportDefinition.AddParameter("CategoryLabel", localizationProvider.GetLocalizedValue("ObjectCard_Category"));
            reportDefinition.AddParameter("GuardAreaLabel", localizationProvider.GetLocalizedValue("ObjectCard_GuardArea"));
            reportDefinition.AddParameter("FACPLabel", localizationProvider.GetLocalizedValue("ObjectCard_Facp"));
            reportDefinition.AddParameter("FDKDLabel", localizationProvider.GetLocalizedValue("ObjectCard_Fdkd"));
            reportDefinition.AddParameter("ReleaseLabel", localizationProvider.GetLocalizedValue("ObjectCard_ReleaseElement"));
            // The exit labels get a trailing colon here rather than in the template; ExitFloor is
            // also upper-cased with the current culture's casing rules.
            reportDefinition.AddParameter("ExitBfLabel", localizationProvider.GetLocalizedValue("ObjectCard_ExitBf") + ":");
            reportDefinition.AddParameter("ExitFfLabel", localizationProvider.GetLocalizedValue("ObjectCard_ExitFf") + ":");
            reportDefinition.AddParameter("ExitFloorLabel", localizationProvider.GetLocalizedValue("ObjectCard_ExitFloor").ToUpper() + ":");
            reportDefinition.AddParameter("PersonsLabel", localizationProvider.GetLocalizedValue("ObjectCard_Persons"));
            reportDefinition.AddParameter("WetRiserLabel", localizationProvider.GetLocalizedValue("ObjectCard_WetRiser"));
            reportDefinition.AddParameter("DryRiserLabel", localizationProvider.GetLocalizedValue("ObjectCard_DryRyiser"));
            reportDefinition.AddParameter("SprinklerLabel", localizationProvider.GetLocalizedValue("ObjectCard_Sprinkler"));
            reportDefinition.AddParameter("WaterWithdrawalLabel", localizationProvider.GetLocalizedValue("ObjectCard_WaterWithdrawal"));
            reportDefinition.AddParameter("ShevsLabel", localizationProvider.GetLocalizedValue("ObjectCard_Shevs"));
            reportDefinition.AddParameter("SpecialHazardsLabel", localizationProvider.GetLocalizedValue("ObjectCard_SpecialHazards"));
            reportDefinition.AddParameter("EnergySupplyLabel", localizationProvider.GetLocalizedValue("ObjectCard_EnergySupply"));
            reportDefinition.AddParameter("ContactsLabel", localizationProvider.GetLocalizedValue("ObjectCard_Contacts"));
            reportDefinition.AddParameter("OtherNotesLabel", localizationProvider.GetLocalizedValue("ObjectCard_OtherNotes"));
            // Local time formatted for the UI culture. The file name in GetCardFileName uses the
            // UTC date instead.
            reportDefinition.AddParameter("ExecutionTime", DateTimeHelper.FormatDateTime(DateTime.Now, localizationProvider.GetUiCulture()));
        }

        /// <summary>
        /// Exits without rendering unless auto-save is on and both CardFolder and CardName are
        /// non-empty. A null or empty BackupCardFolder does not stop the save.
        /// </summary>
        public async Task CreateOrUpdateCard(Guid landmarkObjectId)
        {
            LandmarkObjectSettings landmarkObjectSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

            if (!landmarkObjectSettings.IsCardFileSaveAutomatically ||
                string.IsNullOrEmpty(landmarkObjectSettings.CardFolder) ||
                string.IsNullOrEmpty(landmarkObjectSettings.CardName))
                return;

            // Every failure, whether in loading, rendering or writing, is logged and swallowed, so
            // callers of CreateOrUpdateCard never see an exception. That includes an id with no
            // matching object, where building the DTO dereferences a null entity.
            try
            {
                LandmarkObject landmarkObjectEntity = await GetLandmarkObjectEntity(landmarkObjectId);
                await SaveReportFile(landmarkObjectSettings, landmarkObjectEntity);
            }
            catch (Exception ex)
            {
                logger.ErrorWithId(ex);
            }
        }

        /// <summary>
        /// Renders once and writes the same bytes to both folders. WriteAllBytesAsync overwrites an
        /// existing file of that name. If the primary write throws, the backup is never attempted.
        /// </summary>
        private async Task SaveReportFile(LandmarkObjectSettings landmarkObjectSettings, LandmarkObject landmarkObjectEntity)
        {
            byte[] report = await ExecuteReport(landmarkObjectEntity);
            string cardFileName = GetCardFileName(landmarkObjectEntity, landmarkObjectSettings);

            await File.WriteAllBytesAsync(Path.Combine(landmarkObjectSettings.CardFolder, cardFileName), report);

            if (!string.IsNullOrEmpty(landmarkObjectSettings.BackupCardFolder))
            {
                await File.WriteAllBytesAsync(Path.Combine(landmarkObjectSettings.BackupCardFolder, cardFileName), report);
            }
        }

        /// <summary>
        /// Placeholder replacement is case-sensitive. For CardName
        /// "&lt;ObjectId&gt;_&lt;ObjectName&gt;_&lt;YYYYMMDD&gt;", id "A/7" and name "Hall", the
        /// result is "A_7_Hall_" followed by the UTC date as year.month.day and ".pdf". A null id
        /// or name makes Replace remove its placeholder.
        /// </summary>
        private string GetCardFileName(LandmarkObject landmarkObjectEntity, LandmarkObjectSettings landmarkObjectSettings)
        {
            string cardName = landmarkObjectSettings.CardName;
            string cardFileName = cardName.Replace("<ObjectId>", ToFileNamePart(landmarkObjectEntity.GetObjectId(landmarkObjectSettings.AreObjectIdsAutoGenerated)));
            cardFileName = cardFileName.Replace("<ObjectName>", ToFileNamePart(landmarkObjectEntity.Name));
            cardFileName = cardFileName.Replace("<YYYYMMDD>", $"{DateTime.UtcNow:yyyy.MM.dd}");
            // This is a plain substring test, so "card.pdf.bak" is left unchanged, while
            // "card.PDF" becomes "card.PDF.pdf".
            if (!cardFileName.Contains(".pdf")) cardFileName += ".pdf";
            return cardFileName;
        }

        /// <summary>
        /// Path.GetInvalidFileNameChars depends on the platform; on Linux it lists only '/' and the
        /// null character. The explicit '/' and '\\' checks ensure both separators become '_' on
        /// every OS, so "Hall A/B" yields "Hall A_B". Null or empty input is returned unchanged.
        /// </summary>
        private static string ToFileNamePart(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            char[] invalidChars = Path.GetInvalidFileNameChars();
            return new string(value.Select(c => invalidChars.Contains(c) || c == '/' || c == '\\' ? '_' : c).ToArray());
        }

        private async Task<LandmarkObjectCardReportDto> GetCardReportDto(Guid landmarkObjectId)
        {
            return await BuildCardReportDto(await GetLandmarkObjectEntity(landmarkObjectId));
        }

        /// <summary>
        /// Settings are read again here, so AreObjectIdsAutoGenerated matches what GetCardFileName
        /// uses only if the settings do not change between the two reads.
        /// </summary>
        private async Task<LandmarkObjectCardReportDto> BuildCardReportDto(LandmarkObject landmarkObject)
        {
            LandmarkObjectSettings landmarkSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

            // A missing child record is replaced by an empty instance with an empty list. Its
            // flags then read false and its texts null, so the cells below come out as empty
            // strings instead of throwing.
            LandmarkObjectFireDepartment fireDepartment = landmarkObject.LandmarkObjectFireDepartment ?? new LandmarkObjectFireDepartment() { OtherItems = new List<LandmarkObjectFireDepartmentOtherItem>() };
            LandmarkObjectPreventiveFP preventiveFp = landmarkObject.LandmarkObjectPreventiveFP ?? new LandmarkObjectPreventiveFP() { LandmarkObjectContactPersonIncidents = new List<LandmarkObjectContactIncidentPerson>() };
            LandmarkObjectHazard hazards = landmarkObject.LandmarkObjectHazard ?? new LandmarkObjectHazard() { InnerItems = new List<LandmarkObjectHazardInnerItem>() };

            LandmarkObjectCardReportDto reportDto = new LandmarkObjectCardReportDto()
            {
                Items = new List<LandmarkObjectCardDto>()
                {
                    new LandmarkObjectCardDto()
                    {
                        ObjectId = landmarkObject.GetObjectId(landmarkSettings.AreObjectIdsAutoGenerated),
                        Name = landmarkObject.Name,
                        ObjectType = LandmarkObjectTypeEntityExtensions.GetName(landmarkObject.LandmarkObjectType, localizationProvider),
                        Address = landmarkObject.StreetAndNumberOrPoi + GetWithNewLineBeginning(landmarkObject.PostCode + " " + landmarkObject.City),
                        GuardArea = fireDepartment.AreaWatchArea,
                        ExitProfessionalFireDepartment = fireDepartment.ExitProfessionalFireDepartment,
                        ExitVolunteerFireDepartment = fireDepartment.ExitVolunteerFireDepartment,
                        Floors = fireDepartment.AreaFloors,
                        ArrivalPlatoon1 = fireDepartment.ArrivalPlatoon1,
                        ArrivalPlatoon2 = fireDepartment.ArrivalPlatoon2,
                        ArrivalRescue = fireDepartment.ArrivalRescue,
                        FacpValue = fireDepartment.FacpNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.FacpSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.FacpFap) + GetWithNewLineBeginning(fireDepartment.FacpFdios) + GetWithNewLineBeginning(fireDepartment.FacpNotes),
                        FdkdValue = fireDepartment.FdkdNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.FdkdSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.FdkdNotes),
                        Release = fireDepartment.ReleaseElementNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.ReleaseElementSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.ReleaseElementNotes),
                        Persons = (preventiveFp.Staff ?? 0) + (preventiveFp.Guests ?? 0),
                        WetRiser = fireDepartment.WetRiserNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.WetRiserSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.WetRiserWallHydrantTypeF),
                        DryRiser = fireDepartment.DryRiserNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.DryRiserSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.DryRiserWithdrawal) + GetWithNewLineBeginning(fireDepartment.DryRiserFeed),
                        Sprinkler = fireDepartment.SprinklerNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.SprinklerSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.SprinklerSpz),
                        WaterWithdrawal = fireDepartment.WaterWithdrawalNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.WaterWithdrawalSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.WaterWithdrawalPublicFireWaterSupply) + GetWithNewLineBeginning(fireDepartment.WaterWithdrawalExtinguishingWaterCistern),
                        ShevsNotAvailable = fireDepartment.ShevsNotAvailable ? GetNoAvailableString() :
                         GetSeeObjectPlanString(fireDepartment.ShevsSeeObjectPlan) + GetWithNewLineBeginning(fireDepartment.ShevsNotes),
                        FireOther = GetOtherItems(fireDepartment.OtherItems),
                        Gas = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Gas"), hazards.Gas, hazards.GasSeeObjectPlan, hazards.GasNotes),
                        Oil = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Oil"), hazards.Oil, hazards.OilSeeObjectPlan, hazards.OilNotes),
                        Electricity = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Electricity"), hazards.Electricity, hazards.ElectricitySeeObjectPlan, hazards.ElectricityNotes),
                        DistrictHeating = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Heating"), hazards.DistrictHeating, hazards.HeatingSeeObjectPlan, hazards.HeatingNotes),
                        AuxilaryPower = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_AuxiliaryPower"), hazards.AuxiliaryPowerPvPlant, hazards.AuxiliaryPowerSeeObjectPlan, hazards.AuxiliaryPowerNotes),
                        FreshWater = GetHazardItem(localizationProvider.GetLocalizedValue("LandmarkObject_Hazard_Water"), hazards.FreshWater, hazards.WaterSeeObjectPlan, hazards.WaterNotes),
                        OtherNotes = landmarkObject.Notes,
                        CustomHazards = GetCustomHazards(hazards.InnerItems),
                        Contacts = GetPreventiveContacts(preventiveFp.LandmarkObjectContactPersonIncidents),
                        SpecialHazardsVisible = hazards.SpecialHazardsGeneralHazardSymbol
                    }
                }
            };

            return reportDto;
        }

        /// <summary>
        /// For Gas set, plan unset and notes "Valve", IsHazardType holds the localized gas label,
        /// IsSeeObjectPlan is "" and Note is "Valve". IsHazardType and IsSeeObjectPlan hold display
        /// text, not booleans.
        /// </summary>
        private LandmarkObjectCardHazard GetHazardItem(string label, bool isType, bool isObjectPlan, string notes)
        {
            return new LandmarkObjectCardHazard()
            {
                Label = label,
                IsHazardType = GetHazardType(isType, label),
                IsSeeObjectPlan = GetSeeObjectPlanString(isObjectPlan),
                Note = notes
            };
        }

        /// <summary>
        /// Returns the label when the flag is set and an empty string otherwise, so the template
        /// can print the field as is.
        /// </summary>
        private string GetHazardType(bool isHazardType, string localizedValue)
        {
            return isHazardType ? localizedValue : "";
        }

        /// <summary>
        /// The card reads every navigation included here, down to contact entries, so each must be
        /// loaded in this query. FirstOrDefaultAsync yields null when no object has the id.
        /// </summary>
        private async Task<LandmarkObject> GetLandmarkObjectEntity(Guid landmarkObjectId)
        {
            return await landmarkObjectRepository.GetMany(x => x.Id == landmarkObjectId)
                .Include(x => x.LandmarkObjectType)
                .Include(x => x.LandmarkObjectFireDepartment).ThenInclude(x => x.OtherItems)
                .Include(x => x.LandmarkObjectHazard).ThenInclude(x => x.InnerItems)
                .Include(x => x.LandmarkObjectPreventiveFP).ThenInclude(x => x.LandmarkObjectContactPersonIncidents).ThenInclude(x => x.LandmarkObjectContact).ThenInclude(x => x.LandmarkObjectContactEntries)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Only the header and notes are carried over, with Header as the label. Null or empty
        /// input gives an empty list rather than null.
        /// </summary>
        private List<LandmarkObjectCardHazard> GetOtherItems(List<LandmarkObjectFireDepartmentOtherItem> otherItems)
        {
            if (otherItems == null || !otherItems.Any()) return new List<LandmarkObjectCardHazard>();
            return otherItems.Select(x => new LandmarkObjectCardHazard() { Label = x.Header, Note = x.Notes }).ToList();
        }

        /// <summary>
        /// The user-entered hazard text fills both Label and IsHazardType, so a custom hazard
        /// always shows its name. Plan and notes follow the same rules as the fixed hazards.
        /// </summary>
        private List<LandmarkObjectCardHazard> GetCustomHazards(List<LandmarkObjectHazardInnerItem> innerItems)
        {
            if (innerItems == null || !innerItems.Any()) return new List<LandmarkObjectCardHazard>();

            return innerItems.Select(x => new LandmarkObjectCardHazard()
            {
                Label = x.Hazard,
                IsHazardType = x.Hazard,
                IsSeeObjectPlan = GetSeeObjectPlanString(x.SeeObjectPlan),
                Note = x.Notes
            }).ToList();
        }

        /// <summary>
        /// Builds an HTML paragraph with the hazard name in bold. The see-plan text and a
        /// &lt;br/&gt; appear only when the plan flag is set, and the notes are followed by a
        /// newline when non-empty.
        /// </summary>
        private string GetHazardItemString(LandmarkObjectHazardInnerItem hazardItem)
        {
            return "<p><strong>" + (hazardItem.Hazard ?? "") + "</strong><br/>" + (hazardItem.SeeObjectPlan ? GetSeeObjectPlanString(hazardItem.SeeObjectPlan) + "<br/>" : "") + GetWithNewLineEnding(hazardItem.Notes) + "</p>";
        }

        /// <summary>
        /// Incident persons without a linked contact are skipped, and the remaining ones are joined
        /// with "\n". Each line reads title, last name, first name, entries, separated by single
        /// spaces, so missing parts leave extra spaces. Null or empty input gives "".
        /// </summary>
        private string GetPreventiveContacts(ICollection<LandmarkObjectContactIncidentPerson> contacts)
        {
            return contacts == null || !contacts.Any() ? "" :
                string.Join("\n", contacts.Where(x => x.LandmarkObjectContact != null).Select(x => x.LandmarkObjectContact).Select(x => $"{x.Title} {x.LastName} {x.FirstName} {GetContactEntries(x.LandmarkObjectContactEntries)}"));
        }

        /// <summary>
        /// Takes the first company entry and the first phone of either kind, whichever comes first
        /// in collection order. The result is "Firm 0123", just "0123" without a company, "Firm "
        /// without a phone, or "" for a null collection.
        /// </summary>
        private string GetContactEntries(ICollection<LandmarkObjectContactEntry> landmarkObjectContactEntries)
        {
            var company = landmarkObjectContactEntries?.FirstOrDefault(x => x.ContactEntryType == LandmarkObjectContactEntryTypeEnum.CompanyName);
            var phone = landmarkObjectContactEntries?.FirstOrDefault(x => x.ContactEntryType == LandmarkObjectContactEntryTypeEnum.PhonePrivate || x.ContactEntryType == LandmarkObjectContactEntryTypeEnum.PhoneBusiness);
            return (company != null ? company.EntryValue + " " : "") + (phone != null ? phone.EntryValue : "");
        }

        /// <summary>
        /// Puts the newline before the value, so consecutive optional parts stack as separate
        /// lines. Null or empty input gives "", leaving no blank line.
        /// </summary>
        private string GetWithNewLineBeginning(string value) => string.IsNullOrEmpty(value) ? "" : ("\n" + value);
        /// <summary>
        /// Puts the newline after the value; used only in the HTML paragraph builder above.
        /// </summary>
        private string GetWithNewLineEnding(string value) => string.IsNullOrEmpty(value) ? "" : (value + "\n");
        private string GetNoAvailableString() => localizationProvider.GetLocalizedValue("ObjectCard_NotAvailable");
        /// <summary>
        /// Yields "" when false, so a following note joined by GetWithNewLineBeginning begins with
        /// a newline.
        /// </summary>
        private string GetSeeObjectPlanString(bool value) => value ? localizationProvider.GetLocalizedValue("ObjectCard_SeeObjectPlan") : "";
    }
}
