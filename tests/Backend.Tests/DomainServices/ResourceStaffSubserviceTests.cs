using DomainServices.Dto.Resources;
using DomainServices.Services.Resources;

namespace Backend.Tests.DomainServicesRules;

public class ResourceStaffSubserviceTests
{
    [Fact]
    public void Area_total_with_children_takes_the_root_area_figures_not_the_first_descendant()
    {
        var items = new List<GetResourceStaffDto>
        {
            new() { ActualStaffCount = 2 },
            new() { IsForOrganogram = true, OrganogramAreaActualStaff = 3 },
            new() { IsForOrganogram = true, OrganogramAreaActualStaff = 5 },
        };

        var total = new ResourceStaffSubservice(null, null, null).GetResourceListStaffContract(items);

        Assert.Equal(5, total.StaffCount);
    }
}
