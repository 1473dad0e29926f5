/*
 * Builds the data object and hidden report parameters for a printable enforcement report of one
 * mission's organogram. CreateReportDataSource reads the mission id and optional parent area id
 * from the request, checks print rights, and awaits GetData synchronously. GetData loads the
 * mission's enforcement information, the leader area (GetLeader), the mission details
 * (GetMissionInfo), the sector areas under the parent and the parent's contacts. It then converts
 * dates to local time and numbers the sectors. The caller then copies header values into report
 * parameters. CreateReportDummyData fills the same shapes with generated values for the designer.
 */
using System.Linq.Expressions;
using Bogus;
using Common;
using Common.Attributes;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using Common.Exceptions;
using Common.Enums.EntityEnums;

namespace Services.Reports.Internal.Subservices;

[HighlightedClass]
public class EnforcementReportDataSourceSubservice : ReportDataSourceSubservice<EnforcementReportDto>
{
    /// <summary>
    /// Repository of organogram areas, used both to find the leader area and to list the sectors.
    /// </summary>
    private readonly IRepository<OrganogramArea> enforcementRepository;
    private readonly IRepository<EnforcementContact> enforcementContactRepository;
    private readonly ILocalizationProvider localizationProvider;
    private readonly IRepository<MissionEnforcementInformation> missionEnforcementInformationsRepository;

    public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Organogram_Print;
    /// <summary>
    /// Set at the start of each CreateReportDataSource call and kept on the instance afterwards.
    /// </summary>
    private Guid missionId;
    /// <summary>
    /// Reset to null on each CreateReportDataSource call and set only when a parseable parent id is
    /// supplied. CreateReportDummyData also reads it to decide the second leading-sector row.
    /// </summary>
    private Guid? parentId;
    private readonly IRepository<Mission> missionRepository;
    
