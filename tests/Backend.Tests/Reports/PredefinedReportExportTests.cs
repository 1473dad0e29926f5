using System.Text;
using static Common.Consts;
using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Security.Licenses;
using Interfaces.Administration.Reports;
using Licensing;
using Licensing.Enums;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Reports;
using MiviZo.RestApi.Contracts.Authentication;
using Moq;
using Services.Reports.Internal.Subservices;

namespace Backend.Tests.Reports;

/// <summary>
/// The predefined reports whose layouts read resources or initialise tables, exported by key through the report viewer
/// of the program's container, each filled from its data source subservice for a user whose role may print missions,
/// messages and organograms. The mission and its rows (and two stations for the department list) are inserted
/// directly: creating a mission through the mission service reads the licence, and there is none.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class PredefinedReportExportTests(RestApiHostFixture host)
{
    private static readonly Guid MissionId = Guid.NewGuid();
    private static readonly Guid SectorId = Guid.NewGuid();
    private static readonly Guid MessageId = Guid.NewGuid();
    private static AuthenticationResultRestApiContract printer;

    /// <summary>Signs the printer in, once, after inserting the mission with its organogram, resources, message and checklist.</summary>
    private async Task<AuthenticationResultRestApiContract> Printer()
    {
        if (printer != null)
        {
            return printer;
        }

        var login = "RP" + Guid.NewGuid().ToString("N")[..6];
        using (var admin = await host.NewSignedInRequest())
        {
            var role = await admin.ServiceProvider.GetRequiredService<IRoleService>().Add(new RoleFormInputContract
            {
                Name = "Report printer " + login, Functions = new RoleFunctionsInputContract { InternalRole = true, SelectedFunctions = [] },
                RoleRights = new RoleRightsContract { Mission_Print = true, MessageTasks_Print = true, Organogram_Print = true, LandmarkObjectOverview_Print = true },
            });
            await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
            {
                Initials = login, Name = "Report printer", Password = "Print-test-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator,
                Roles = [new RoleInputContract { Id = role.Id.Value, IsSelected = true, IsMain = true }],
            });

            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Sector", SymbolCategoryEnum = SymbolCategoryEnum.Fire, Image = [1] };
            var mission = new Mission { Id = MissionId, CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, AlarmDefinition = "THL 3" };
            var engine = new Resource { Id = Guid.NewGuid(), Name = "Engine 1", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
            var ladder = new Resource { Id = Guid.NewGuid(), Name = "Ladder 2", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
            context.AddRange(symbol, mission, engine, ladder,
                new DepartmentStation { Id = Guid.NewGuid(), Name = "Fire Station North", Abbreviation = "FSN" },
                new DepartmentStation { Id = Guid.NewGuid(), Name = "Rescue Station South", Abbreviation = "RSS" },
                new OrganogramArea { Id = Guid.NewGuid(), MissionId = MissionId, Type = OrganogramAreaTypeEnum.Enforcement, Name = "Police command", Leader = "Chief Berger", Symbol = symbol },
                new OrganogramArea { Id = SectorId, MissionId = MissionId, Type = OrganogramAreaTypeEnum.Sector, Name = "Sector North", Leader = "Mia Wolf", MainTask = "Sandbags", Symbol = symbol },
                new OrganogramArea { Id = Guid.NewGuid(), MissionId = MissionId, Type = OrganogramAreaTypeEnum.Sector, Name = "Sector South", Order = 1, Symbol = symbol },
                new MissionResource { Id = Guid.NewGuid(), Mission = mission, Resource = engine, Name = engine.Name, OrganogramAreaId = SectorId, Symbol = symbol, ResourceMissionStatusEnum = ResourceMissionStatusEnum.Available },
                new MissionResource { Id = Guid.NewGuid(), Mission = mission, Resource = ladder, Name = ladder.Name, OrganogramAreaId = SectorId, Symbol = symbol, ResourceMissionStatusEnum = ResourceMissionStatusEnum.Finished },
                new Message
                {
                    Id = MessageId, MissionId = MissionId, MessageGroupKey = Guid.NewGuid(), Category = MessageCategoryEnum.Message, Direction = MessageDirectionEnum.Outgoing,
                    Priority = MessagePriorityEnum.Normal, TransportWay = MessageTransportWayEnum.Email, Text = "Water level 2 m", DateSent = DateTime.UtcNow, LocalNumber = "17",
                },
                new MissionCheckListState
                {
                    Id = Guid.NewGuid(), MissionId = MissionId, Name = "Arrival",
                    Items = [new MissionChecklistItem { Id = Guid.NewGuid(), Name = "Secure site", IsChecked = true }, new MissionChecklistItem { Id = Guid.NewGuid(), Name = "Call utility" }],
                });
            await context.SaveChangesAsync();
        }

        using var scope = host.NewRequest();
        return printer = await host.SignIn(scope, "Print-test-1", login);
    }

    /// <summary>The viewer's export of <paramref name="report"/>, its parameters in the request's Report- headers.</summary>
    private static IActionResult Export(IServiceScope scope, string report, string parameters)
    {
        var headers = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext.Request.Headers;
        foreach (var parameter in parameters.Replace("{mission}", MissionId.ToString()).Replace("{sector}", SectorId.ToString()).Replace("{message}", MessageId.ToString()).Split('&'))
        {
            headers["Report-" + parameter[..parameter.IndexOf('=')]] = parameter[(parameter.IndexOf('=') + 1)..];
        }

        return ActivatorUtilities.CreateInstance<CustomWebDocumentViewerController>(scope.ServiceProvider)
            .Export(report, scope.ServiceProvider.GetRequiredService<IWebDocumentViewerReportResolver>());
    }

    [Theory]
    [InlineData("Report_MainReport_Message", "messageid={message}&waitformessagenumber=false", new[] { "Water level 2 m", "17" })]
    [InlineData("Report_MainReport_Area", "organogramid={sector}", new[] { "Sector North", "Mia Wolf", "Engine 1", "Ladder 2" })]
    [InlineData("Report_MainReport_Organogram", "missionid={mission}", new[] { "Sector North", "Sector South" })]
    [InlineData("Report_MainReport_ResourceManagement", "missionid={mission}&searchcontract={\"MissionId\":\"{mission}\"}", new[] { "Engine 1", "Ladder 2" })]
    [InlineData("Report_MainReport_Enforcement", "missionid={mission}", new[] { "THL 3", "Chief Berger", "Sector North", "Sandbags", "Sector South" })]
    [InlineData("Report_MainReport_Department", "missionid={mission}", new[] { "FSN:Fire Station North", "RSS:Rescue Station South" })]
    [InlineData("Report_MainReport_Checklist", "missionid={mission}", new[] { "Arrival", "X | Secure site", " | Call utility" })]
    public async Task Report_is_filled_from_its_subservice_and_exported_as_pdf(string report, string parameters, string[] texts)
    {
        using var scope = await host.NewSignedInRequest(await Printer());

        var pdf = Encoding.Latin1.GetString(Assert.IsType<FileContentResult>(Export(scope, report, parameters)).FileContents);

        Assert.StartsWith("%PDF-", pdf);
        Assert.All(texts, text => Assert.Contains($"({text})", pdf));
    }

    [Fact]
    public async Task Message_report_leaves_the_phone_number_field_without_placeholder_text()
    {
        using var scope = await host.NewSignedInRequest(await Printer());

        var pdf = Encoding.Latin1.GetString(Assert.IsType<FileContentResult>(Export(scope, "Report_MainReport_Message", "messageid={message}&waitformessagenumber=false")).FileContents);

        Assert.Contains("(Tel Nr.)", pdf);
        Assert.DoesNotContain("(label36)", pdf);
    }

    [Fact]
    public async Task Organogram_sub_level_leaves_out_deleted_areas()
    {
        var missionId = Guid.NewGuid();
        var commandId = Guid.NewGuid();
        using (var admin = await host.NewSignedInRequest())
        {
            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.AddRange(
                new Mission { Id = missionId, CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow },
                new OrganogramArea { Id = commandId, MissionId = missionId, Type = OrganogramAreaTypeEnum.Command, Name = "Command West" },
                new OrganogramArea { Id = Guid.NewGuid(), MissionId = missionId, ParentAreaId = commandId, Type = OrganogramAreaTypeEnum.Sector, Name = "Sector Kept" },
                new OrganogramArea { Id = Guid.NewGuid(), MissionId = missionId, ParentAreaId = commandId, Type = OrganogramAreaTypeEnum.Sector, Name = "Sector Deleted", Order = 1, DeleteDate = DateTime.UtcNow });
            await context.SaveChangesAsync();
        }

        using var scope = await host.NewSignedInRequest(await Printer());

        var pdf = Encoding.Latin1.GetString(Assert.IsType<FileContentResult>(Export(scope, "Report_MainReport_Organogram", $"missionid={missionId}&parentid={commandId}")).FileContents);

        Assert.Contains("(Sector Kept)", pdf);
        Assert.DoesNotContain("(Sector Deleted)", pdf);
    }

    /// <summary>
    /// The dispatch note reads the mission and its resources with their staff, then the licence's organisation for its
    /// header; without a licence there is none, and the report stops there.
    /// </summary>
    [Fact]
    public async Task Dispatch_note_reads_its_mission_and_stops_at_the_licence_it_needs()
    {
        using var scope = await host.NewSignedInRequest(await Printer());

        var stopped = Assert.ThrowsAny<Exception>(() => Export(scope, "Report_MainReport_DispatchNote", "missionid={mission}&ismultimission=false"));

        Assert.Null(await scope.ServiceProvider.GetRequiredService<ILicenseManager>().GetLicense());
        Assert.IsType<NullReferenceException>(stopped.GetBaseException());
        Assert.Equal(nameof(DispatchNoteReportDataSourceSubservice.CreateReportDataSource), stopped.GetBaseException().TargetSite.Name);
        Assert.Equal(MissionId, scope.ServiceProvider.GetRequiredService<DispatchNoteReportDataSourceSubservice>().Mission.Id);
    }

    [Fact]
    public async Task Setting_a_default_report_clears_the_other_variants_and_marks_the_named_one_before_it_returns()
    {
        using var scope = await host.NewSignedInRequest();
        var main = "Report_MainReport_" + Guid.NewGuid().ToString("N")[..8];
        var variants = new[] { "A", "B" }.Select(name => new Report { Id = Guid.NewGuid(), Name = main + " " + name, MainReport = main, IsVisible = true, IsDefault = name == "A", LayoutData = "" }).ToArray();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        context.AddRange(variants);
        await context.SaveChangesAsync();

        await scope.ServiceProvider.GetRequiredService<IReportsService>().SetDefault(variants[1].Name);

        Assert.False((await context.Set<Report>().AsNoTracking().SingleAsync(r => r.Id == variants[0].Id)).IsDefault);
        Assert.True((await context.Set<Report>().AsNoTracking().SingleAsync(r => r.Id == variants[1].Id)).IsDefault);
    }

    [Fact]
    public async Task Object_card_carries_a_fractional_supplied_equipment_quantity()
    {
        var objectId = Guid.NewGuid();
        using (var admin = await host.NewSignedInRequest())
        {
            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Tank", DateCreated = DateTime.UtcNow };
            var type = new LandmarkObjectType { Id = Guid.NewGuid(), Name = "Tank " + symbol.Id, SymbolId = symbol.Id, DateCreated = DateTime.UtcNow };
            var foam = new SpecialEquipment { Id = Guid.NewGuid(), Name = "Foam", UnitOfMeasure = "m3" };
            context.AddRange(symbol, type, foam, new LandmarkObject { Id = objectId, Name = "Tank farm", LandmarkObjectTypeId = type.Id, DateCreated = DateTime.UtcNow },
                new LandmarkObjectEquipment { Id = Guid.NewGuid(), LandmarkObjectId = objectId, SpecialEquipmentId = foam.Id, Supplied = 2.5m });
            await context.SaveChangesAsync();
        }

        using var scope = await host.NewSignedInRequest(await Printer());
        var card = scope.ServiceProvider.GetRequiredService<LandmarkObjectCardReportDataSourceSubservice>().CreateReportDataSource(new() { ["landmarkobjectid"] = objectId.ToString() });

        Assert.Equal(2.5m, Assert.Single(Assert.Single(card.Items).Equipment).CountSupplied);
    }

    [Fact]
    public async Task Dispatch_note_prints_the_last_situation_report_of_its_own_mission()
    {
        var missionIds = new[] { Guid.NewGuid(), Guid.NewGuid() };
        using (var admin = await host.NewSignedInRequest())
        {
            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            foreach (var (missionId, text) in missionIds.Zip(new[] { "Fire under control", "Road closed" }))
            {
                context.AddRange(new Mission { Id = missionId, CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow },
                    new Message { Id = Guid.NewGuid(), MissionId = missionId, MessageGroupKey = Guid.NewGuid(), Category = MessageCategoryEnum.DispatchNote, Priority = MessagePriorityEnum.Normal, TransportWay = MessageTransportWayEnum.Email, Text = text, DateCreated = DateTime.UtcNow });
                await context.SaveChangesAsync();
            }
        }

        using var scope = await host.NewSignedInRequest(await Printer());
        // The dispatch note's header needs the licence's organisation, and the test host has no licence.
        var licences = new Mock<ILicenseManager>();
        licences.Setup(l => l.GetLicense(It.IsAny<Guid?>())).ReturnsAsync(new License { Organization = OrganizationEnum.FIRE });
        var services = new Mock<IServiceProvider>();
        services.Setup(s => s.GetService(It.IsAny<Type>())).Returns((Type type) => type == typeof(ILicenseManager) ? licences.Object : scope.ServiceProvider.GetService(type));

        var note = new DispatchNoteReportDataSourceSubservice(services.Object).CreateReportDataSource(new() { ["missionid"] = missionIds[0].ToString(), ["ismultimission"] = "false" });

        Assert.Equal("Fire under control", note.DispatchNote.Text);
    }
}
