using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Services.Missions;
using Microsoft.AspNetCore.Http;

namespace Backend.Tests.DomainServicesRules;

public class MissionLockingSubserviceTests
{
    private static readonly Guid UserId = Guid.NewGuid();
    private readonly SecurityContextProvider securityContextProvider = new(new HttpContextAccessor());

    private IDisposable SignIn() =>
        securityContextProvider.Impersonate(new ClaimsWithSiteIdContract { SiteId = Guid.NewGuid(), UserId = UserId, Roles = [] });

    [Fact]
    public void Locking_an_active_mission_finishes_it_for_the_current_user()
    {
        using var signIn = SignIn();
        var modified = new DateTime(2026, 5, 1, 8, 0, 0, DateTimeKind.Utc);
        var mission = new Mission { MissionState = MissionStateEnum.InProgress };

        new MissionLockingSubservice(securityContextProvider).SetMissionEntityLocked(mission, modified);

        Assert.True(mission.IsLocked);
        Assert.Equal(MissionStateEnum.Finished, mission.MissionState);
        Assert.Equal(modified, mission.EndDate);
        Assert.Equal(modified, mission.DateModified);
        Assert.NotNull(mission.LockDate);
        Assert.Equal(UserId, mission.LockedByUserId);
    }

    [Fact]
    public void Locking_keeps_an_inactive_state_and_the_recorded_end()
    {
        using var signIn = SignIn();
        var ended = new DateTime(2026, 4, 30, 0, 0, 0, DateTimeKind.Utc);
        var mission = new Mission { MissionState = MissionStateEnum.Cancelled, EndDate = ended };

        new MissionLockingSubservice(securityContextProvider).SetMissionEntityLocked(mission);

        Assert.Equal(MissionStateEnum.Cancelled, mission.MissionState);
        Assert.Equal(ended, mission.EndDate);
    }

    [Fact]
    public void Unlocking_reopens_a_finished_mission_and_clears_the_lock()
    {
        var mission = new Mission { MissionState = MissionStateEnum.Finished, IsLocked = true, LockDate = DateTime.UtcNow, EndDate = DateTime.UtcNow, LockedByUserId = UserId };

        new MissionLockingSubservice(securityContextProvider).SetMissionEntityUnlocked(mission);

        Assert.False(mission.IsLocked);
        Assert.Equal(MissionStateEnum.Active, mission.MissionState);
        Assert.Null(mission.LockDate);
        Assert.Null(mission.EndDate);
        Assert.Null(mission.LockedByUserId);
    }

    [Fact]
    public void Unlocking_keeps_a_state_that_is_already_active()
    {
        var mission = new Mission { MissionState = MissionStateEnum.ReadyToClose, IsLocked = true };

        new MissionLockingSubservice(securityContextProvider).SetMissionEntityUnlocked(mission);

        Assert.Equal(MissionStateEnum.ReadyToClose, mission.MissionState);
    }

    [Fact]
    public void Locking_without_a_mission_throws()
    {
        Assert.Throws<ArgumentNullException>(() => new MissionLockingSubservice(securityContextProvider).SetMissionEntityLocked(null));
    }
}
