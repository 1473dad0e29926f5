using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using static Common.Consts;

namespace Backend.Tests.Host;

/// <summary>
/// The started host's PostgreSQL change listener streams a row written to a watched table (logical
/// replication, wal_level=logical) to the handler registered for it.
/// </summary>
[Collection(HostCollection.Name)]
public class PostgresChangeListenerTests(HostFixture host)
{
    [Fact]
    public async Task A_new_mission_gets_its_global_number_from_the_mission_change_handler_through_the_listener()
    {
        await using var connection = new NpgsqlConnection(host.WebHost.Services.GetRequiredService<IConfiguration>().GetConnectionString("CoreEntitiesContext"));
        await connection.OpenAsync();
        // Changes stream from the moment the listener's slot is active.
        await Until(connection, "SELECT active FROM pg_replication_slots WHERE database = current_database()", null);

        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Els, MissionState = MissionStateEnum.Planned, StartDate = DateTime.UtcNow, ObjectName = "Listener", YearId = 7 };
        using (var scope = host.WebHost.Services.CreateScope())
        {
            var claims = (await scope.ServiceProvider.GetRequiredService<IHostedServiceSiteClaimsProvider>().Get()).First();
            using var _ = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>().Impersonate(claims);
            var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.Mission.Add(mission);
            await context.SaveChangesAsync();
        }

        Assert.NotNull(await Until(connection, "SELECT \"GlobalYearId\" IS NOT NULL FROM \"Mission\" WHERE \"Id\" = @id", mission.Id));
    }

    private static async Task<object> Until(NpgsqlConnection connection, string sql, Guid? id)
    {
        for (var i = 0; i < 120; i++)
        {
            await using var command = new NpgsqlCommand(sql, connection);
            if (id != null) command.Parameters.AddWithValue("id", id.Value);
            if (await command.ExecuteScalarAsync() is true) return true;
            await Task.Delay(250);
        }

        return null;
    }
}