    /// <summary>
    /// With a null provider the base is still constructed but every repository and the localization
    /// provider stay null, so any data call would fail.
    /// </summary>
    public EnforcementReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        if (serviceProvider != null)
        {
            this.enforcementRepository = serviceProvider.GetRequiredService<IRepository<OrganogramArea>>();
            this.enforcementContactRepository = serviceProvider.GetRequiredService<IRepository<EnforcementContact>>();
            this.localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            this.missionEnforcementInformationsRepository = serviceProvider.GetRequiredService<IRepository<MissionEnforcementInformation>>();
            this.missionRepository = serviceProvider.GetRequiredService<IRepository<Mission>>();
        }
    }

    /// <summary>
    /// Throws ForbiddenOperationException when parameters is null or CanPrint returns false. Keys
    /// are the lower-cased field names, so the mission id comes from "missionid" and the parent
    /// from "parentid".
    /// </summary>
    public override EnforcementReportDto CreateReportDataSource(Dictionary<string, string> parameters)
    {
        if (parameters != null && this.CanPrint())
        {
            // A missing "missionid" key throws KeyNotFoundException from the dictionary indexer,
            // and a malformed value throws FormatException from the Guid constructor.
            this.missionId = new Guid(parameters[nameof(this.missionId).ToLower()]);
            this.parentId = null;

             //Multi sector -> parameters won't contain parentId
            if (parameters.ContainsKey(nameof(this.parentId).ToLower()))
            {
                // This local shadows the field only inside this block. An unparseable value is
                // ignored and leaves the field null, so the report falls back to the top-level
                // view.
                string parentId = parameters[nameof(this.parentId).ToLower()];
                Guid parentIdGuid;
                if (Guid.TryParse(parentId, out parentIdGuid))
                    this.parentId = parentIdGuid;
            }
            
            // Here parentId is the field, not the block-local string above. The async work is
            // awaited synchronously through Result.
            var result = GetData(missionId, parentId).Result;

            // Clearing first keeps repeated calls on the same instance from adding a second
            // parameter with the same name.
            this.Parameters.Clear();
            // Header values for the report layout. The nameof entries resolve to
            // "LeaderContactType1" and "LeaderContactType2" without evaluating Leader, so they are
            // safe even when Leader is null. Date values are formatted after GetData has converted
            // them to local time.
            var reportParameters = new List<Tuple<string, string>> {
                new Tuple<string, string>("MissionDefinitionValue", result.Mission.MissionDefinitionValue),
                new Tuple<string, string>("MissionAlarmDetailValue", result.Mission.MissionAlarmDetailValue),
                new Tuple<string, string>("AzValue", result.EnforcementInformations?.PoliceOrganogramReferenceNumber),
                new Tuple<string, string>("LastEditDateValue", result.EnforcementInformations?.PoliceOrganogramLastEditDate?.ToString(DateTimeHelper.ReportDateTimeFormat)),
                new Tuple<string, string>("MissionCreationUserValue", result.EnforcementInformations?.PoliceOrganogramCreatedUserName),
                new Tuple<string, string>("MissionCreationDateValue", result.EnforcementInformations?.PoliceOrganogramDate?.ToString(DateTimeHelper.ReportDateTimeFormat)),
                new Tuple<string, string>("LeadingSectorFirstRow", localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_PoliceChief))),
                new Tuple<string, string>("LeadingSectorSecondRow", this.parentId.HasValue ? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_Leader)) : string.Empty),
                new Tuple<string, string>("LeaderNameValue", result.Leader?.LeaderNameValue),
                new Tuple<string, string>(nameof(result.Leader.LeaderContactType1), result.Leader?.LeaderContactType1 ?? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Phone))),
                new Tuple<string, string>("LeaderContactValue1", result.Leader?.LeaderContact1),
                new Tuple<string, string>(nameof(result.Leader.LeaderContactType2), result.Leader?.LeaderContactType2 ?? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Fax))),
                new Tuple<string, string>("LeaderContactValue2", result.Leader?.LeaderContact2)
            };

            // Each pair becomes a hidden report parameter named by Item1, with Item2 as its value.
            foreach (Tuple<string, string> item in reportParameters)
            {
                Parameter param = new Parameter();
                param.Visible = false;
                param.Name = item.Item1;
                param.Value = item.Item2;
                this.Parameters.Add(param);
            }

            return result;
        }
        else
            throw new ForbiddenOperationException();
    }

    /// <summary>
    /// Stores the loaded entity in the inherited Mission property as a side effect before returning
    /// its alarm definition and detail.
    /// </summary>
    private async Task<EnforcementReportMissionDto> GetMissionInfo(Guid missionId)
    {
        Mission mission = await missionRepository.GetSingleByIdAsync(missionId);
        this.Mission = mission;
        
        return new EnforcementReportMissionDto {
            MissionAlarmDetailValue = mission.AlarmDetail,
            MissionDefinitionValue = mission.AlarmDefinition
        };
    }

    /// <summary>
    /// Without a parent, the leader is the mission's area of type Enforcement. With a parent, it is
    /// the area whose id equals that parent. Either lookup can yield null, and every member below
    /// handles that through null-conditional access.
    /// </summary>
    private async Task<EnforcementReportLeaderDto> GetLeader(Guid missionId, Guid? parentId)
    {
        OrganogramArea leaderArea;
        if(parentId.HasValue == false)
            leaderArea = (await enforcementRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId && a.Type == OrganogramAreaTypeEnum.Enforcement));
        else
            leaderArea = (await enforcementRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId && a.Id == parentId.Value));
        
        // Missing contact types fall back to the localized Phone and Fax labels. The name is the
        // area's Leader field only for an Enforcement-type area, otherwise the area's Name. For
        // example, a sector chosen as parent shows its sector name as the leader name.
        EnforcementReportLeaderDto leader = new EnforcementReportLeaderDto
        {
            LeaderContactType1 = leaderArea?.ContactType1 == null ? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Phone)):  localizationProvider.GetLocalizedValue(leaderArea?.ContactType1.Value.GetTranslationKey()),
            LeaderContactType2 =  leaderArea?.ContactType2 == null ? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Fax)) : localizationProvider.GetLocalizedValue(leaderArea?.ContactType2.Value.GetTranslationKey()),
            LeaderNameValue =  (leaderArea != null && leaderArea.Type == OrganogramAreaTypeEnum.Enforcement) ? leaderArea?.Leader : leaderArea?.Name,
            LeaderSectorFirstRow = leaderArea?.Name,
            LeaderSectorSecondRow = leaderArea?.Name,
            LeaderContact1 = leaderArea?.Contact1,
            LeaderContact2 = leaderArea?.Contact2,
        };

        return leader;
    }
    
    private async Task<EnforcementReportDto> GetData(Guid missionId, Guid? parentId)
    {
        // Loads the mission's enforcement information with its PoliceOrganogramDepartment
        // navigation included. This may be null when none exists.
        MissionEnforcementInformation? enforcementInformations = await missionEnforcementInformationsRepository.GetFirstOrDefaultAsync(a => a.MissionId == missionId, "PoliceOrganogramDepartment");

        // These lookups are awaited one after another, not in parallel, so they never run at the
        // same time on the shared repositories.
        EnforcementReportLeaderDto leader = await GetLeader(missionId, parentId);
        EnforcementReportMissionDto mission = await GetMissionInfo(missionId);

       // Sectors are the direct children of the chosen parent (null parent means top level),
       // leaving out Enforcement, Command and Group areas and soft-deleted rows, in SortingIndex order.
       IQueryable<OrganogramArea>? enforcementAreas =
            enforcementRepository.GetMany(a =>
            a.MissionId == missionId &&
            a.Type != OrganogramAreaTypeEnum.Enforcement &&
            a.Type != OrganogramAreaTypeEnum.Command &&
            a.Type != OrganogramAreaTypeEnum.Group &&
            a.ParentAreaId == parentId &&
            a.DeleteDate == null
            ).Include(a => a.EnforcementAreaTasks).OrderBy(a => a.SortingIndex);
            
        // The projection calls the localization provider per row. Tasks are joined with CRLF in
        // creation order, the marker is "latitude, longitude", and Order is a placeholder replaced
        // by the numbering loop below.
        List<EnforcementReportAreaDto>? areas = await enforcementAreas.Select(
            a => new EnforcementReportAreaDto
            {
                Name = a.Name,
                Contact1 = a.Contact1,
                Contact2 = a.Contact2,
                ContactTypeString1 = a.ContactType1.HasValue ? localizationProvider.GetLocalizedValue(a.ContactType1.Value.GetTranslationKey()) : localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Phone)),
                ContactTypeString2 = a.ContactType2.HasValue ? localizationProvider.GetLocalizedValue(a.ContactType2.Value.GetTranslationKey()) : localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Fax)),
                Leader = a.Leader,
                MainTask = a.MainTask,
                MarkerLocation = $"{a.MapLatitude}, {a.MapLongitude}",
                MapAddress = a.MapAddress,
                Order = 1,
                SubtasksString = string.Join("\r\n", a.EnforcementAreaTasks.OrderBy(x => x.DateCreated).Select(a => a.Text)),
                TimeAndPlace = a.TimeAndPlace,
                Resources = a.Resources
            }).ToListAsync();

        // Contacts belonging to the parent area, or to no area when parentId is null. PoliceUnit
        // and PoliceCommunication contacts get sort key 0 and all others key 1, then each group is
        // sorted by Order.
        IQueryable<EnforcementContact>? parentAreaContacts = enforcementContactRepository.GetMany(
            a => a.MissionId == missionId && a.OrganogramAreaId == parentId)
            .OrderBy(a => a.Type == EnforcementContactTypeEnum.PoliceUnit || a.Type == EnforcementContactTypeEnum.PoliceCommunication ? 0 : 1)
            .ThenBy(a => a.Order);

        // The phone text is prefixed with the localized Phone label, or empty when there is no
        // phone. The role falls back to the localized contact type, and the user falls back to
        // ExternalContact when Name is empty.
        List<EnforcementReportContactDto>? parentAreaContactsList = await parentAreaContacts.Select(
            a =>  new EnforcementReportContactDto
            {
                ContactType = ((int)a.Type),
                SelectedContact = !string.IsNullOrEmpty(a.Phone) ? $"{localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Phone))}: {a.Phone}" : "",
                SelectedRole = a.RoleName == null ?  localizationProvider.GetLocalizedValue(a.Type.GetTranslationKey()) : a.RoleName,
                SelectedUser = string.IsNullOrEmpty(a.Name) ? a.ExternalContact : a.Name
            }).ToListAsync();
        
        // Converts the stored timestamps to local time on the loaded entity, so the dates later
        // formatted into report parameters appear in local time.
        if (enforcementInformations != null)
        {
            enforcementInformations.DateModified = enforcementInformations.DateModified.ToLocalTime();
            enforcementInformations.DateCreated = enforcementInformations.DateCreated.ToLocalTime();

            if (enforcementInformations.PoliceOrganogramDate.HasValue)
                enforcementInformations.PoliceOrganogramDate = enforcementInformations.PoliceOrganogramDate.Value.ToLocalTime();

            if (enforcementInformations.PoliceOrganogramLastEditDate.HasValue)
                enforcementInformations.PoliceOrganogramLastEditDate = enforcementInformations.PoliceOrganogramLastEditDate.Value.ToLocalTime();
        }

        // The sorted contact list is split by type: PoliceUnit contacts become ResourcesContacts
        // and every other type goes to CommandContacts. Because of the earlier ordering,
        // CommandContacts starts with PoliceCommunication entries.
        EnforcementReportDto? result = new EnforcementReportDto
        {
            CommandContacts = parentAreaContactsList.Where(a => a.ContactType != (int)EnforcementContactTypeEnum.PoliceUnit).ToList(),
            Sectors = areas.ToList(),
            ResourcesContacts = parentAreaContactsList.Where(a => a.ContactType == (int)EnforcementContactTypeEnum.PoliceUnit).ToList(),
            Leader = leader,
            EnforcementInformations = enforcementInformations,
            Mission = mission
        };

        // Renumbers sectors from zero in their SortingIndex order. For example, three sectors get
        // Order 0, 1 and 2, replacing the constant 1 set in the projection.
        int i = 0;
        foreach (EnforcementReportAreaDto? item in result.Sectors)
        {
            item.Order = i;
            i++;
        }

        return result;
    }

    /// <summary>
    /// Data for dummy report generated in designer window
    /// </summary>
    public override EnforcementReportDto CreateReportDummyData(Dictionary<string, string> parameters)
    {
        // The generated mission is stored in the inherited Mission property, as the live path
        // does, with its category forced to Mission.
        Mission mission = new DefaultFaker<Mission>().Generate();
        mission.MissionCategory = MissionCategoryEnum.Mission;
        this.Mission = mission;

        // Ten sectors and ten command contacts are generated, but only two resource contacts.
        List<EnforcementReportAreaDto>? sectorList = new DefaultFaker<EnforcementReportAreaDto>().Generate(10);
        List<EnforcementReportContactDto>? contactList = new DefaultFaker<EnforcementReportContactDto>().Generate(10);
        MissionEnforcementInformation? enforcementInformation = new DefaultFaker<MissionEnforcementInformation>().Generate();
        EnforcementReportLeaderDto? leader = new DefaultFaker<EnforcementReportLeaderDto>().Generate();
        List<EnforcementReportContactDto>? resouceContactList = new DefaultFaker<EnforcementReportContactDto>().Generate(2);
        EnforcementReportMissionDto? missionInfo = new DefaultFaker<EnforcementReportMissionDto>().Generate();

        // Parameter names match those of the live path, so designer previews bind to the same
        // fields. The second leading-sector row depends on whatever parentId the last
        // CreateReportDataSource call left, and is empty on a fresh instance.
        this.Parameters.Clear();
        List<Tuple<string, string>>? reportParameters = new List<Tuple<string, string>> {
                new Tuple<string, string>(nameof(missionInfo.MissionDefinitionValue), missionInfo.MissionDefinitionValue),
                new Tuple<string, string>(nameof(missionInfo.MissionAlarmDetailValue), missionInfo.MissionAlarmDetailValue),
                new Tuple<string, string>("AzValue", enforcementInformation.PoliceOrganogramReferenceNumber),
                new Tuple<string, string>("LastEditDateValue", enforcementInformation.PoliceOrganogramLastEditDate?.ToString(DateTimeHelper.ReportDateTimeFormat)),
                new Tuple<string, string>("MissionCreationUserValue", enforcementInformation.PoliceOrganogramCreatedUserName),
                new Tuple<string, string>("MissionCreationDateValue", enforcementInformation.PoliceOrganogramDate?.ToString(DateTimeHelper.ReportDateTimeFormat)),
                new Tuple<string, string>("LeadingSectorFirstRow", localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_PoliceChief))),
                new Tuple<string, string>("LeadingSectorSecondRow", this.parentId.HasValue ? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_Leader)) : string.Empty),
                new Tuple<string, string>("LeaderNameValue", leader.LeaderNameValue),
                new Tuple<string, string>(nameof(leader.LeaderContactType1), leader.LeaderContactType1 ?? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Phone))),
                new Tuple<string, string>("LeaderContactValue1", leader.LeaderContact1),
                new Tuple<string, string>(nameof(leader.LeaderContactType2), leader.LeaderContactType2 ?? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.PoliceOrganogramAreaContactTypeEnum_Fax))),
                new Tuple<string, string>("LeaderContactValue2", leader.LeaderContact2)
            };

        // Same hidden-parameter conversion as in CreateReportDataSource.
        foreach (Tuple<string, string> item in reportParameters)
        {
            Parameter param = new Parameter();
            param.Visible = false;
            param.Name = item.Item1;
            param.Value = item.Item2;
            this.Parameters.Add(param);
        }

        // Unlike the live path, sector Order values come from the generator and are not
        // renumbered.
        return new EnforcementReportDto
        {
            CommandContacts = contactList,
            Leader = leader,
            Mission = missionInfo,
            EnforcementInformations = enforcementInformation,
            ResourcesContacts = resouceContactList,
            Sectors = sectorList
        };
    }
}
