using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class EfPgM2603301700 : Migration
    {
    }
}
