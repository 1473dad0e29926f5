/*
 * Builds the data source for an organogram report of one mission, either from its top-level areas
 * or from one chosen area and its surroundings. CreateReportDataSource checks the print permission
 * and reads the mission and optional parent ids, then GetData loads the areas and groups them by
 * type. Loaded areas pass through ConvertToReportDto, which fills in staffing totals and renders
 * symbol images. GetData then sorts the results into header, sector and staging lists and merges
 * the later stagings into the sector list. CreateReportDummyData returns unrelated fake data built
 * with Bogus-based fakers.
 */
using Common.Enums.EntityEnums;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Common.Consts;
using Common.Exceptions;
using MiviZo.SymbolBuilder.Contracts;
using DomainServices.Interfaces.Symbols;
using Microsoft.Extensions.DependencyInjection;
using Bogus;
using SixLabors.Fonts;
using SixLabors.ImageSharp.Drawing.Processing;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class OrganogramReportDataSourceSubservice : ReportDataSourceSubservice<OrganogramReportDto>
    {
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IRepository<Mission> missionRepository;
        private readonly ISymbolWithLabelSubservice symbolWithLabelService;

        /// <summary>
        /// Matches areas whose DeleteDate is unset; the sub-level query compiles it to filter the
        /// children that are already loaded in memory.
        /// </summary>
        protected System.Linq.Expressions.Expression<Func<OrganogramArea, bool>> withoutDeleteDatePredicate
            = organogramArea => organogramArea.DeleteDate == default;

        private Guid? parentId;
        private Guid missionId;

        /// <summary>
        /// A null provider leaves all three repositories and services unset, so report creation
        /// needs a real provider.
        /// </summary>
        public OrganogramReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                missionRepository = serviceProvider.GetRequiredService<IRepository<Mission>>();
                organogramAreaRepository = serviceProvider.GetRequiredService<IRepository<OrganogramArea>>();
                symbolWithLabelService = serviceProvider.GetRequiredService<ISymbolWithLabelSubservice>();
            }
        }

        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Organogram_Print;

        /// <summary>
        /// Keys are looked up in lower case. A missing missionId key throws KeyNotFoundException
        /// and a malformed value throws FormatException. An absent or unparseable parentId falls
        /// back to the home-level report. The async load is blocked on through Result.
        /// </summary>
        public override OrganogramReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters == null || !CanPrint())
            {
                throw new ForbiddenOperationException();
            }

            Guid? parentId = null;
            Guid missionId = new Guid(parameters["missionId".ToLower()]);

            if (parameters.ContainsKey("parentId".ToLower()))
            {
                var value = parameters["parentId".ToLower()];
                if (Guid.TryParse(value, out var guid))
                {
                    parentId = guid;
                }
            }

            return GetData(missionId, parentId).Result;
        }

        /// <summary>
        /// The optional area id chooses between the sub-level and home-level queries. Each type
        /// group is ordered by the stored Order and then renumbered here, which throws away the
        /// stored gaps.
        /// </summary>
        private async Task<OrganogramReportDto> GetData(Guid missionId, Guid? organogramAreaId)
        {
            var sectorsGroupedByType = (
                organogramAreaId != null
                    ? (await this.GetOrganogramSubLevelData(missionId, (Guid)organogramAreaId))
                    : (await this.GetOrganogramHomeLevelData(missionId)))
                .GroupBy(a => a.OrganogramType)
                .ToDictionary(dtos => dtos.Key, dtos => dtos.OrderBy(o => o.Order).ToList());

            // Sets the inherited Mission for the report from the repository; it stays null if the
            // id matches no mission.
            Mission = missionRepository.GetFirstOrDefault(m => m.Id == missionId);

            OrganogramReportDto organogramReportDto = new OrganogramReportDto();

            int order = 1;
            if (sectorsGroupedByType.ContainsKey((int)OrganogramAreaTypeEnum.Sector))
            {
                organogramReportDto.Sector = sectorsGroupedByType[(int)OrganogramAreaTypeEnum.Sector];
                // Sectors are numbered from 1. SectorsAndStagingsForReport relies on this when it
                // looks for the sector just before a staging slot.
                order = 1;
                organogramReportDto.Sector.ForEach(x => x.Order = order++);
            }

            if (sectorsGroupedByType.ContainsKey((int)OrganogramAreaTypeEnum.Staging))
            {
                organogramReportDto.Staging = sectorsGroupedByType[(int)OrganogramAreaTypeEnum.Staging];
                // Stagings are numbered from 0, so the fourth staging gets Order 3, which is the
                // first one SectorsAndStagingsForReport moves into the sector list.
                order = 0;
                organogramReportDto.Staging.ForEach(x => x.Order = order++);
                organogramReportDto.Staging.ForEach(x => x.IsStaging = true);
            }

            if (sectorsGroupedByType.ContainsKey((int)OrganogramAreaTypeEnum.Group))
            {
                organogramReportDto.Header.AddRange(sectorsGroupedByType[(int)OrganogramAreaTypeEnum.Group]);
            }

            if (sectorsGroupedByType.ContainsKey((int)OrganogramAreaTypeEnum.Command))
            {
                organogramReportDto.Header.AddRange(sectorsGroupedByType[(int)OrganogramAreaTypeEnum.Command]);
            }

            // Adds two empty header entries after the groups and commands. The Order values set
            // here are replaced by the renumbering below, so with one group and one command the
            // header ends up as 0, 1, 2, 3.
            organogramReportDto.Header.Add(new OrganogramAreaReportDto() { Order = 2 });
            organogramReportDto.Header.Add(new OrganogramAreaReportDto() { Order = 3 });

            order = 0;
            organogramReportDto.Header.ForEach(x => x.Order = order++);

            organogramReportDto.SectorAndStaging = SectorsAndStagingsForReport(organogramReportDto.Staging, organogramReportDto.Sector);

            return organogramReportDto;
        }

        /// <summary>
        /// Interleaves stagings into the sector sequence, but only when there are more than three.
        /// Stagings with Order 0 to 2 are left out of the result. The staging objects are shared
        /// with the Staging list, so changing their Order also changes it there.
        /// </summary>
        private List<OrganogramAreaReportDto> SectorsAndStagingsForReport(List<OrganogramAreaReportDto> stagings, List<OrganogramAreaReportDto> sectors)
        {
            List<OrganogramAreaReportDto> organogramAreas = new List<OrganogramAreaReportDto>();

            organogramAreas.AddRange(sectors);

            if (stagings.Count > 3)
            {
                foreach (var staging in stagings.Where(o => o.Order >= 3))
                {
                    // Each moved staging goes to slot Order*4-2. For example, staging 3 goes to
                    // slot 10 and staging 4 to slot 14.
                    int order = staging.Order * 4 - 2;
                    // If an entry sits in the slot just before, it is flagged so the layout knows
                    // a staging follows it. Otherwise the list is padded with hidden entries up to
                    // that slot. Example: with five sectors (1 to 5), staging 3 adds hidden
                    // entries 6 to 9 and then takes slot 10.
                    var sector = organogramAreas.Where(o => o.Order == order - 1).FirstOrDefault();

                    if (sector != null)
                    {
                        sector.IsStagingNext = true;
                    }
                    else
                    {
                        var actualMaxOrder = organogramAreas.Any() ? organogramAreas.Max(o => o.Order) : 0;
                        for (int i = actualMaxOrder + 1; i < order; i++)
                        {
                            organogramAreas.Add(new OrganogramAreaReportDto
                            {
                                Order = i,
                                Hidden = true,
                            });
                        }
                    }

                    // Frees the slot by moving every entry at or after it up by one. Example: with
                    // twelve sectors, sector 9 is flagged and sectors 10 to 12 become 11 to 13.
                    // Staging 3 then takes slot 10, and staging 4 flags the entry now at 13.
                    organogramAreas.ForEach(x => x.Order += x.Order < order ? 0 : 1);

                    staging.Order = order;

                    organogramAreas.Add(staging);
                }
            }

            return organogramAreas;
        }

        /// <summary>
        /// Loads the mission's live root areas with their symbol, resources and children's
        /// resources. Each area keeps its own type, so the grouping in GetData decides its list.
        /// </summary>
        private async Task<List<OrganogramAreaReportDto>> GetOrganogramHomeLevelData(Guid missionId)
        {
            return await organogramAreaRepository
                .GetMany(a => a.MissionId == missionId && a.ParentAreaId == null && !a.DeleteDate.HasValue)
                .Include(a => a.MissionResources)
                .Include(a => a.Symbol)
                .Include(a => a.Childrens)
                    .ThenInclude(a => a.MissionResources)
                .Select(a => ConvertToReportDto(a, null))
                .ToListAsync();
        }

        /// <summary>
        /// The requested area must be a live area of the mission, because its ParentAreaId and
        /// children are read below. It is shown as the Command entry. The second entry is its
        /// parent when it has one, or otherwise the first Command-type area of the mission, shown
        /// as the Group. Its live children follow with their own types.
        /// </summary>
        private async Task<List<OrganogramAreaReportDto>> GetOrganogramSubLevelData(Guid missionId, Guid organogramAreaId)
        {
            var commandItemEntity = await organogramAreaRepository
                .GetMany(a => a.Id == organogramAreaId && a.DeleteDate == null && a.MissionId == missionId)
                .Include(a => a.Childrens)
                    .ThenInclude(a => a.MissionResources)
                .Include(a => a.Childrens)
                    .ThenInclude(a => a.Childrens)
                .Include(a => a.Childrens)
                    .ThenInclude(a => a.Symbol)
                .FirstOrDefaultAsync();

            // A level above 1 means the area has a parent, which the next query then selects by
            // id.
            int level = await CalculateLevel(commandItemEntity);

            var organogramArea = await organogramAreaRepository
                .GetMany(a =>
                    a.MissionId == missionId &&
                    a.DeleteDate == null &&
                    (level > 1 ? a.Id == commandItemEntity.ParentAreaId : a.Type == OrganogramAreaTypeEnum.Command)
                )
                .Include(d => d.MissionResources)
                    .ThenInclude(d => d.Resource)
                        .ThenInclude(x => x.ResourceType)
                .Include(d => d.Childrens)
                .Include(d => d.DepartmentStation)
                .FirstOrDefaultAsync();

            var convertedList = new List<OrganogramAreaReportDto> { ConvertToReportDto(commandItemEntity, OrganogramAreaTypeEnum.Command), ConvertToReportDto(organogramArea, OrganogramAreaTypeEnum.Group) };

            convertedList.AddRange(commandItemEntity.Childrens.Where(withoutDeleteDatePredicate.Compile()).Select(a => ConvertToReportDto(a, null)));

            return convertedList;
        }

        /// <summary>
        /// Counts how deep the area sits by fetching each ancestor in turn, one query per step,
        /// with 1 for a root. Example: area, then parent, then root gives 3.
        /// </summary>
        protected async Task<int> CalculateLevel(OrganogramArea organogramArea)
        {
            int organogramLevel = 1;

            if (organogramArea.ParentAreaId == null)
            {
                return organogramLevel;
            }

            var organogramParent = await organogramAreaRepository.GetFirstOrDefaultAsync(a => a.Id == organogramArea.ParentAreaId,
                nameof(OrganogramArea.EnforcementAreaTasks),
                nameof(OrganogramArea.MissionResources),
                "MissionResources.Resource",
                "MissionResources.Resource.ResourceType",
                nameof(OrganogramArea.Childrens)
            );

            return organogramLevel + await CalculateLevel(organogramParent);
        }

        /// <summary>
        /// When an area has resources but all four actual totals are zero, the totals are computed
        /// from the resources and written back onto the entity. Each resource uses its actual
        /// count, then its resource's nominal count, then its maximum, then 0. Example: staff
        /// actual 4 on one resource, plus nominal 3 on a resource without actuals, gives
        /// ActualStaff 7 and IsNominal true.
        /// </summary>
        private static OrganogramAreaReportDto ConvertToReportDto(OrganogramArea area, OrganogramAreaTypeEnum? specialType)
        {
            bool isNominal = false;

            if (area?.MissionResources?.Count > 0 && area.ActualScba == 0 && area.ActualStaff == 0 && area.ActualGroupLeader == 0 && area.ActualResourceLeader == 0)
            {
                area.ActualScba = area.MissionResources.Select(x => x.ActualScbaCount ?? x.Resource?.NominalScbaCount ?? x.MaxScbaCount ?? 0).Sum();
                area.ActualStaff = area.MissionResources.Select(x => x.ActualStaffCount ?? x.Resource?.NominalStaffCount ?? x.MaxStaffCount ?? 0).Sum();
                area.ActualGroupLeader = area.MissionResources.Select(x => x.ActualGroupLeaderCount ?? x.Resource?.NominalGroupLeaderCount ?? x.MaxGroupLeaderCount ?? 0).Sum();
                area.ActualResourceLeader = area.MissionResources.Select(x => x.ActualResourceLeaderCount ?? x.Resource?.NominalResourceLeaderCount ?? x.MaxResourceLeaderCount ?? 0).Sum();

                // Nominal means at least one resource has none of the four actual counts, so part
                // of the totals came from nominal or maximum values.
                isNominal = area.MissionResources.Any(x => x.ActualScbaCount == null && x.ActualGroupLeaderCount == null && x.ActualResourceLeaderCount == null && x.ActualStaffCount == null);
            }

            return new OrganogramAreaReportDto()
            {
                Id = area.Id,
                BackgroundColor = GetBackgroundColorBasedOnType(specialType ?? area.Type.Value),
                ForegroundColor = GetForegroundColorBasedOnType(specialType ?? area.Type.Value),
                Abbreviation = area.Abbreviation,
                ActualGroupLeader = area.ActualGroupLeader,
                ActualResourceLeader = area.ActualResourceLeader,
                ActualSCBACount = area.ActualScba,
                ActualStaff = area.ActualStaff,
                Description = area.Description,
                OrganogramType = (int)(specialType ?? area.Type),
                EmailAddress = area.Email,
                Fax = area.Fax,
                LeadingResourceName = area.MissionResources?.FirstOrDefault(a => a.IsOrganogramAreaLeadingResource) == null ? "" : area.MissionResources?.FirstOrDefault(a => a.IsOrganogramAreaLeadingResource).Name,
                Name = area.Name,
                PhoneNumber = string.IsNullOrEmpty(area.PhoneNumber) ? area.Mobile : area.PhoneNumber,
                RadioCallName = area.RadioCall,
                CombineRadioCall = area.RadioCall,
                RadioChannelName = area.RadioChannel,
                SubsectorsChannels = string.Join(",", area.Childrens?.Select(a => a.RadioChannel)),
                Symbol = GetImageBytes(area.Symbol, area.SymbolLabel),
                ResourcesSum = area.ActualStaff + area.ActualGroupLeader + area.ActualResourceLeader,
                Order = area.Order,
                IsPlanned = area.IsPlanned,
                IsNominal = isNominal
            };
        }

        /// <summary>
        /// The label is drawn only for symbols flagged as having a label and when the label is
        /// non-empty. Otherwise the stored image is returned as it is, or null when there is no
        /// symbol.
        /// </summary>
        private static byte[] GetImageBytes(Symbol symbol, string label)
        {
            if (symbol?.HasLabel == true && !string.IsNullOrEmpty(label))
            {
                var parameters = GetParameters(symbol, label);
                using var image = Image.Load<Rgba32>(symbol.Image);
                using MemoryStream ms = new MemoryStream();
                // The font is created from the fonts installed on the host, so a missing font
                // family fails here.
                var font = SystemFonts.CreateFont(parameters.FontName, parameters.FontSize);
                var textSize = TextMeasurer.MeasureSize(label, new TextOptions(font));
                // Subtracting PaddingTop from the text height moves the text down. Example: a
                // 100x100 image with text 30x20 and PaddingTop 12 gives a box of 30x8, so the text
                // is drawn at (35,46).
                var padding = new Size(Convert.ToInt32(textSize.Width), Convert.ToInt32(textSize.Height) - parameters.PaddingTop);
                var textPosition = new PointF((image.Width - padding.Width) / 2, (image.Height - padding.Height) / 2);
                image.Mutate(a => a.DrawText(label, font, Color.Black, textPosition));
                // The result is always PNG, whatever format the source image had.
                image.Save(ms, SixLabors.ImageSharp.Formats.Png.PngFormat.Instance);
                return ms.ToArray();
            }

            return symbol?.Image;
        }

        private static SymbolWithLabelParametersContract GetParameters(Symbol symbol, string label)
        {

            // Only the default sector template symbol gets Arial sized by label length with a
            // larger top offset. Every other labelled symbol uses Verdana 12 with an offset of 6.
            if (symbol.SymbolRenderer == DomainModel.Enums.SymbolRendererEnum.SectorSymbol && symbol.Id == SymbolsIds.SectorSymbolTemplateId)
            {
                return new SymbolWithLabelParametersContract()
                {
                    FontName = "Arial",
                    FontSize = GetFontSizeForDefaultSectorSymbol(label),
                    PaddingTop = 12
                };
            }

            return new SymbolWithLabelParametersContract()
            {
                FontName = "Verdana",
                FontSize = 12,
                PaddingTop = 6
            };
        }

        /// <summary>
        /// Shorter labels get larger fonts to fill the template. A null label, or one of six or
        /// more characters, gets size 6.
        /// </summary>
        private static int GetFontSizeForDefaultSectorSymbol(string label)
        {
            switch (label?.Length)
            {
                case 1:
                    return 28;
                case 2:
                    return 20;
                case 3:
                    return 14;
                case 4:
                    return 10;
                case 5:
                    return 8;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Command areas get a red background and white text; all other areas get white with black
        /// text.
        /// </summary>
        private static string GetBackgroundColorBasedOnType(OrganogramAreaTypeEnum organogramAreaType)
        {
            if (organogramAreaType == OrganogramAreaTypeEnum.Command)
            {
                return "#CC0033";
            }
            return "#FFFFFF";
        }

        private static string GetForegroundColorBasedOnType(OrganogramAreaTypeEnum organogramAreaType)
        {
            if (organogramAreaType == OrganogramAreaTypeEnum.Command)
            {
                return "#FFFFFF";
            }           
            return "#000000";
        }

        /// <summary>
        /// Ignores the parameters and checks no permission. It fills the report with four
        /// independent lists of ten fake entries, so SectorAndStaging is not derived from the other
        /// lists as it is in GetData.
        /// </summary>
        public override OrganogramReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var mission = missionFaker.Generate();
            mission.MissionCategory = MissionCategoryEnum.Mission;
            Mission = mission;

            var organogramAreaReportDtoFaker = new DefaultFaker<OrganogramAreaReportDto>();
            var fakeHeaders = organogramAreaReportDtoFaker.Generate(10);

            var organogramAreaReportDtoFaker1 = new DefaultFaker<OrganogramAreaReportDto>();
            var fakeStagings = organogramAreaReportDtoFaker1.Generate(10);

            var organogramAreaReportDtoFaker2 = new DefaultFaker<OrganogramAreaReportDto>();
            var fakeSectors = organogramAreaReportDtoFaker2.Generate(10);

            var organogramAreaReportDtoFaker3 = new DefaultFaker<OrganogramAreaReportDto>();
            var fakeSectorsAndStagings = organogramAreaReportDtoFaker3.Generate(10);

            return new OrganogramReportDto()
            {
                Header = fakeHeaders,
                Staging = fakeStagings,
                Sector = fakeSectors,
                SectorAndStaging = fakeSectorsAndStagings
            };
        }
    }
}
