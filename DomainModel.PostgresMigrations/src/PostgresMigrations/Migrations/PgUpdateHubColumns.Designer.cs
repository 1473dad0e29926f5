#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260512000000_PgUpdateHubColumns")]
    public partial class PgUpdateHubColumns : Migration {
    }
}
