/*
 * Builds the data object and hidden DevExpress report parameters for a one-mission dispatch-note
 * report, and a faked version of both for report design or preview. CreateReportDataSource reads
 * the mission id and a multi-mission flag from a string dictionary and checks print permission. It
 * then gets the mission, its newest dispatch-note message and its resources' FMS status from
 * GetReportData, and refills the inherited Parameters collection with localized labels and
 * formatted dates. CreateReportDummyData fills the same DTO shape from DefaultFaker instances and
 * builds a similar parameter set. Both paths set the inherited Mission property and clear and
 * rebuild Parameters, so each call replaces the state left by the previous one.
 */
using Bogus;
using Common;
using Common.Constants;
using Common.Enums;
using Common.Enums.EntityEnums;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Licensing.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Services.Reports.Internal.Subservices
{
    /// <summary>
    /// Report data source whose generic argument fixes DispatchNoteReportDto as the type both
    /// creation methods return.
    /// </summary>
    [HighlightedClass]
    public class DispatchNoteReportDataSourceSubservice : ReportDataSourceSubservice<DispatchNoteReportDto>
    {
        /// <summary>
        /// The collaborators below are resolved once in the constructor and stay null when it
        /// receives a null provider.
        /// </summary>
        private readonly IResourceFMSSubservice resourceFMSSubservice;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<Message> messageResourceRepository;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILicenseManager licenseManager;
        /// <summary>
        /// The field's name, lowered, supplies the dictionary key "missionid";
        /// CreateReportDataSource reads that value into a local of the same name, not into this
        /// field.
        /// </summary>
        private Guid missionId;

        /// <summary>
        /// Reports Mission_Print as the permission right tied to printing this report.
        /// </summary>
        public override Common.Enums.EntityEnums.PermissionRightsEnum PrintPermition
        {
            get
            {
                return PermissionRightsEnum.Mission_Print;
            }
        }
        /// <summary>
        /// Its lowered name gives the key "ismultimission"; each real call overwrites it through
        /// Boolean.TryParse before passing it to GetReportData.
        /// </summary>
        private bool isMultiMission = false;

        /// <summary>
        /// GetRequiredService throws InvalidOperationException for any service that is not
        /// registered, so a missing registration fails construction rather than a later report
        /// call.
        /// </summary>
        public DispatchNoteReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                this.licenseManager = serviceProvider.GetRequiredService<ILicenseManager>();
                this.localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
                this.resourceFMSSubservice = serviceProvider.GetRequiredService<IResourceFMSSubservice>();
                this.userSessionManager = serviceProvider.GetRequiredService<IUserSessionManager>();
                this.messageResourceRepository = serviceProvider.GetRequiredService<IRepository<Message>>();
                this.missionRepository = serviceProvider.GetRequiredService<IRepository<Mission>>();
            }
        }


        /// <summary>
        /// Needs both "missionid" and "ismultimission" keys; a missing key throws
        /// KeyNotFoundException from the indexer, and a malformed id throws FormatException from
        /// the Guid constructor. Async work is awaited synchronously through .Result, so failures
        /// inside GetReportData arrive wrapped in AggregateException.
        /// </summary>
        public override DispatchNoteReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && this.CanPrint())
            {
                // nameof yields "missionId", and ToLower turns it into the dictionary key
                // "missionid".
                var missionId = new Guid(parameters[nameof(this.missionId).ToLower()]);

                // TryParse ignores case, so "True" or "true" give true, while "yes" or an empty
                // string fail and leave the field false.
                Boolean.TryParse(parameters[nameof(isMultiMission).ToLower()], out isMultiMission);

                // The current session's SiteId is fetched and passed along with the id and flag;
                // both .Result calls block until their tasks finish.
                var reportData = this.GetReportData(missionId, isMultiMission, this.userSessionManager.GetCurrentUserSession().Result.SiteId).Result;

                // Clearing first keeps parameters from an earlier call on this instance from
                // piling up next to the new ones with the same names.
                Parameters.Clear();

                // ToLocalTime leaves a Local-kind value as is and treats an Unspecified one as UTC
                // before converting.
                var date = reportData.MissionEntity.StartDate.ToLocalTime();

                // The licensed organization becomes the Organisation parameter, translated through
                // its EnumContract translation key.
                var organisationEnum = licenseManager.GetLicense().Result.Organization.Value;

                // Mission start date and time use the fixed de-DE culture, while the
                // last-situation-report values below use the UI culture.
                var time = DateTimeHelper.FormatTime(date, "de-DE");
                var dateValue = DateTimeHelper.FormatDate(date, "de-DE");

                var dateTimeValue = DateTimeHelper.FormatDateTime(date, "de-DE");


                // Each pair becomes one hidden parameter, named by Item1 with Item2 as its value.
                // Without a dispatch-note message, DispatchNote is null and the ?. operators pass
                // null into the text and date-time helpers.
                foreach (var parameter in new List<Tuple<String, String>>
                {
                    new Tuple<string, string>("ReportHeader", "CommandX"),
                    new Tuple<string, string>("ResourceName", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceName")),
                    new Tuple<string, string>("ResourceActualStaff", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceActualStaff")),
                    new Tuple<string, string>("ResourceAlarmed", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceAlarmed")),
                    new Tuple<string, string>("ResourceMarch", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceMarch")),
                    new Tuple<string, string>("ResourceArrived", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceArrived")),
                    new Tuple<string, string>("ResourceFinished", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceFinished")),
                    new Tuple<string, string>("ResourceStation", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceStation")),
                    new Tuple<string, string>("Organisation", localizationProvider.GetLocalizedValue(new EnumContract<OrganizationEnum>(organisationEnum).TranslationKey)),
                    new Tuple<string, string>("Date", dateValue),
                    new Tuple<string, string>("DateHeader", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_DateHeader")),
                    new Tuple<string, string>("Time", time),
                    new Tuple<string, string>("DateTime", dateTimeValue),
                    new Tuple<string, string>("TimeHeader", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_TimeHeader")),
                    new Tuple<string, string>("Title", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_Title")),
                    new Tuple<string, string>("AlarmedResources", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_AlarmedResources")),
                    new Tuple<String, String>("ObjectId", $"{localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ObjectId")}: {reportData.MissionEntity?.ObjectId}"),
                    new Tuple<String, String>("MissionNo", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_MissionNo")),
                    new Tuple<String, String>("AdditionalInformation", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_AdditionalInformation")),
                    new Tuple<String, String>("YearIdHeader", localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.MissionsTable_YearId))),
                    new Tuple<String, String>("LastSituationReport", reportData.DispatchNote?.Text),
                    new Tuple<String, String>("LastSituationReportDateTime",  DateTimeHelper.FormatDateTime(reportData.DispatchNote?.DateCreated,localizationProvider.GetUiCulture())),
                    new Tuple<String, String>("LastSituationReportDate",  DateTimeHelper.FormatDate(reportData.DispatchNote?.DateCreated,localizationProvider.GetUiCulture())),
                    new Tuple<String, String>("LastSituationReportTime",  DateTimeHelper.FormatTime(reportData.DispatchNote?.DateCreated,localizationProvider.GetUiCulture())),
                })
                {
                    // With Visible off, the parameter is not offered in the DevExpress parameter
                    // prompt, and the report only reads its preset value.
                    var paramObj = new Parameter();
                    paramObj.Visible = false;
                    paramObj.Name = parameter.Item1;
                    paramObj.Value = parameter.Item2;

                    Parameters.Add(paramObj);
                }

                return reportData;

            }

            // Reached when the dictionary is null or CanPrint returns false.
            throw new Common.Exceptions.ForbiddenOperationException();
          
          

        }


        /// <summary>
        /// Loads the mission and its newest dispatch-note message, gets the FMS status rows for the
        /// mission's resources, and maps all three into the report DTO.
        /// </summary>
        private async Task<DispatchNoteReportDto> GetReportData(Guid missionId, bool isMultiMission, Guid? siteId)
        {

            var mission = await missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionId);

            // Ordering by DateCreated descending makes FirstOrDefaultAsync return the latest
            // DispatchNote-category message, or null when the mission has none.
            var messageResource = (await this.messageResourceRepository.GetMany(m => m.MissionId == missionId && m.Category == MessageCategoryEnum.DispatchNote).OrderByDescending(s => s.DateCreated).FirstOrDefaultAsync());


            // Mission is assigned before the null check, so it holds null at the moment the
            // exception below is thrown for an unknown id.
            this.Mission = mission;

            if (mission == null)
            {
                // An unknown id surfaces as ArgumentNullException, which the .Result caller sees
                // inside an AggregateException.
                throw new ArgumentNullException(nameof(mission));
            }

            // The search contract carries only the mission id; each returned entry becomes one
            // resource row in the DTO.
            var data = await this.resourceFMSSubservice.GetResourcesFMS(new GetResourcesFMSSearchContract()
            {
                MissionId = mission.Id
            });

            this.Mission = mission;

            // Resources gets one row per FMS entry, and each status timestamp is formatted through
            // the entry's own FormatTimestamp. Mission is a single-row list describing the loaded
            // mission.
            var reportDto = new DispatchNoteReportDto()
            {
                MissionEntity = mission,
                DispatchNote = messageResource,
                Resources = data.Select(s => new DispatchNoteReportResourceDto()
                {
                    ResourceId = s.MissionResourceId,
                    MissionId = s.MissionId,
                    Name = s.Name,
                    Staff = s.Staff.StaffCalculated,
                    FMSStatusAlarmed = s.FormatTimestamp(s.FMSStatusAlarmed),
                    FMSStatusArrived = s.FormatTimestamp(s.FMSStatusArrived),
                    FMSStatusFinished = s.FormatTimestamp(s.FMSStatusFinished),
                    FMSStatusMarch = s.FormatTimestamp(s.FMSStatusMarch),
                    FMSStatusStation = s.FormatTimestamp(s.FMSStatusStation),
                }).ToList(),
                Mission = new List<DispatchNoteReportMissionDto>()
                {
                    new DispatchNoteReportMissionDto()
                    {
                        // Street with number and postcode with city are each joined through
                        // FormatCompoundText with the " - " separator. YearId combines the start
                        // year, a spaced hyphen and the mission's YearId.
                        Keyword = mission?.AlarmKeyword,
                        AdditionalInformation = mission?.AdditionalInformation,
                        AdressLine1= FormatCompoundText.Format(" - ",false, mission?.Street, mission?.StreetNumber),
                        AdressLine2= FormatCompoundText.Format(" - ",false, mission?.PostCode, mission?.City),
                        Detail = mission?.AlarmDetail,
                        DispatchNumber = mission?.DispatchNumber,
                        ObjectName = mission?.ObjectName,
                        Description = mission?.Description,
                        Abbreviation = mission?.AlarmDefinition,
                        YearId = $"{mission?.StartDate.Year} - {mission?.YearId}"
                    }
                },
                MapFile = new List<LogoReportDto>() {
                    new LogoReportDto()
                    {
                        // Both map lists hold one entry with no logo, and LogoAdministration is
                        // left unset on this path.
                        Logo = null
                    }
                },
                MapFileAlternative = new List<LogoReportDto>() {
                    new LogoReportDto()
                    {
                        Logo = null
                    }
                }
            };

            return reportDto;
        }


        /// <summary>
        /// Skips the permission check and ignores the parameter dictionary; all data comes from
        /// fakers, and only the license and localization lookups reach real services.
        /// </summary>
        public override DispatchNoteReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();

            var missionEntity = missionFaker.Generate();
            // The first generated mission has its category forced to Mission and is stored in the
            // Mission property. The DTO's MissionEntity is a second, separately generated mission.
            missionEntity.MissionCategory = MissionCategoryEnum.Mission;

            this.Mission = missionEntity;

            // The sizes are fixed at ten resource rows, ten mission rows and two logos, and the
            // same logo list instance backs LogoAdministration and both map lists.
            var resourceFaker = new DefaultFaker<DispatchNoteReportResourceDto>();
            var resources = resourceFaker.Generate(10);

            var missionReportFaker = new DefaultFaker<DispatchNoteReportMissionDto>();
            var reportMissions = missionReportFaker.Generate(10);

            var logoFaker = new DefaultFaker<LogoReportDto>();
            var logos = logoFaker.Generate(2);


            // The fixed rules give the fake message the values of an open, incoming, e-mail
            // dispatch note of normal priority, so it matches the category the real query filters
            // on.
            var messageResourceFaker = new DefaultFaker<Message>()
                .RuleFor(m => m.Status, m => MessageStatusEnum.Open)
                .RuleFor(m => m.Category, m => MessageCategoryEnum.DispatchNote)
                .RuleFor(m => m.Direction, m => MessageDirectionEnum.Incoming)
                .RuleFor(m => m.TransportWay, m => MessageTransportWayEnum.Email)
                .RuleFor(m => m.Accuracy, m => MessageAccuracyEnum.Exact)
                .RuleFor(m => m.ViewStatus, m => MessageViewStatusEnum.None)
                .RuleFor(m => m.ReminderViewStatus, m => MessageViewStatusEnum.None)
                .RuleFor(m => m.Priority, m => MessagePriorityEnum.Normal);


            // This faker pins state, share status, category and type. Its result, not
            // missionEntity, feeds MissionEntity and so the date and ObjectId parameters.
            var missionResourceFaker = new DefaultFaker<Mission>()
                .RuleFor(m => m.MissionState, m => MissionStateEnum.Active)
                .RuleFor(m => m.MissionShareStatus, m => MissionShareStatusEnum.NotShared)
                .RuleFor(m => m.MissionCategory, m => MissionCategoryEnum.Mission)
                .RuleFor(m => m.MissionType, m => MissionTypeEnum.Fire);


            var mission = missionResourceFaker.Generate();


            var messageResourceMockData = messageResourceFaker.Generate();

            var reportData = new DispatchNoteReportDto()
            {
                Resources = resources,
                Mission = reportMissions,
                LogoAdministration = logos,
                MapFile = logos,
                MapFileAlternative = logos,
                DispatchNote = messageResourceMockData,
                MissionEntity = mission
            };

            // The start date comes from the DTO's MissionEntity, the second faked mission.
            var date = reportData.MissionEntity.StartDate.ToLocalTime();

            var organisationEnum = licenseManager.GetLicense().Result.Organization.Value;
            // Unlike the real path, these strings use the UI culture, and Date joins the date and
            // time strings with ", ".
            var time = DateTimeHelper.ToCultureTimeString(date, localizationProvider.GetUiCulture());
            var dateValue = String.Concat(DateTimeHelper.ToCultureDateString(date, localizationProvider.GetUiCulture()), ", ", DateTimeHelper.ToCultureTimeString(date, localizationProvider.GetUiCulture()));


            // Cleared for the same reason as in CreateReportDataSource, so a preview after a real
            // run leaves no stale parameters.
            Parameters.Clear();

            // Organisation uses EnumHelper.GetDescription instead of a translation key. This set
            // has no DateTime or LastSituationReportDateTime entries, and the dispatch-note date
            // is converted to local time before formatting.
            var parameterList = new List<Tuple<String, String>>
            {
                new Tuple<string, string>("ReportHeader", "CommandX"),
                new Tuple<string, string>("ResourceName", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceName")),
                new Tuple<string, string>("ResourceActualStaff", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceActualStaff")),
                new Tuple<string, string>("ResourceAlarmed", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceAlarmed")),
                new Tuple<string, string>("ResourceMarch", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceMarch")),
                new Tuple<string, string>("ResourceArrived", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceArrived")),
                new Tuple<string, string>("ResourceFinished", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceFinished")),
                new Tuple<string, string>("ResourceStation", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ResourceStation")),
                new Tuple<string, string>("Organisation", EnumHelper.GetDescription(organisationEnum)),
                new Tuple<string, string>("Date", dateValue),
                new Tuple<string, string>("DateHeader", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_DateHeader")),
                new Tuple<string, string>("Time", time),
                new Tuple<string, string>("TimeHeader", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_TimeHeader")),
                new Tuple<string, string>("Title", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_Title")),
                new Tuple<string, string>("AlarmedResources", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_AlarmedResources")),

                new Tuple<String, String>("ObjectId", $"{localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_ObjectId")}: {reportData.MissionEntity?.ObjectId}"),
                new Tuple<String, String>("MissionNo", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_MissionNo")),
                new Tuple<String, String>("AdditionalInformation", localizationProvider.GetLocalizedValue("DispatchNoteReportSubservice_AdditionalInformation")),
                new Tuple<string, string>("YearIdHeader", localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.MissionsTable_YearId))),
                new Tuple<String, String>("LastSituationReport", reportData.DispatchNote?.Text),
                new Tuple<String, String>("LastSituationReportDate",  DateTimeHelper.ToCultureDateString(reportData.DispatchNote?.DateCreated.ToLocalTime(),localizationProvider.GetUiCulture())),
                new Tuple<String, String>("LastSituationReportTime",  DateTimeHelper.ToCultureTimeString(reportData.DispatchNote?.DateCreated.ToLocalTime(),localizationProvider.GetUiCulture())),

            };

            // Builds hidden parameters exactly as the real path does, one per name and value pair.
            foreach (var parameter in parameterList)
            {

                var paramObj = new Parameter();
                paramObj.Visible = false;
                paramObj.Name = parameter.Item1;
                paramObj.Value = parameter.Item2;

                Parameters.Add(paramObj);
            }

            // Returns the faked DTO; Parameters now holds the values matching it.
            return reportData;
        }
    }
}
