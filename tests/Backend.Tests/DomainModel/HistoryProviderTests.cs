using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.History;
using Microsoft.EntityFrameworkCore;

namespace Backend.Tests.DomainModel;

/// <summary>
/// One empty PostgreSQL database with the data model's tables, shared by the history tests; the
/// providers read the stored values of each entry from it.
/// </summary>
public sealed class HistoryDatabaseFixture : IDisposable
{
    private readonly PostgresTestDatabase database = new();

    public HistoryDatabaseFixture()
    {
        using var context = CreateContext();
        context.Database.EnsureCreated();
    }

    public DataEntitiesContext CreateContext() => new(database.CreateConfigurationService());

    public void Dispose() => database.Dispose();
}

public class HistoryProviderTests(HistoryDatabaseFixture fixture) : IClassFixture<HistoryDatabaseFixture>
{
    private static readonly Guid UserId = Guid.NewGuid();
    private static readonly Guid SiteId = Guid.NewGuid();
    private static readonly Guid RoleId = Guid.NewGuid();

    [Fact]
    public async Task Mission_history_logs_a_changed_mission_field_with_its_note_and_clears_the_note()
    {
        using var context = fixture.CreateContext();
        var mission = new Mission { Id = Guid.NewGuid(), MissionState = MissionStateEnum.Alarmed, HistoryInformation = "Alarm received" };
        context.Add(mission);

        await new MissionHistoryProvider().SaveEntityHistory(context.ChangeTracker.Entries().ToList(), context, UserId, SiteId, RoleId);

        var history = context.ChangeTracker.Entries<MissionHistory>().Select(e => e.Entity)
            .Single(h => h.MissionField == MissionFieldEnum.MissionState);
        Assert.Equal(EntityState.Added, context.Entry(history).State);
        Assert.Same(mission, history.Mission);
        Assert.Equal(nameof(MissionStateEnum.Alarmed), history.Value);
        Assert.Null(history.OldValue);
        Assert.Equal("Alarm received", history.Information);
        Assert.Equal(UserId, history.UserId);
        Assert.Equal(SiteId, history.SiteId);
        Assert.Equal(RoleId, history.RoleId);
        Assert.Equal(string.Empty, mission.HistoryInformation);
    }

    [Fact]
    public async Task Mission_history_writes_nothing_when_the_save_already_holds_history_rows()
    {
        using var context = fixture.CreateContext();
        var mission = new Mission { Id = Guid.NewGuid(), MissionState = MissionStateEnum.Alarmed, HistoryInformation = "kept" };
        context.Add(mission);
        context.Add(new MissionHistory { Id = Guid.NewGuid(), Mission = mission, MissionField = MissionFieldEnum.MissionState });
        var before = context.ChangeTracker.Entries<MissionHistory>().Count();

        await new MissionHistoryProvider().SaveEntityHistory(context.ChangeTracker.Entries().ToList(), context, UserId, SiteId, RoleId);

        Assert.Equal(before, context.ChangeTracker.Entries<MissionHistory>().Count());
        Assert.Equal("kept", mission.HistoryInformation);
    }

    [Fact]
    public async Task Victim_history_ignores_newly_added_victims()
    {
        using var context = fixture.CreateContext();
        context.Add(new Victim { Id = Guid.NewGuid() });

        await new VictimHistoryProvider().SaveEntityHistory(context.ChangeTracker.Entries().ToList(), context, UserId, SiteId, RoleId);

        Assert.Empty(context.ChangeTracker.Entries<VictimHistory>());
    }
}
