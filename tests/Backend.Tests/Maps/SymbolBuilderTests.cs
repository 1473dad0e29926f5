using System.Text.Json.Nodes;
using AutoMapper;
using Backend.Tests.RestApi;
using DomainModel;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using MiviZo.SymbolBuilder;
using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;
using MiviZo.SymbolBuilder.Mapper;
using MiviZo.SymbolBuilder.Services;
using MiviZo.SymbolBuilder.Services.Arcade;

namespace Backend.Tests.Maps;

/// <summary> The symbol builder reads its dictionaries from SymbolBuilderWoerterbuecher beside the program. </summary>
public class SymbolBuilderTests : IDisposable
{
    private static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SymbolBuilderWoerterbuecher");
    private readonly SymbolBuilderProvider provider = new();

    public SymbolBuilderTests()
    {
        Directory.CreateDirectory(Path.Combine(Root, "StylexDateien"));
        Directory.CreateDirectory(Path.Combine(Root, "Gruppenwerte"));
        File.WriteAllText(Path.Combine(Root, "Gruppenwerte", "Feldgruppe_Einheiten_Fahrzeuge.csv"), "NAME;IS_RESTRICTIVE;FIELD1\nEinheit;Ja;Organisation\n");
        File.WriteAllText(Path.Combine(Root, "Gruppenwerte", "Gruppenwerte_Einheiten_Fahrzeuge.csv"),
            "CAV_ID;IS_RETIRED;FIELD_GROUP;CV_VALUE1;DESCRIPTION1\n1;N;1;FW;Feuerwehr\n2;N;1;THW;Technisches Hilfswerk\n");

        using var db = new SQLite.SQLiteConnection(Path.Combine(Root, "StylexDateien", "Einheiten.stylx"));
        db.Execute("CREATE TABLE meta (key TEXT, value TEXT)");
        db.Execute("INSERT INTO meta VALUES ('dictionary_name', 'Einheiten, Fahrzeuge'), ('version', '1.0'), ('dictionary_version', '3.1'), ('dictionary_script', ?)",
            "Concatenate('RAHMEN_', $feature.Organisation, ';TXTMitte')");
        db.Execute("CREATE TABLE ITEMS (ID INTEGER PRIMARY KEY, CLASS INTEGER, CATEGORY TEXT, NAME TEXT, TAGS TEXT, CONTENT TEXT, KEY TEXT)");
        db.Execute("INSERT INTO ITEMS (CLASS, NAME, KEY, CONTENT) VALUES (3, 'fw', 'RAHMEN_FW', ?), (3, 'thw', 'RAHMEN_THW', ?), (3, 'label', 'TXTMitte', ?), (3, 'none', 'RAHMEN_X', ?)",
            """{"type":"CIMPointSymbol","symbolLayers":[{"type":"CIMVectorMarker","size":20}]}""",
            """{"type":"CIMPointSymbol","symbolLayers":[{"type":"CIMVectorMarker","size":22}]}""",
            """{"type":"CIMPointSymbol","symbolLayers":[{"type":"CIMVectorMarker","markerGraphics":[{"textString":"?","symbol":{"type":"CIMTextSymbol","height":12}}]}]}""",
            """{"type":"CIMPointSymbol","symbolLayers":[]}""");
    }

    public void Dispose()
    {
        provider.Dispose();
        Directory.Delete(Root, true);
    }

    private SymbolBuilderService Service() => new(null, null, provider, null, null, null,
        new MapperConfiguration(c => c.AddProfile<MappingProfile>()).CreateMapper(), NullLogger<SymbolBuilderService>.Instance);

    [Fact]
    public async Task Symbol_form_lists_the_dictionary_fields_with_their_options_and_recommended_values()
    {
        var form = await Service().GetSymbolForm(ESymbolType.Einheit);

        Assert.Equal("Einheit", form.Name);
        var field = Assert.Single(form.Fields);
        Assert.Equal("Organisation", field.Name);
        Assert.Equal(new Dictionary<string, string> { ["Feuerwehr"] = "FW", ["Technisches Hilfswerk"] = "THW" }, field.Options);
        Assert.Equal(["FW", "THW"], form.Recommendations.Select(r => r["Organisation"]));
    }

    [Fact]
    public async Task Symbol_preview_joins_the_dictionary_items_named_by_the_script_and_writes_the_label_text()
    {
        var contract = new SymbolDefinitionContract { Name = "Zug", SymbolType = ESymbolType.Einheit };
        contract.FeatureData["Organisation"] = "THW";
        contract.FeatureData["TXTMitte"] = "1. Zug";

        var preview = await Service().GetSymbolPreview(contract);

        Assert.Equal("RAHMEN_THW;TXTMitte", preview.FeatureKey);
        var layers = JsonNode.Parse(preview.SymbolPreview)!["data"]!["symbol"]!["symbolLayers"]!.AsArray();
        Assert.Equal(2, layers.Count);
        var label = layers[0]!["markerGraphics"]![0]!;
        Assert.Equal(("1. Zug", "70", "Noto Sans"), ((string)label["textString"], (string)label["symbol"]!["height"], (string)label["symbol"]!["fontFamilyName"]));
        Assert.Equal(22, (int)layers[1]!["size"]);
    }

    [Fact]
    public async Task Symbol_preview_leaves_out_a_dictionary_item_without_layers()
    {
        var contract = new SymbolDefinitionContract { Name = "Zug", SymbolType = ESymbolType.Einheit };
        contract.FeatureData["Organisation"] = "X";

        var preview = await Service().GetSymbolPreview(contract);

        Assert.Single(JsonNode.Parse(preview!.SymbolPreview)!["data"]!["symbol"]!["symbolLayers"]!.AsArray());
    }

    [Fact]
    public async Task Arcade_expression_runs_on_the_script_engine_when_the_native_runtime_is_missing()
    {
        var evaluator = await ArcadeScriptEvaluatorFactory.CreateAsync("Decode($feature['Organisation'], 'FW', 'Feuerwehr', 'THW', 'Hilfswerk')");

        Assert.IsType<JintArcadeScriptEvaluator>(evaluator);
        Assert.Equal("Hilfswerk", await evaluator.EvaluateAsync(new() { ["$feature"] = new Dictionary<string, object> { ["Organisation"] = "THW" } }));
        Assert.Null(await evaluator.EvaluateAsync(new() { ["$feature"] = new Dictionary<string, object> { ["Organisation"] = "BRK" } }));
    }
}

/// <summary> Deleting and restoring symbol definitions through the program's own service, on its PostgreSQL schema. </summary>
[Collection(RestApiHostCollection.Name)]
public class SymbolDefinitionStoreTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Definition_without_a_symbol_is_deleted_and_a_deleted_one_is_restored()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var unsaved = new SymbolDefinition { Id = Guid.NewGuid(), Name = "Ohne Bild" };
        var deleted = new SymbolDefinition { Id = Guid.NewGuid(), Name = "Zug", DeleteDate = DateTime.UtcNow };
        context.AddRange(unsaved, deleted);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<ISymbolBuilderService>();

        Assert.True(await service.DeleteSymbolDefinition(unsaved.Id));
        Assert.Equal([deleted.Id], await service.RestoreSymbolDefinition([deleted.Id]));

        var stored = await context.Set<SymbolDefinition>().AsNoTracking().Where(d => d.Id == unsaved.Id || d.Id == deleted.Id).ToListAsync();
        Assert.Null(Assert.Single(stored).DeleteDate);
    }
}
