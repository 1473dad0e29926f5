using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Services.Maps.Internal;
using Framework.DataAccess.DataContext.Repositories;
using MockQueryable;
using Moq;

namespace Backend.Tests.Maps;

public class MapSubserviceTests
{
    [Fact]
    public async Task Layer_maps_for_a_user_without_department_are_the_shared_maps_of_the_requested_department()
    {
        var departmentId = Guid.NewGuid();
        var shared = new Map { Id = Guid.NewGuid(), CreatorDepartmentId = departmentId, IsAccessibleInOtherDepartments = true, StreamingMode = MapStreamingMode.LiveStreaming };
        var own = new Map { Id = Guid.NewGuid(), CreatorDepartmentId = departmentId, StreamingMode = MapStreamingMode.LiveStreaming };
        var maps = new Mock<IRepository<Map>>();
        maps.Setup(r => r.GetMany(It.IsAny<Expression<Func<Map, bool>>>())).Returns(new List<Map> { shared, own }.BuildMock());

        var result = await new MapSubservice(maps.Object, null, null, null, null, null)
            .GetMissionMapsForLayersAsync(Guid.NewGuid(), Guid.NewGuid(), null, departmentId, new SortingFilterContract());

        Assert.Equal([shared.Id], result.Select(m => m.Id));
    }
}
