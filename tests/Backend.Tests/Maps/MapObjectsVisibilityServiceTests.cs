using Common.Enums;
using DomainServices.Contracts.MapObjects.Objects;
using DomainServices.Services.Maps;

namespace Backend.Tests.Maps;

public class MapObjectsVisibilityServiceTests
{
    [Fact]
    public void Stored_selection_of_one_staging_area_is_not_copied_to_a_staging_area_added_since()
    {
        var storedId = Guid.NewGuid();
        var kept = new MapObjectItemContract { Id = storedId, ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStagingAll };
        var added = new MapObjectItemContract { Id = Guid.NewGuid(), ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStagingAll };
        var stored = new MapObjectItemContract { Id = storedId, ObjectVisibilityOption = ObjectVisibilityOptionEnum.ResourceManagementStagingAll, Selected = false };

        new MapObjectsVisibilityService(null, null, null, null, null).ApplyObjectVisibilitySelection([kept, added], [stored]);

        Assert.False(kept.Selected);
        Assert.True(added.Selected);
    }
}
