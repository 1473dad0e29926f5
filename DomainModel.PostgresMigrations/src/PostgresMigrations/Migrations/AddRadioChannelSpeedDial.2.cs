using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class AddRadioChannelSpeedDial : Migration
    {
    }
}
