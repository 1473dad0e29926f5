/*
 * Builds the data and hidden report parameters for the communication plan report of one mission.
 * CreateReportDataSource checks print permission, reads the mission id from the request parameters
 * and blocks on GetData. GetData queries the enforcement information, the leader area, the
 * mission, the sector areas and the enforcement contacts, and joins them into one DTO. Header
 * values from that DTO are then copied into the base Parameters collection. CreateReportDummyData
 * fills the same DTO and parameter names with generated values. The parentId field scopes the
 * sector, contact and leader lookups.
 */
using System.Linq.Expressions;
using Bogus;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Reports;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using DomainServices.Dto.Reports;
using Dto.Reports;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DomainModel.Entitites;
using DomainServices.Interfaces.Localization;

namespace Services.Reports.Internal.Subservices
{
	/// <summary>
	/// Report data source subservice for communication plan report
	/// </summary>
	[HighlightedClass]
	public class CommunicationPlanReportDataSourceSubservice : ReportDataSourceSubservice<CommunicationPlanReportDto>
	{
		private readonly IRepository<OrganogramArea> organogramRepository;
		private readonly ILocalizationProvider localizationProvider;

		private readonly IRepository<MissionEnforcementInformation>
			missionEnforcementInformationsRepository;

		private readonly IRepository<OrganogramArea> enforcementRepository;
		private readonly IRepository<EnforcementContact> enforcementContactRepository;

		/// <summary>
		/// Only its name is used: nameof(missionId).ToLower() gives the dictionary key "missionid"
		/// that CreateReportDataSource reads, so renaming this field changes the key callers must
		/// send.
		/// </summary>
		private Guid missionId;
		/// <summary>
		/// Scopes the report to one organogram area. When null, top-level sectors and contacts
		/// without an area are selected and the Command area is the leader. When set, the children
		/// and contacts of that area are selected and the area itself is the leader.
		/// </summary>
		private Guid? parentId;

		private readonly IRepository<Mission> missionRepository;

		/// <summary>
		/// <see cref="ReportDataSourceSubservice{T}.PrintPermition" />
		/// </summary>
		public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Organogram_Print;

		/// <summary>
		/// Costructor for class CommunicationPlanReportDataSourceSubservice.
		/// </summary>
		public CommunicationPlanReportDataSourceSubservice(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			// With a null provider nothing is resolved and every repository and the localization
			// provider stay null.
			if (serviceProvider != null)
			{
				enforcementRepository = serviceProvider.GetRequiredService<IRepository<OrganogramArea>>();
				enforcementContactRepository = serviceProvider.GetRequiredService<IRepository<EnforcementContact>>();
				localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();

				missionEnforcementInformationsRepository =
					serviceProvider.GetRequiredService<IRepository<MissionEnforcementInformation>>();
				missionRepository = serviceProvider.GetRequiredService<IRepository<Mission>>();
			}
		}

