using System.Text;
using Backend.Tests.RestApi;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Mission.MissionEquipment;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;
using MiviZo.Controllers.MissionEquipmentController;
using Newtonsoft.Json;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// Mission equipment, the resource edit form, the CSV import status and the CXDF export of alarm keywords and
/// predefined organograms through the program's controllers (behind the licence filter), on the REST host's
/// fresh PostgreSQL databases.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MissionEquipmentResourceCsvCxdfTests(RestApiHostFixture host)
{
    private static T Body<T>(IActionResult result) => (T)Assert.IsType<OkObjectResult>(result).Value;

    private static string Tag() => Guid.NewGuid().ToString("N")[..6];

    private static FormFile File(byte[] bytes, string name) => new(new MemoryStream(bytes), 0, bytes.Length, "file", name);

    [Fact]
    public async Task Mission_equipment_lists_the_missions_own_and_its_child_missions_equipment()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        Mission NewMission(Guid? parent) => new() { Id = Guid.NewGuid(), ParentMissionId = parent, CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var parent = NewMission(null);
        var child = NewMission(parent.Id);
        var pump = new SpecialEquipment { Id = Guid.NewGuid(), Name = "Pump " + Tag(), UnitOfMeasure = "pcs", DateCreated = DateTime.UtcNow };
        var ladder = new SpecialEquipment { Id = Guid.NewGuid(), Name = "Ladder " + Tag(), UnitOfMeasure = "m", DateCreated = DateTime.UtcNow };
        context.AddRange(parent, child, pump, ladder);
        await context.SaveChangesAsync();
        var equipment = ActivatorUtilities.CreateInstance<MissionEquipmentController>(scope.ServiceProvider);

        Assert.IsType<OkObjectResult>(await equipment.Post(parent.Id, new AddEditMissionEquipmentContract { EquipmentId = pump.Id }));
        Assert.IsType<OkObjectResult>(await equipment.Post(child.Id, new AddEditMissionEquipmentContract { EquipmentId = ladder.Id }));

        var listed = Body<List<MissionRelatedEquipmentDto>>(await equipment.Get(parent.Id));
        Assert.Equal([(pump.Name, true), (ladder.Name, false)], listed.Select(e => (e.Name, e.IsParentMission)));
    }

    [Fact]
    public async Task Resource_edit_form_carries_each_resources_own_values()
    {
        using var scope = await host.NewSignedInRequest();
        var resources = ActivatorUtilities.CreateInstance<ResourcesController>(scope.ServiceProvider);
        var tag = Tag();

        foreach (var (name, station, url) in new[] { ("Engine " + tag, "North", "rtsp://127.0.0.1/engine"), ("Ladder " + tag, "South", "rtsp://127.0.0.1/ladder") })
        {
            var added = Body<AddOperationResultContract>(await resources.Add(new AddEditResourceContract
            {
                Name = name, Station = station, ServiceType = ResourceServicesEnum.Fire, IsActive = true, Devices = [],
                StreamInformation = new ResourceStreamAddEditContract { Urls = [new() { Url = url, Type = ResourceStreamTypeEnum.IR }] }
            }));
            var form = Body<GetResourceFormContract>(await resources.GetEditForm(added.Id!.Value));
            Assert.Equal((name, station, url), (form.Resource.Name, form.Resource.Station, Assert.Single(form.Resource.StreamInformation.Urls).Url));
        }
    }

    [Fact]
    public async Task Csv_import_status_is_read_from_the_programs_import_container()
    {
        using var scope = await host.NewSignedInRequest();
        var csv = ActivatorUtilities.CreateInstance<CsvImportController>(scope.ServiceProvider);
        var tag = Tag();
        var bytes = Encoding.UTF8.GetBytes($"Name;Description\nChannel A {tag};North\nChannel B {tag};South\n");

        var imported = Body<ImportCsvFileResultContract>(await csv.Post(new ImportCsvFileContract
        {
            ImportObjectType = CsvImportObjectTypeEnum.RadioChannel, Delimiter = ";", HasHeaderRecord = true, Encoding = CsvImportFileEncodingEnum.UTF8,
            File = File(bytes, "channels.csv"), FieldMappings = [new() { EntityFieldName = "Name" }, new() { EntityFieldName = "Description" }],
        }));
        Assert.Equal(2, imported.Added);
        // A finished import leaves no status; one in progress is answered as the import service stored it.
        Assert.Null(Body<ImportStatusChangedEvent>(csv.GetImportStatus()));
        var running = new ImportStatusChangedEvent(1, 0, 0, 2, UsersIds.AdministratorId);
        await scope.ServiceProvider.GetRequiredService<ICsvImportContainer>().SetImportStatus(running);
        Assert.Same(running, Body<ImportStatusChangedEvent>(csv.GetImportStatus()));
        await scope.ServiceProvider.GetRequiredService<ICsvImportContainer>().SetImportStatus(null);
    }

    [Fact]
    public async Task Cxdf_export_of_mission_and_section_abbreviations_holds_the_picked_keywords_and_organograms()
    {
        using var scope = await host.NewSignedInRequest();
        var keywords = ActivatorUtilities.CreateInstance<AlarmKeywordsController>(scope.ServiceProvider);
        var organograms = scope.ServiceProvider.GetRequiredService<IPredefinedOrganogramService>();
        var tag = Tag();
        var picked = new List<CxdfExportSelectedTreeItemContract>();
        foreach (var name in new[] { "Fire " + tag, "Flood " + tag })
        {
            var keyword = (AddOperationResultContract)Assert.IsType<CreatedAtRouteResult>(await keywords.Post(new FormAlarmKeywordInputContract { Name = name, Keyword = name })).Value;
            picked.Add(new() { ImportSection = ExportItemEnum.MissionAbbreviation, Id = keyword.Id.ToString() });
            var organogram = await organograms.Add(new PredefinedOrganogramAddContract { Name = "Sector " + name, Abbreviation = "S" + name, CanBeSector = true });
            picked.Add(new() { ImportSection = ExportItemEnum.SectionAbbreviation, Id = organogram.Id.ToString() });
        }

        var file = Assert.IsType<FileContentResult>(await ActivatorUtilities.CreateInstance<CxdfExportController>(scope.ServiceProvider).Export(picked));

        // Read back as the import reads the file.
        var cxdf = await scope.ServiceProvider.GetRequiredService<ICxdfImportFileLoaderService>().LoadData(new ImportCxdfFileContract { UploadedAttachment = File(file.FileContents, "export.cxdf") });
        var details = cxdf.Data.SelectMany(s => s.Details).ToDictionary(d => d.Item, d => d.Data);
        Assert.Equal(["Fire " + tag, "Flood " + tag], details[ExportItemEnum.MissionAbbreviation].Select(j => JsonConvert.DeserializeObject<FormAlarmKeywordInputContract>(j).Name).Order());
        Assert.Equal(["SFire " + tag, "SFlood " + tag], details[ExportItemEnum.SectionAbbreviation].Select(j => JsonConvert.DeserializeObject<PredefinedOrganogramImportContract>(j).Abbreviation).Order());
    }

    [Fact]
    public async Task Cxdf_export_of_job_types_holds_only_the_picked_ones()
    {
        using var scope = await host.NewSignedInRequest();
        var subTypes = scope.ServiceProvider.GetRequiredService<IMessageSubTypeService>();
        var tag = Tag();
        var picked = (await subTypes.Add(new MessageSubTypeFormInputContract { Name = "Picked " + tag })).Id!.Value;
        await subTypes.Add(new MessageSubTypeFormInputContract { Name = "Other " + tag });

        var file = Assert.IsType<FileContentResult>(await ActivatorUtilities.CreateInstance<CxdfExportController>(scope.ServiceProvider).Export([new() { ImportSection = ExportItemEnum.JobType, Id = picked.ToString() }]));

        var cxdf = await scope.ServiceProvider.GetRequiredService<ICxdfImportFileLoaderService>().LoadData(new ImportCxdfFileContract { UploadedAttachment = File(file.FileContents, "export.cxdf") });
        var jobTypes = cxdf.Data.SelectMany(s => s.Details).Single(d => d.Item == ExportItemEnum.JobType).Data;
        Assert.Equal(["Picked " + tag], jobTypes.Select(j => JsonConvert.DeserializeObject<MessageSubTypeImportContract>(j).Name));
    }
}
