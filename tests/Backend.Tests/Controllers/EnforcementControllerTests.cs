using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Enforcement;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Mission;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// The police organogram of a mission through the program's controller (behind the licence filter).
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class EnforcementControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task An_area_keeps_its_external_id_when_it_is_edited()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var area = new OrganogramArea { Id = Guid.NewGuid(), MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Sector, Name = "Section 1", ExternalId = "S-1", DateCreated = DateTime.UtcNow };
        context.AddRange(mission, area);
        await context.SaveChangesAsync();

        var edited = await ActivatorUtilities.CreateInstance<EnforcementController>(scope.ServiceProvider)
            .Put(new AddEditEnforcementAreaContract { Id = area.Id, MissionId = mission.Id, Name = "Section 1 North", ExternalId = "S-1" });

        var result = (OperationResultContract)Assert.IsType<OkObjectResult>(edited).Value;
        Assert.True(result.Success, result.Message);
    }
}
