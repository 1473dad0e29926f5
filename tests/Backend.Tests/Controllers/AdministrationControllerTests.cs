using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Contracts.Administration.City;
using Contracts.Administration.Counties;
using Contracts.Administration.MapLayers;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.ActiveUsers;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.TranslationOverwrite;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Interfaces.Administration.Reports;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;

namespace Backend.Tests.Controllers;

/// <summary>
/// Administration jobs through the program's controllers, built from the request's container as MVC
/// builds them (behind the licence filter), on the REST host's fresh PostgreSQL databases.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class AdministrationControllerTests(RestApiHostFixture host)
{
    private static T Body<T>(IActionResult result) => (T)Assert.IsType<OkObjectResult>(result).Value;

    private static T Body<T>(ActionResult<T> result) => (T)Assert.IsType<OkObjectResult>(result.Result).Value;

    private static string Tag() => Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public async Task Message_types_are_deleted_and_translation_overwrites_added_and_updated_with_utc_times()
    {
        using var scope = await host.NewSignedInRequest();
        var types = ActivatorUtilities.CreateInstance<MessageTypeController>(scope.ServiceProvider);
        var translations = ActivatorUtilities.CreateInstance<TranslationOverwritesController>(scope.ServiceProvider);
        var tag = Tag();

        var ids = new List<Guid>();
        foreach (var name in new[] { "Fire " + tag, "Flood " + tag })
        {
            ids.Add(Body<AddOperationResultContract>(await types.Add(new MessageTypeInputFormContract { Name = name, Receiver = [] })).Id!.Value);
        }
        Assert.True(Body<OperationResultContract>(await types.DeleteMany(new ListIdsContract { Ids = ids })).Success);

        var first = Body<AddOperationResultContract>(await translations.Post(new TranslationOverwriteContract { TranslationLabel = "Label_" + tag, TranslationValue = "One" }));
        Assert.True(first.Success, first.Message);
        Assert.True(Body<AddOperationResultContract>(await translations.Post(new TranslationOverwriteContract { TranslationLabel = "Other_" + tag, TranslationValue = "Two" })).Success);
        var updated = Body<AddOperationResultContract>(await translations.Post(new TranslationOverwriteContract { Id = first.Id, TranslationLabel = "Label_" + tag, TranslationValue = "Three" }));
        Assert.True(updated.Success, updated.Message);

        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        Assert.Equal(2, await context.Set<MessageType>().CountAsync(t => ids.Contains(t.Id) && t.DeleteDate != null));
        Assert.Equal("Three", (await context.Set<TranslationOverwrites>().AsNoTracking().SingleAsync(t => t.Id == first.Id)).TranslationValue);
    }

    [Fact]
    public async Task Email_footer_posted_put_and_deleted_reads_back_from_the_site_setting()
    {
        using var scope = await host.NewSignedInRequest();
        var email = ActivatorUtilities.CreateInstance<EmailController>(scope.ServiceProvider);

        var added = Body<AddOperationResultContract>(await email.Post(new EmailFormInputContract { EmailAddress = "ops@example.org", SMTPServer = "127.0.0.1", FooterText = "First footer", FooterOrganization = "Station A" }));
        Assert.Equal("First footer", Body<GetEmailContract>(await email.Get()).Footer.Text);

        await email.Put(new EmailFormInputContract { Id = added.Id, EmailAddress = "ops@example.org", SMTPServer = "127.0.0.1", FooterText = "Second footer", FooterOrganization = "Station B" });
        var edited = Body<GetEmailContract>(await email.Get());
        Assert.Equal(("Second footer", "Station B"), (edited.Footer.Text, edited.Footer.Organization));

        await email.Delete(added.Id!.Value);
        Assert.True(string.IsNullOrEmpty((await scope.ServiceProvider.GetRequiredService<ISiteSettingsProvider>().GetValueAsync(s => s.EmailFooterDatabaseSetting)).Text));
    }

    [Fact]
    public async Task Email_configuration_properties_posted_with_a_new_mailbox_are_stored()
    {
        using var scope = await host.NewSignedInRequest();
        var email = ActivatorUtilities.CreateInstance<EmailController>(scope.ServiceProvider);

        var added = Body<AddOperationResultContract>(await email.Post(new EmailFormInputContract { EmailAddress = "props@example.org", ConfigurationProps = "{\"tenant\":\"north\"}" }));

        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        Assert.Equal("{\"tenant\":\"north\"}", (await context.Set<Email>().AsNoTracking().SingleAsync(e => e.Id == added.Id)).ConfigurationProps);
        await email.Delete(added.Id!.Value);
    }

    [Fact]
    public async Task Department_using_an_email_address_is_reported_with_its_mission_sharing_duration_in_hours()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var tag = Tag();
        var station = new DepartmentStation { Id = Guid.NewGuid(), Name = "Station " + tag, Abbreviation = "S" + tag, MissionSharingDuration = TimeSpan.FromHours(2).TotalMilliseconds };
        context.Add(station);
        context.Add(new Email { EmailAddress = tag + "@example.org", SMTPServer = "127.0.0.1", DepartmentId = station.Id });
        await context.SaveChangesAsync();

        var usage = Body<EmailAddressUsageContract>(await ActivatorUtilities.CreateInstance<DepartmentStationController>(scope.ServiceProvider).CheckEmailExists(tag + "@example.org", null));

        Assert.Equal(2, Assert.Single(usage.Departments).MissionSharingDuration);
    }

    [Fact]
    public async Task Cities_keep_their_zip_code_and_county_when_added_and_edited()
    {
        using var scope = await host.NewSignedInRequest();
        var counties = ActivatorUtilities.CreateInstance<CountiesController>(scope.ServiceProvider);
        var cities = ActivatorUtilities.CreateInstance<CitiesController>(scope.ServiceProvider);
        var tag = Tag();
        var county = Body<AddOperationResultContract>(await counties.Add(new CountyFormInputContract { Name = "County " + tag })).Id!.Value;

        var north = Body<AddOperationResultContract>(await cities.Add(new CityFormInputContract { Name = "North " + tag, ZipCode = "1010", CountyId = county })).Id!.Value;
        var south = Body<AddOperationResultContract>(await cities.Add(new CityFormInputContract { Name = "South " + tag, ZipCode = "2020" })).Id!.Value;
        await cities.Edit(south, new CityFormInputContract { Name = "South " + tag, ZipCode = "2021", CountyId = county });

        var forms = await scope.ServiceProvider.GetRequiredService<ICitiesService>().GetEntitesToExport([north, south]);
        Assert.Equal([("1010", county), ("2021", county)], forms.OrderBy(f => f.ZipCode).Select(f => (f.ZipCode, f.CountyId.Value)));
    }

    [Fact]
    public async Task Layer_group_edit_form_keeps_load_automatically_and_adding_a_layer_keeps_it()
    {
        using var scope = await host.NewSignedInRequest();
        var groups = ActivatorUtilities.CreateInstance<MapPredefinedLayerGroupController>(scope.ServiceProvider);
        var tag = Tag();
        var auto = Body<AddOperationResultContract>(await groups.Add(new MapPredefinedLayerGroupInputContract { Name = "Auto " + tag, LoadAutomaticallyOnMap = true })).Id!.Value;
        var manual = Body<AddOperationResultContract>(await groups.Add(new MapPredefinedLayerGroupInputContract { Name = "Manual " + tag, LoadAutomaticallyOnMap = false })).Id!.Value;

        Assert.True(Body(await groups.GetEditForm(auto)).LoadAutomaticallyOnMap);
        Assert.False(Body(await groups.GetEditForm(manual)).LoadAutomaticallyOnMap);

        // Adding a layer needs a licence feature at the controller (LicenseIsValidFilter / the
        // layer controller's check): the group service behind it is called.
        var layer = await scope.ServiceProvider.GetRequiredService<IMapPredefinedLayerGroupService>().AddLayerAndAssignToGroup(
            new MapPredefinedLayerInputContract { Name = "Layer " + tag, LayerType = PredefinedMapLayerTypeEnum.File, FileName = "layer.kml", GroupId = auto });
        Assert.True(layer.Success, layer.Message);

        var form = Body(await groups.GetEditForm(auto));
        Assert.True(form.LoadAutomaticallyOnMap);
        Assert.Equal(layer.Id, Assert.Single(form.Members).Id);
    }

    [Fact]
    public async Task Layer_and_group_moved_to_the_root_with_an_empty_parent_id_have_no_group_or_parent()
    {
        using var scope = await host.NewSignedInRequest();
        var groups = ActivatorUtilities.CreateInstance<MapPredefinedLayerGroupController>(scope.ServiceProvider);
        var tag = Tag();
        var group = Body<AddOperationResultContract>(await groups.Add(new MapPredefinedLayerGroupInputContract { Name = "Group " + tag })).Id!.Value;
        var child = Body<AddOperationResultContract>(await groups.Add(new MapPredefinedLayerGroupInputContract { Name = "Child " + tag, ParentId = group })).Id!.Value;
        var layer = (await scope.ServiceProvider.GetRequiredService<IMapPredefinedLayerGroupService>().AddLayerAndAssignToGroup(
            new MapPredefinedLayerInputContract { Name = "Layer " + tag, LayerType = PredefinedMapLayerTypeEnum.File, FileName = "layer.kml", GroupId = group })).Id!.Value;

        Assert.IsType<OkObjectResult>(await groups.ChangeParent(new LayerGroupParentChangeContract { Id = layer, NewParentId = Guid.Empty }));

        Assert.Empty(Body(await groups.GetEditForm(group)).Members);
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        Assert.Null((await context.Set<MapPredefinedLayer>().AsNoTracking().SingleAsync(l => l.Id == layer)).GroupId);

        Assert.IsType<OkObjectResult>(await groups.ChangeParent(new LayerGroupParentChangeContract { Id = child, NewParentId = Guid.Empty }));
        Assert.Null(Body(await groups.GetEditForm(child)).ParentId);
    }

    [Fact]
    public async Task Deleting_object_categories_together_with_a_predefined_object_type_is_refused_and_leaves_the_categories()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var tag = Tag();
        var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Hydrant", DateCreated = DateTime.UtcNow };
        var type = new LandmarkObjectType { Id = Guid.NewGuid(), Name = "Hydrant " + tag, SymbolId = symbol.Id, SkipInitialSynchronization = true, DateCreated = DateTime.UtcNow };
        var category = new LandmarkObjectCategory { Id = Guid.NewGuid(), Name = "Water " + tag, DateCreated = DateTime.UtcNow };
        context.AddRange(symbol, type, category);
        await context.SaveChangesAsync();

        await Assert.ThrowsAsync<InvalidOperationException>(() => scope.ServiceProvider.GetRequiredService<IObjectCategoryService>()
            .DeleteCategoriesAndTypes(new ListIdsContract { Ids = [category.Id, type.Id] }));

        Assert.Null((await context.Set<LandmarkObjectCategory>().AsNoTracking().SingleAsync(c => c.Id == category.Id)).DeleteDate);
    }

    [Fact]
    public async Task Active_users_filtered_for_administrators_and_users_list_a_signed_in_administrator()
    {
        var initials = "A" + Tag();
        using (var admin = await host.NewSignedInRequest())
        {
            Assert.True((await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
            {
                Initials = initials, Name = "Operator " + initials, Password = "Operator-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator, Roles = [],
            })).Success);
        }
        using (var signIn = host.NewRequest())
        {
            Assert.True((await host.SignIn(signIn, "Operator-1", initials)).IsAuthenticated);
        }

        using var scope = await host.NewSignedInRequest();
        var active = await scope.ServiceProvider.GetRequiredService<IUserService>().GetActiveUsers(new ActiveUsersFilterContract { DisplayAdministrators = true, DisplayUsers = true });

        Assert.Contains(initials, active.Select(a => a.Initials));
    }

    [Fact]
    public async Task Users_deleted_together_are_gone_with_their_sessions()
    {
        var initials = new[] { "A" + Tag(), "B" + Tag() };
        var ids = new List<Guid>();
        using (var admin = await host.NewSignedInRequest())
        {
            foreach (var user in initials)
            {
                ids.Add((await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
                {
                    Initials = user, Name = "Operator " + user, Password = "Operator-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator, Roles = [],
                })).Id!.Value);
            }
        }
        foreach (var user in initials)
        {
            using var signIn = host.NewRequest();
            Assert.True((await host.SignIn(signIn, "Operator-1", user)).IsAuthenticated);
        }

        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        Assert.Equal(2, await context.UserSessionDataEntities.CountAsync(s => ids.Contains(s.UserId)));
        var users = ActivatorUtilities.CreateInstance<UsersController>(scope.ServiceProvider);
        Assert.True(Body<OperationResultContract>(await users.DeleteMany(new ListIdsContract { Ids = ids })).Success);

        Assert.Equal(0, await context.Set<User>().CountAsync(u => ids.Contains(u.Id)));
        Assert.Equal(0, await context.UserSessionDataEntities.CountAsync(s => ids.Contains(s.UserId)));
    }

    [Fact]
    public async Task Report_added_or_edited_as_default_takes_the_default_from_the_other_variant()
    {
        using var scope = await host.NewSignedInRequest();
        var reports = scope.ServiceProvider.GetRequiredService<IReportsService>();
        var main = "Main_" + Tag();
        var first = new ReportFormInputContract { Name = "First " + main, MainReport = main, IsVisible = true, IsDefault = true };
        first.Id = (await reports.Add(first)).Id;
        await reports.Add(new ReportFormInputContract { Name = "Second " + main, MainReport = main, IsVisible = true, IsDefault = true });

        await reports.Edit(first);

        Assert.Equal(["First " + main], reports.GetAllIncludeHidden().Where(r => r.MainReport == main && r.IsDefault).Select(r => r.Name));
    }

    [Fact]
    public async Task Group_moved_under_itself_is_refused_and_keeps_its_parent()
    {
        using var scope = await host.NewSignedInRequest();
        var groups = ActivatorUtilities.CreateInstance<MapPredefinedLayerGroupController>(scope.ServiceProvider);
        var group = Body<AddOperationResultContract>(await groups.Add(new MapPredefinedLayerGroupInputContract { Name = "Group " + Tag() })).Id!.Value;

        await Assert.ThrowsAsync<ArgumentException>(() => groups.ChangeParent(new LayerGroupParentChangeContract { Id = group, NewParentId = group }));

        Assert.Null(Body(await groups.GetEditForm(group)).ParentId);
    }
}
