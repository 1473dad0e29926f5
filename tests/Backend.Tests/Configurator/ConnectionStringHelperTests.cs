extern alias settings;
using settings::MiviZo.Configurator.Dto;
using settings::MiviZo.Configurator.Helpers;
using settings::MiviZo.SettingsProcessor.Enums;

namespace Backend.Tests.Configurator;

public class ConnectionStringHelperTests
{
    [Fact]
    public void PostgreSql_string_built_from_the_form_values_reads_back_to_the_same_values()
    {
        var entered = new ConnectionStringDto("127.0.0.1", "cx5_core", false, "cx5", "secret", sslMode: true, port: "5433");

        var connectionString = ConnectionStringHelper.GetNewConnectionString("ignored=1", entered, DatabaseTypeEnum.PostgreSQL);
        var read = ConnectionStringHelper.GetConnectionStringDtoFromConnectionString(connectionString, DatabaseTypeEnum.PostgreSQL);

        Assert.DoesNotContain("ignored", connectionString);
        Assert.Contains("Include Error Detail=True", connectionString);
        Assert.Equal(("127.0.0.1", "cx5_core", "cx5", "secret", "5433"), (read.Server, read.DatabaseName, read.UserId, read.Password, read.Port));
        Assert.True(read.IsSSLModeEnabled());
        Assert.False(read.UseIntegratedAuth);
    }

    [Fact]
    public void PostgreSql_without_port_leaves_the_key_out_and_without_ssl_mode_reads_as_disabled()
    {
        var connectionString = ConnectionStringHelper.GetNewConnectionString(null, new ConnectionStringDto("db", "cx5_logs", false, "u", "p", port: " "), DatabaseTypeEnum.PostgreSQL);
        var read = ConnectionStringHelper.GetConnectionStringDtoFromConnectionString("Host=db;Database=cx5_logs", DatabaseTypeEnum.PostgreSQL);

        Assert.DoesNotContain("port", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("ssl mode=disable", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.False(read.IsSSLModeEnabled());
        Assert.Null(read.Port);
    }

    [Fact]
    public void SqlServer_integrated_auth_drops_credentials_and_forces_encrypt_settings()
    {
        var connectionString = ConnectionStringHelper.GetNewConnectionString(
            "Data Source=old;Initial Catalog=old;User ID=sa;Password=x;Encrypt=True;Application Name=CX",
            new ConnectionStringDto("sql01", "cx5_core", true, "sa", "x"),
            DatabaseTypeEnum.SqlServer);

        var read = ConnectionStringHelper.GetConnectionStringDtoFromConnectionString(connectionString, DatabaseTypeEnum.SqlServer);

        Assert.Equal(("sql01", "cx5_core", true), (read.Server, read.DatabaseName, read.UseIntegratedAuth));
        Assert.Null(read.UserId);
        Assert.Null(read.Password);
        Assert.Contains("Encrypt=False", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("TrustServerCertificate=True", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("Application Name=CX", connectionString, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void SqlServer_skip_database_name_removes_both_database_keys()
    {
        var connectionString = ConnectionStringHelper.GetNewConnectionString(
            "Data Source=(localdb);Database=local",
            new ConnectionStringDto("sql01", "cx5_core", false, "sa", "x"),
            DatabaseTypeEnum.SqlServer,
            skipDatabaseName: true);

        Assert.DoesNotContain("catalog", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.DoesNotContain("database", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.Contains("user id=sa", connectionString, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void LocalDB_writes_the_database_name_under_the_Database_key()
    {
        var connectionString = ConnectionStringHelper.GetNewConnectionString(string.Empty, new ConnectionStringDto("(localdb)\\MSSQLLocalDB", "cx5_core", true, null, null), DatabaseTypeEnum.LocalDB);

        Assert.Contains("database=cx5_core", connectionString, StringComparison.OrdinalIgnoreCase);
        Assert.DoesNotContain("initial catalog", connectionString, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void LocalDB_string_saved_by_the_helper_reads_back_its_database_name()
    {
        var connectionString = ConnectionStringHelper.GetNewConnectionString(string.Empty, new ConnectionStringDto("(localdb)\\MSSQLLocalDB", "cx5_core", true, null, null), DatabaseTypeEnum.LocalDB);

        Assert.Equal("cx5_core", ConnectionStringHelper.GetConnectionStringDtoFromConnectionString(connectionString, DatabaseTypeEnum.LocalDB).DatabaseName);
    }

    [Fact]
    public void SqlServer_integrated_security_SSPI_reads_as_true()
    {
        var read = ConnectionStringHelper.GetConnectionStringDtoFromConnectionString("Data Source=s;Initial Catalog=d;Integrated Security=SSPI", DatabaseTypeEnum.SqlServer);

        Assert.True(read.UseIntegratedAuth);
    }

    [Theory]
    [InlineData("Host=h;Username=u;Password=geheim", "***")]
    [InlineData("Host=h;Username=u;Password=\"\"", "<leer>")]
    public void Password_is_masked_for_display(string connectionString, string shown)
    {
        var masked = ConnectionStringHelper.GetConnectionStringWithoutPassword(connectionString);

        Assert.Contains("password=" + shown, masked, StringComparison.OrdinalIgnoreCase);
        Assert.DoesNotContain("geheim", masked);
    }
}
