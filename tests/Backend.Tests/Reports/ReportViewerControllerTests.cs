using System.Text;
using static Common.Consts;
using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Users;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Reports;
using MiviZo.RestApi.Contracts.Authentication;

namespace Backend.Tests.Reports;

/// <summary>
/// The report viewer's export through the program's container: the victim list of a mission, for a user whose
/// role has the print right; the seeded administrator has no such right and is refused.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class ReportViewerControllerTests(RestApiHostFixture host)
{
    private static IActionResult ExportVictims(IServiceScope scope, Guid missionId)
    {
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext.Request.Headers["Report-missionid"] = missionId.ToString();
        return ActivatorUtilities.CreateInstance<CustomWebDocumentViewerController>(scope.ServiceProvider)
            .Export("Report_MainReport_Victim", scope.ServiceProvider.GetRequiredService<IWebDocumentViewerReportResolver>());
    }

    /// <summary>
    /// A standard user stops at sign-in without a licence (LoginError_InvalidLicense); a main administrator signs in
    /// without one, so the test user with the print role is one.
    /// </summary>
    [Fact]
    public async Task Victim_report_is_exported_as_pdf_for_a_user_whose_role_may_print_victims()
    {
        var login = "VP" + Guid.NewGuid().ToString("N")[..6];
        var missionId = Guid.NewGuid();
        using (var admin = await host.NewSignedInRequest())
        {
            var role = await admin.ServiceProvider.GetRequiredService<IRoleService>().Add(
                new RoleFormInputContract
                {
                    Name = "Victim printer " + login, Functions = new RoleFunctionsInputContract { InternalRole = true, SelectedFunctions = [] },
                    RoleRights = new RoleRightsContract { Victims_Print = true },
                });
            await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
            {
                Initials = login, Name = "Victim printer", Password = "Print-test-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator,
                Roles = [new RoleInputContract { Id = role.Id.Value, IsSelected = true, IsMain = true }],
            });

            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.Mission.Add(new Mission { Id = missionId, CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow });
            context.Add(new Victim { Id = Guid.NewGuid(), MissionId = missionId, Number = 7, FirstName = "Anna", LastName = "Kovalska", TriageEnum = VictimTriageEnum.First });
            await context.SaveChangesAsync();

            var refused = Assert.ThrowsAny<Exception>(() => ExportVictims(admin, missionId));
            Assert.IsType<ForbiddenOperationException>(refused.GetBaseException());
        }

        AuthenticationResultRestApiContract signIn;
        using (var scope = host.NewRequest())
        {
            signIn = await host.SignIn(scope, "Print-test-1", login);
        }

        using var printer = await host.NewSignedInRequest(signIn);
        var pdf = Encoding.Latin1.GetString(Assert.IsType<FileContentResult>(ExportVictims(printer, missionId)).FileContents);

        Assert.StartsWith("%PDF-", pdf);
        Assert.Contains("(Kovalska)", pdf);
    }
}
