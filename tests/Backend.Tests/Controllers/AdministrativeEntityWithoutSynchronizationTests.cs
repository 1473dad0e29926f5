using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;
using Backend.Tests.RestApi;

namespace Backend.Tests.Controllers;

/// <summary>
/// Administrative adds on a server without synchronization, through the program's controllers
/// (built from the request's container as MVC builds them, behind the licence filter).
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class AdministrativeEntityWithoutSynchronizationTests(RestApiHostFixture host)
{
    private static T Body<T>(IActionResult result) => (T)Assert.IsType<OkObjectResult>(result).Value;

    [Fact]
    public async Task Department_stations_and_mission_priorities_are_added_and_listed_and_an_empty_abbreviation_is_refused()
    {
        using var scope = await host.NewSignedInRequest();
        var stations = ActivatorUtilities.CreateInstance<DepartmentStationController>(scope.ServiceProvider);
        var priorities = ActivatorUtilities.CreateInstance<MissionPriorityController>(scope.ServiceProvider);
        var tag = Guid.NewGuid().ToString("N")[..6];

        foreach (var name in new[] { "North " + tag, "South " + tag })
        {
            Assert.True(Body<OperationResultContract>(await stations.Add(new DepartmentStationFormInputContract { Name = name, Abbreviation = name[..1] + tag })).Success);
            Assert.True(Body<OperationResultContract>(await priorities.Add(new MissionPriorityFormInputContract { Name = name })).Success);
        }

        var listedStations = Body<List<DomainServices.Contracts.Administration.Roles.BaseDepartmentContract>>(await stations.GetList());
        Assert.Equal(2, listedStations.Count(s => s.Name.EndsWith(tag)));
        Assert.Equal(2, Body<GridDataContract>(priorities.GetAll()).MissionPriorities.Count(p => p.Name.EndsWith(tag)));
        await Assert.ThrowsAnyAsync<ValidationException>(() => stations.Add(new DepartmentStationFormInputContract { Name = "West " + tag, Abbreviation = "" }));
    }
}
