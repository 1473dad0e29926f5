/*
 * Builds the data source for a report showing a parent mission together with its child missions.
 * CreateReportDataSource checks the parameters and the print right, reads the mission id, fetches
 * the current user session, and blocks on GetReportData. GetReportData loads the mission with its
 * station, its priority and its children with their priorities, then sets the inherited Mission
 * property. It maps the parent and each child to a row with localized state text and counts how
 * many children are active and how many are finished. CreateReportDummyData returns a fixed
 * one-child preview and replaces the inherited Parameters with hidden header values.
 */
using Bogus;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using Microsoft.Extensions.DependencyInjection;
using Common.Extensions;
using DomainServices.Interfaces.Security.Licenses;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class MultiMissionOverviewReportDataSourceSubservice : ReportDataSourceSubservice<MultiMissionOverviewReportDto>
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<Mission> missionRepository;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILicenseManager licenseManager;

        private Guid missionId;

        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Mission_Print ;

        public MultiMissionOverviewReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider == null)
                return;
            // GetRequiredService throws for an unregistered service, so construction fails early.
            licenseManager = serviceProvider.GetRequiredService<ILicenseManager>();
            localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            userSessionManager = serviceProvider.GetRequiredService<IUserSessionManager>();
            missionRepository = serviceProvider.GetRequiredService<IRepository<Mission>>();
        }

        public override MultiMissionOverviewReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            // A null dictionary and a missing print right both throw ForbiddenOperationException.
            if ((parameters == null) || !CanPrint())
                throw new ForbiddenOperationException();
            // The key is looked up as "missionid"; a missing key or a malformed GUID throws. Both
            // of the following calls block through .Result.
            var missionId = new Guid(parameters["missionId".ToLower()]);
            var userSession = userSessionManager.GetCurrentUserSession().Result;
            return GetReportData(missionId, userSession.SiteId).Result;
        }

        private async Task<MultiMissionOverviewReportDto> GetReportData(Guid missionId, Guid? siteId)
        {
            var mission = await missionRepository.GetMany(m => m.Id == missionId)
                .Include(m => m.MainDepartmentStation)
                .Include(m => m.Priority)
                .Include(m => m.ChildMissions)
                .ThenInclude(m => m.Priority)
                .FirstOrDefaultAsync();
            // An unknown id throws ArgumentNullException naming mission instead of producing an
            // empty report.
            if (mission == null)
                throw new ArgumentNullException(nameof(mission));
            Mission = mission;

            // When ChildMissions is null, the child list is null and both counts are 0. States
            // other than Active and Finished fall into neither count: children Active, Finished,
            // Active give an open count of 2 and a finished count of 1.
            var result = new MultiMissionOverviewReportDto
            {
                ParentMission = new MultiMissionOverviewReportMissionDto(mission, localizationProvider.GetLocalizedValue(mission.MissionState.GetTranslationKey())),
                ChildMissions = mission.ChildMissions?.Select(m => new MultiMissionOverviewReportMissionDto(m, localizationProvider.GetLocalizedValue(m.MissionState.GetTranslationKey()))).ToList(),
                MissionOpenCount = mission.ChildMissions?.Count(m => m.MissionState == MissionStateEnum.Active) ?? 0,
                MissionFinishedCount = mission.ChildMissions?.Count(m => m.MissionState == MissionStateEnum.Finished) ?? 0
            };

            return result;
        }

        /// <summary>
        /// Unlike the message preview, this path calls the license manager and the localization
        /// provider, so it needs the services resolved in the constructor.
        /// </summary>
        public override MultiMissionOverviewReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            Mission = missionFaker.Generate();
            Mission.MissionCategory = MissionCategoryEnum.Mission;

            var logoFaker = new DefaultFaker<LogoReportDto>();
            var logos = logoFaker.Generate(2);

            var missionInnerFake = new DefaultFaker<Mission>()
                .RuleFor(m => m.MissionState, _ => MissionStateEnum.Active)
                .RuleFor(m => m.MissionShareStatus, _ => MissionShareStatusEnum.FullyShared)
                .RuleFor(m => m.MissionCategory, _ => MissionCategoryEnum.Mission)
                .RuleFor(m => m.MissionType, _ => MissionTypeEnum.Technical);
            var missionInner = missionInnerFake.Generate();

            // Preview values are fixed: the parent is shown as "Aktiv", one child as "Passiv", and
            // the counts 1 and 0 are set directly instead of being computed.
            MultiMissionOverviewReportDto result = new MultiMissionOverviewReportDto
            {
                ParentMission = new MultiMissionOverviewReportMissionDto(Mission, "Aktiv"),
                ChildMissions = [new MultiMissionOverviewReportMissionDto(missionInner, "Passiv")],
                MissionOpenCount = 1,
                MissionFinishedCount = 0
            };

            var organizationType = licenseManager.GetLicense().Result.Organization.Value;

            var additionaParameters = new List<Tuple<string, string>>()
            {
                new("ReportHeader", "CommandX"),
                new("YearIdHeader", localizationProvider.GetLocalizedValue("MissionsTable_YearId"))
            };

            // Clearing first means repeated calls replace the parameters rather than pile them up.
            // Each tuple becomes a hidden report parameter named by Item1 with value Item2, here a
            // report header text and the localized YearId column header.
            Parameters.Clear();
            foreach (var p in additionaParameters)
            {
                Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter
                {
                    Visible = false,
                    Name = p.Item1,
                    Value = p.Item2
                });
            }

            return result;
        }

    }
}
