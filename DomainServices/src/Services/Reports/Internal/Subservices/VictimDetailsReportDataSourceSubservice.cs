/*
 * Builds the data source for a single victim's details report. CreateReportDataSource checks the
 * print permission, reads the victim id from the parameters, and loads the victim together with
 * its mission, injuries, parameters, transport resource and extended properties. The victim's
 * nullable enums for gender, gender-age, age and transport type become localized strings, which
 * are empty when unset. The loaded mission is stored in the inherited Mission property, and the
 * dummy-data path sets a fake mission there in the same way.
 */
using Bogus;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using Dto.Reports;
using DomainServices.Interfaces.Localization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class VictimDetailsReportDataSourceSubservice : ReportDataSourceSubservice<VictimDetailsReportDto>
    {
        private readonly IRepository<Victim> victimRepository;
        private readonly ILocalizationProvider localizationProvider;
        private Guid victimId;
        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Victims_Print;
        public VictimDetailsReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            victimRepository = serviceProvider.GetRequiredService<IRepository<Victim>>();
            localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
        }
        public override VictimDetailsReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (
                parameters != null &&
                CanPrint()
            )
            {
                // The parameter key is the lowercased variable name, so the dictionary must
                // contain "victimid". A missing key throws KeyNotFoundException, and a value that
                // is not a Guid throws FormatException.
                Guid victimId = new Guid(parameters[nameof(victimId).ToLower()]);
                // Blocks until the async load finishes, and any failure inside it surfaces wrapped
                // in an AggregateException.
                return GetVictimData(victimId).Result;
            }
            else
            {
                // A null parameter dictionary is rejected the same way as a missing print
                // permission.
                throw new ForbiddenOperationException();
            }
        }
        private async Task<VictimDetailsReportDto> GetVictimData(Guid victimId) {
            // Include paths are given as strings. nameof(Mission) yields "Mission", and the last
            // path loads each extended property's Property navigation through the nested path.
            var victim = await victimRepository.GetSingleByIdAsync(victimId,
                nameof(Mission),
                nameof(Victim.Injuries),
                nameof(Victim.Parameters),
                nameof(Victim.TransportResource),
                $"{nameof(Victim.ExtendedProperties)}.{nameof(global::Entitites.EntityExtendedProperty.Property)}"
            );

            var victimReportData = new VictimDetailsReportDto(victim);
            // Stores the victim's mission in the inherited Mission property.
            Mission = victim.Mission;
            // Each nullable enum is wrapped in EnumContract to get its translation key, which is
            // then localized. When the enum is null, the text is the empty string and no lookup
            // happens.
            victimReportData.GenderAsString = victim.GenderEnum != null ? localizationProvider.GetLocalizedValue(new EnumContract<GenderEnum>(victim.GenderEnum.Value).TranslationKey) : "";
            victimReportData.GenderAgeEnumAsString = victim.GenderAgeEnum != null ? localizationProvider.GetLocalizedValue(new EnumContract<VictimGenderAgeEnum>(victim.GenderAgeEnum.Value).TranslationKey) : "";
            victimReportData.AgeAsString = victim.AgeEnum != null ? localizationProvider.GetLocalizedValue(new EnumContract<VictimAgeEnum>(victim.AgeEnum.Value).TranslationKey) : "";
            victimReportData.TransportResource = victim.TransportResource;
            victimReportData.TransportTypeAsString = victim.TransportTypeEnum != null ? localizationProvider.GetLocalizedValue(new EnumContract<VictimTransportTypeEnum>(victim.TransportTypeEnum.Value).TranslationKey) : "";
            return victimReportData;
        }
        /// <summary>
        /// Produces sample data without reading any repository. It builds a fake mission, forces it
        /// to the Mission category, and fakes the DTO. The parameters are ignored.
        /// </summary>
        public override VictimDetailsReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var dummyMission = missionFaker.Generate();
            dummyMission.MissionCategory = MissionCategoryEnum.Mission;
            Mission = dummyMission;

            var dummyReportFaker = new DefaultFaker<VictimDetailsReportDto>();

            // Returning the faker as the DTO depends on an implicit conversion to the DTO type,
            // like the one Bogus's Faker<T> defines, which generates one instance.
            return dummyReportFaker;
        }
    }
}
