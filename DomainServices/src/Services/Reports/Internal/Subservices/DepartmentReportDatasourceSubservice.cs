/*
 * Builds the department report data. After a print-permission check, it loads departments with no
 * delete date and turns each into a display item. Items are ordered with all root departments
 * first, then each root's subtree. A department counts as a root if it has no parent or its parent
 * is not among the loaded rows. A separate method returns generated items for report previews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using SixLabors.ImageSharp;
using DomainServices.Contracts.Security;

namespace Services.Reports.Internal.Subservices;


[HighlightedClass]
public class DepartmentReportDataSourceSubservice : ReportDataSourceSubservice<DepartmentReportDto>
{
    private readonly IRepository<DepartmentStation> departmentsRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<User> userRepository;


    public DepartmentReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        // With a null provider the three fields stay null.
        if (serviceProvider is not null)
        {
            departmentsRepository = serviceProvider.GetRequiredService<IRepository<DepartmentStation>>();
            userSessionManager = serviceProvider.GetRequiredService<IUserSessionManager>();
            userRepository = serviceProvider.GetRequiredService<IRepository<User>>();
        }
    }

    public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Mission_Print;

    public override DepartmentReportDto CreateReportDataSource(Dictionary<string, string> parameters)
    {
        if (CanPrint())
        {

            // The override is synchronous, so it blocks on the async query and tree walk until
            // both finish.
            return GetReportData().Result;
        }
        else throw new Common.Exceptions.ForbiddenOperationException();
    }

    private async Task<DepartmentReportDto> GetReportData()
    {
        var departments = await departmentsRepository.GetMany(a => a.DeleteDate == null)

             .Select(a => new DepartmentReportItemDto { DisplayName = GetDisplayName(a), Id = a.Id, ParentId = a.ParentId == null ? Guid.Empty : a.ParentId.Value })
            .ToListAsync();


        // For example, a department whose parent was soft-deleted is filtered out of the list, so
        // it is promoted to a root and still appears. Departments in a parent cycle are never
        // roots and are never reached.
        var mainDepartments = departments.Where(a => a.ParentId == Guid.Empty || !departments.Any(p => p.Id == a.ParentId));

        

        var departmentsItems = new List<DepartmentReportItemDto>();
        
        departmentsItems.AddRange(mainDepartments);

        foreach (var item in mainDepartments)
        {
            departmentsItems.AddRange(await GetDepartmentChildrens(departments, item));

        }



        return new DepartmentReportDto
        {
            Departments = departmentsItems,
        };

    }

    private static string GetDisplayName(DepartmentStation departmentStation)
    {

        // Produces the abbreviation and name joined by a colon, for example "HR:Human Resources".
        return $"{departmentStation.Abbreviation}:{departmentStation.Name}";

    }

    /// <summary>
    /// Appends all direct children of the parent first, then each child's own subtree by recursion.
    /// </summary>
    private async Task<List<DepartmentReportItemDto>> GetDepartmentChildrens(List<DepartmentReportItemDto> departments ,DepartmentReportItemDto parentItem)
    {
        var items = new List<DepartmentReportItemDto>();


        var childrens = departments.Where(a => a.ParentId == parentItem.Id).ToList();

        items.AddRange(childrens);


        foreach (var children in childrens)
        {
            items.AddRange(await GetDepartmentChildrens(departments, children));
        }
        return items;
    }

    /// <summary>
    /// Resolves the current session's user id to that user's stored Name.
    /// </summary>
    private async Task<string> GetUsername()
    {
        var username = await userSessionManager.GetCurrentUserSession();
        User currentUser = await this.userRepository.GetSingleByIdAsync(username.UserId);
        return currentUser.Name;
    }


    public override DepartmentReportDto CreateReportDummyData(Dictionary<string, string> parameters)
    {
        // Sets the inherited Mission to a generated mission with its category forced to Mission.
        this.Mission = new DefaultFaker<Mission>().Generate();
        this.Mission.MissionCategory = MissionCategoryEnum.Mission;

        var fk = new DefaultFaker<DepartmentReportItemDto>();

        // Ten generated items stand in for real departments.
        var departments = fk.Generate(10);

        return new DepartmentReportDto
        {
            Departments = departments,

        };
    }

}