		/// <summary>
		/// <see cref="ReportDataSourceSubservice{T}.CreateReportDataSource" />
		/// </summary>
		public override CommunicationPlanReportDto CreateReportDataSource(
			Dictionary<string, string> parameters)
		{
			// Permission is checked before any parameter is read. After that, a missing
			// "missionid" key throws KeyNotFoundException and a malformed value throws
			// FormatException from the Guid constructor.
			if (parameters == null || !CanPrint())
				throw new ForbiddenOperationException();

			var id = new Guid(parameters[nameof(missionId).ToLower()]);

			// Result blocks until all queries finish, so an exception thrown inside GetData
			// reaches the caller wrapped in an AggregateException.
			var data = GetData(id).Result;

			// Clearing first keeps parameters from an earlier call on the same instance from
			// piling up. Each tuple becomes a hidden Parameter that the report layout binds to by
			// name. Missing enforcement information gives null values, and dates use the shared
			// report format.
			Parameters.Clear();
			new List<Tuple<string, string>>
			{
				new(nameof(data.Mission.MissionDefinitionValue),
					data.Mission.MissionDefinitionValue),
				new(nameof(data.Mission.MissionAlarmDetailValue),
					data.Mission.MissionAlarmDetailValue),
				new("AzValue", data.EnforcementInformations?.PoliceOrganogramReferenceNumber),
				new("LastEditDateValue",
					data.EnforcementInformations?.PoliceOrganogramLastEditDate?.ToString(DateTimeHelper
						.ReportDateTimeFormat)),
				new("MissionCreationUserValue", data.EnforcementInformations?.PoliceOrganogramCreatedUserName),
				new("MissionCreationDateValue",
					data.EnforcementInformations
						?.PoliceOrganogramDate?.ToString(DateTimeHelper.ReportDateTimeFormat)),
				new("LeadingSectorFirstRow",
					localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_PoliceChief))
				),
				new("LeadingSectorSecondRow",
					parentId.HasValue
						? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_Leader))
						: string.Empty),
				new("LeaderNameValue", data.Leader?.LeaderNameValue)
			}.ForEach(c =>
			{
				Parameter p = new Parameter();
				p.Visible = false;
				p.Name = c.Item1;
				p.Value = c.Item2;
				Parameters.Add(p);
			});
			return data;
		}

		/// <summary>
		/// Create dummy data for communication plan report
		/// </summary>
		public override CommunicationPlanReportDto CreateReportDummyData(
			Dictionary<string, string> parameters)
		{
			// Sets the base Mission entity, as GetMissionInfo does on the real path, and forces
			// its category to Mission. The lists hold 10 sectors, 10 command contacts and 2
			// resource contacts.
			Mission = new DefaultFaker<Mission>().Generate();
			Mission.MissionCategory = MissionCategoryEnum.Mission;
			List<CommunicationPlanContactDto> sectors = new DefaultFaker<CommunicationPlanContactDto>().Generate(10);
			List<EnforcementReportContactDto> commands =
				new DefaultFaker<EnforcementReportContactDto>().Generate(10);
			MissionEnforcementInformation enforcemenentInformations =
				new DefaultFaker<MissionEnforcementInformation>().Generate();
			Dto.Reports.CommunicationPlanReportLeaderDto leader =
				new DefaultFaker<CommunicationPlanReportLeaderDto>().Generate();
			List<EnforcementReportContactDto> resourcesContacts =
				new DefaultFaker<EnforcementReportContactDto>().Generate(2);
			EnforcementReportMissionDto mission = new DefaultFaker<EnforcementReportMissionDto>().Generate();

			// Uses the same parameter names as CreateReportDataSource, so a layout built against
			// dummy data binds the same way. No permission check or parameter lookup happens on
			// this path.
			Parameters.Clear();
			new List<Tuple<string, string>>
			{
				new(nameof(mission.MissionDefinitionValue), mission.MissionDefinitionValue),
				new(nameof(mission.MissionAlarmDetailValue), mission.MissionAlarmDetailValue),
				new("AzValue", enforcemenentInformations.PoliceOrganogramReferenceNumber),
				new("LastEditDateValue",
					enforcemenentInformations.PoliceOrganogramLastEditDate
						?.ToString(DateTimeHelper.ReportDateTimeFormat)),
				new("MissionCreationUserValue", enforcemenentInformations.PoliceOrganogramCreatedUserName),
				new("MissionCreationDateValue",
					enforcemenentInformations.PoliceOrganogramDate?.ToString(DateTimeHelper
						.ReportDateTimeFormat)),
				new("LeadingSectorFirstRow",
					localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_PoliceChief))
				),
				new("LeadingSectorSecondRow",
					parentId.HasValue
						? localizationProvider.GetLocalizedValue(nameof(global::Common.Resources.Resource.EnforcementReportSubservice_Leader))
						: string.Empty),
				new("LeaderNameValue", leader.LeaderNameValue)
			}.ForEach(c =>
			{
				Parameter p = new Parameter();
				p.Visible = false;
				p.Name = c.Item1;
				p.Value = c.Item2;
				Parameters.Add(p);
			});

			return new CommunicationPlanReportDto
			{
				CommandContacts = commands,
				Leader = leader,
				Mission = mission,
				EnforcementInformations = enforcemenentInformations,
				ResourcesContacts = resourcesContacts,
				Sectors = sectors,
			};
		}

		private async Task<CommunicationPlanReportDto> GetData(Guid missionId)
		{
			// The department navigation is loaded with the row. A mission without enforcement
			// information yields null here, which leaves the header values null and makes
			// GetMissionInfo fall back to the mission's own modification date.
			var enforcemenentInformations = await missionEnforcementInformationsRepository
				.GetFirstOrDefaultAsync(a => a.MissionId == missionId, "PoliceOrganogramDepartment");

			var leader = await GetLeader(missionId, parentId);

			// Receives DateModified as loaded, before the local-time conversion further down.
			var missionInfo =
				await GetMissionInfo(missionId, enforcemenentInformations?.DateModified);

			// Sectors are the mission's non-deleted areas directly under parentId, excluding
			// Command, Group and Dispatch areas, in SortingIndex order. Phone takes the first
			// contact slot marked as phone: ContactType1 = Phone gives Contact1, otherwise
			// ContactType2 = Phone gives Contact2, and neither gives null.
			var sectors = await enforcementRepository.GetMany(
					a => a.MissionId == missionId
					     && (a.Type != OrganogramAreaTypeEnum.Command
					         && a.Type != OrganogramAreaTypeEnum.Group
					         && a.Type != OrganogramAreaTypeEnum.Dispatch)
					     && a.ParentAreaId == parentId
					     && !a.DeleteDate.HasValue)
				.Include(a => a.EnforcementAreaTasks)
				.OrderBy(a => a.SortingIndex)
				.Select(a => new CommunicationPlanContactDto
				{
					Name = a.Name,
					CallSign = a.RadioCall,
					RadioGroups = a.RadioChannel,
					Role = a.Leader,
					Phone = a.ContactType1 == PoliceOrganogramAreaContactTypeEnum.Phone
						? a.Contact1
						: a.ContactType2 == PoliceOrganogramAreaContactTypeEnum.Phone
							? a.Contact2
							: null,
					Fax = a.Fax,
					Email = a.Email,
					Order = a.Order,
					Leader = a.Leader,
				})
				.ToListAsync();

			// Contacts of the Contact or Command type sort first (key 0), then every other type (key
			// 1), and Order breaks ties within each group. A null parentId matches only contacts
			// with no OrganogramAreaId.
			var commands = await enforcementContactRepository
				.GetMany(a => a.MissionId == missionId && a.OrganogramAreaId == parentId)
				.OrderBy(a => (int)a.Type == (int)EnforcementContactTypeEnum.Contact
				              || (int)a.Type == (int)EnforcementContactTypeEnum.Command
					? 0
					: 1)
				.ThenBy(a => a.Order)
				.Select(a => new EnforcementReportContactDto
				{
					ContactType = (int)a.Type,
					SelectedContact = a.Phone,
					SelectedRole = a.RoleName ??
					               localizationProvider.GetLocalizedValue(
						               EnumHelper.GetTranslationKey(a.Type)),
					SelectedUser = string.IsNullOrEmpty(a.Name) ? a.ExternalContact : a.Name,
					ServiceType = a.ServiceType,
				})
				.ToListAsync();

			// DateTime.ToLocalTime treats values of Unspecified kind as UTC, so the stored dates
			// are read as UTC. The two nullable dates, which feed the report header, are converted
			// only when present.
			if (enforcemenentInformations != null)
			{
				enforcemenentInformations.DateModified = enforcemenentInformations.DateModified.ToLocalTime();
				enforcemenentInformations.DateCreated = enforcemenentInformations.DateCreated.ToLocalTime();
				if (enforcemenentInformations.PoliceOrganogramDate.HasValue)
					enforcemenentInformations.PoliceOrganogramDate =
						enforcemenentInformations.PoliceOrganogramDate.Value.ToLocalTime();
				if (enforcemenentInformations.PoliceOrganogramLastEditDate.HasValue)
					enforcemenentInformations.PoliceOrganogramLastEditDate =
						enforcemenentInformations.PoliceOrganogramLastEditDate.Value.ToLocalTime();
			}

			// Contact-type entries become ResourcesContacts and all other types become
			// CommandContacts. Where keeps the sorted order, so Command entries lead
			// CommandContacts.
			var dto = new CommunicationPlanReportDto
			{
				CommandContacts = commands.Where(a => a.ContactType != (int)EnforcementContactTypeEnum.Contact).ToList(),
				Sectors = sectors.ToList(),
				ResourcesContacts = commands.Where(a => a.ContactType == (int)EnforcementContactTypeEnum.Contact).ToList(),
				Leader = leader,
				EnforcementInformations = enforcemenentInformations,
				Mission = missionInfo
			};

			// Overwrites each sector's Order with its position in SortingIndex order. For example,
			// three sectors with stored Order 5, 2 and 9 become 0, 1 and 2.
			var order = 0;
			foreach (var sector in dto.Sectors)
			{
				sector.Order = order;
				order++;
			}

			return dto;
		}

		/// <summary>
		/// Without parentId, the first Command area of the mission is the leader and its Leader
		/// field gives the name. With parentId, the area with that id is used, and its Name is
		/// shown unless it is itself a Command area. Phone follows the same slot rule as the sector
		/// query. If no area matches, a DTO with all fields null is still returned.
		/// </summary>
		private async Task<CommunicationPlanReportLeaderDto> GetLeader(Guid missionId, Guid? parentId)
		{
			OrganogramArea? leader;
			if (!parentId.HasValue)
				leader = await enforcementRepository.GetFirstOrDefaultAsync(a =>
					a.MissionId == missionId && a.Type == OrganogramAreaTypeEnum.Command);
			else
				leader = await enforcementRepository.GetFirstOrDefaultAsync(a =>
					a.MissionId == missionId
					&& a.Id == parentId.Value);
			return new CommunicationPlanReportLeaderDto
			{
				LeaderNameValue = leader is { Type: OrganogramAreaTypeEnum.Command }
					? leader?.Leader
					: leader?.Name,
				CallSign = leader?.RadioCall,
				RadioGroups = leader?.RadioChannel,
				Phone = leader?.ContactType1 == PoliceOrganogramAreaContactTypeEnum.Phone
					? leader?.Contact1
					: leader?.ContactType2 == PoliceOrganogramAreaContactTypeEnum.Phone
						? leader?.Contact2
						: null
			};
		}

		private async Task<EnforcementReportMissionDto> GetMissionInfo(Guid missionId,
			DateTime? modifiedDate = default)
		{
			// Loads the mission with its department and stores the entity in the base Mission
			// property as a side effect.
			var mission = await missionRepository.GetSingleByIdAsync(missionId, nameof(Mission.PoliceOrganogramDepartment));
			Mission = mission;

			// Both dates are formatted for the UI culture. ModifiedDateString uses the enforcement
			// information's modification date when one is given, otherwise the mission's own
			// DateModified.
			return new EnforcementReportMissionDto
			{
				MissionAlarmDetailValue = mission.AlarmDetail,
				MissionDefinitionValue = mission.AlarmDefinition,
				Department = mission.PoliceOrganogramDepartment?.Name,
				MissionStartDateString =
					Common.DateTimeHelper.FormatDateTime(mission.StartDate, localizationProvider.GetUiCulture()),
				ModifiedDateString =
					Common.DateTimeHelper.FormatDateTime(modifiedDate ?? mission.DateModified, localizationProvider.GetUiCulture()),
			};
		}
	}
}
