using DomainModel.Common;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Helpers;

namespace Backend.Tests.DomainModel;

public class GeoLocalizableEntityExtensionTests
{
    private static Mission MissionAt(double? longitude, double? latitude, string address)
    {
        var mission = new Mission();
        mission.SetMapPosition(new GeoLocation(longitude, latitude, address));
        return mission;
    }

    [Fact]
    public void Entity_position_is_unchanged_within_the_coordinate_tolerance_and_changed_by_the_address()
    {
        var mission = MissionAt(13.4, 52.5, "Main street 1");

        Assert.False(mission.IsPositionDifferent(new GeoLocation(13.4000005, 52.5000005, "Main street 1")));
        Assert.True(mission.IsPositionDifferent(new GeoLocation(13.40001, 52.5, "Main street 1")));
        Assert.True(mission.IsPositionDifferent(new GeoLocation(13.4, 52.5, "Main street 2")));
    }

    [Fact]
    public void Clearing_a_position_is_no_change_but_setting_one_is()
    {
        var placed = new GeoLocation(13.4, 52.5, null);
        var cleared = new GeoLocation(null, null, null);

        Assert.False(placed.IsPositionDifferent(cleared));
        Assert.True(cleared.IsPositionDifferent(placed));
    }

    [Fact]
    public void All_positions_are_equal_only_for_one_address_and_coordinates_within_tolerance()
    {
        Assert.True(GeoLocalizableEntityExtension.AreAllPositionsEqual(Array.Empty<IGeoLocalizableEntity>()));
        Assert.True(GeoLocalizableEntityExtension.AreAllPositionsEqual(new[] { MissionAt(13.4, 52.5, "A"), MissionAt(13.4000005, 52.5, "A") }));
        Assert.False(GeoLocalizableEntityExtension.AreAllPositionsEqual(new[] { MissionAt(13.4, 52.5, "A"), MissionAt(13.4, 52.5, "B") }));
        Assert.False(GeoLocalizableEntityExtension.AreAllPositionsEqual(new[] { MissionAt(13.4, 52.5, null), MissionAt(null, null, null) }));
    }
}
